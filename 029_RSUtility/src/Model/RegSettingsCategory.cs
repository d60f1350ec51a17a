/*
 * Groups one product's registry items by category. The display name is the enum value's name, and
 * the item list is a live filter over the parent's full item list, so each enumeration shows what
 * the parent holds at that moment.
 */
using System.Collections.Generic;
using System.Linq;

namespace RSUtility.Model
{
    public class RegSettingsCategory : BrineLia.Notify
    {
        private EnumsType.CategotyType _catType;

        public string Name { get { return CatType.ToString(); } }
        public EnumsType.CategotyType CatType
        {
            get { return _catType; }
            set
            {
                _catType = value;
                OnPropertyChanged(() => CatType);
                // Name is derived from CatType, so it has to be re-raised here or bound views
                // would keep showing the old name.
                OnPropertyChanged(() => Name);
            }
        }

        private ProductRegSettings _pRegSettings { get; set; }

        public IEnumerable<Interfaces.IRegItem> RegItems
        {
            get
            {
                if (_pRegSettings == null)
                {
                    // With no parent settings object there is nothing to filter, so callers get
                    // null rather than an empty sequence.
                    return null;
                }
                return _pRegSettings.RegAllItems.Where(r=>r.CatType == this.CatType);
            }
        }

        public RegSettingsCategory(ProductRegSettings pRegSettings, EnumsType.CategotyType catType)
        {
            this._pRegSettings = pRegSettings;
            this.CatType = catType;
        }
    }
}
