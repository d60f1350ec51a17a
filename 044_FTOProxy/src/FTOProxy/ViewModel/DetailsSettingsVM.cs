/*
 * View model for a details settings page that loads the order table, time zone flag and orders
 * view type from the FTOGlobalSettings singleton into its own fields. Bound controls edit those
 * fields. SaveSettings then writes them back to the singleton and asks it to persist them.
 * SelectedTypeOrdersView exposes the enum as an integer for index-based controls, and
 * CheckColumnsCommand sets the check state of every table column at once.
 */
using System;
using FTOProxy.Interface;
using System.Windows;
using FTOProxy.Model;
using FTOProxy.Model.Settings;
using FTOProxy.Properties;
using System.Windows.Input;
using FTOProxy.EnumsType;


namespace FTOProxy.ViewModel
{
    public class DetailsSettingsVM : BrineLia.BaseViewModel, ISettings
    {
        #region Constructor
        /// <summary>
        /// Reads the global values once at construction, so later changes to GlobalSettings are not
        /// seen by this instance.
        /// </summary>
        public DetailsSettingsVM() : base((Window)null)
        {
            _tableOrders = GlobalSettings.TableOrders.Copy();
            _isLocalTimeZone = GlobalSettings.IsLocalTimeZone;
            // Set through the property rather than the field, so change notifications for both
            // view properties are raised.
            this.TypeOrdersView = GlobalSettings.TypeOrdersView;
        }
        #endregion

        #region ISettings Members

        public string Title
        {
            get { return Resources.TitleStrategyDetailsSettings; }
        }

        private bool _isDefault;

        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                this.OnPropertyChanged(() => IsDefault);
            }
        }

        public FTOGlobalSettings GlobalSettings
        {
            // Read from the singleton on every access, not cached.
            get { return FTOGlobalSettings.Instance; }
        }

        private TableInfo _tableOrders;

        public TableInfo TableOrders
        {
            get { return _tableOrders; }
        }

        private bool _isLocalTimeZone;

        public bool IsLocalTimeZone
        {
            get { return _isLocalTimeZone; }
            set
            {
                _isLocalTimeZone = value; 
                this.OnPropertyChanged(() => IsLocalTimeZone);
            }
        }

        private ETypeOrdersView _typeOrdersView;
        public ETypeOrdersView TypeOrdersView
        {
            get { return _typeOrdersView; }
            set
            {
                _typeOrdersView = value;
                this.OnPropertyChanged(() => TypeOrdersView);
                // SelectedTypeOrdersView is derived from this value, so its bindings are told to
                // refresh too.
                this.OnPropertyChanged(() => SelectedTypeOrdersView);
            }
        }

        /// <summary>
        /// Integer form of the enum by cast, e.g. a selected index of 1 becomes the member whose
        /// value is 1.
        /// </summary>
        public int SelectedTypeOrdersView
        {
            get { return (int)TypeOrdersView; }
            set { TypeOrdersView = (ETypeOrdersView)value; }
        }

        public void SaveSettings()
        {
            // The local values must be assigned before SaveDetailsSettings runs so that the save
            // uses them.
            GlobalSettings.TableOrders = TableOrders;
            GlobalSettings.IsLocalTimeZone = _isLocalTimeZone;
            GlobalSettings.TypeOrdersView = TypeOrdersView;
            GlobalSettings.SaveDetailsSettings(IsDefault);
        }

        public void RevertSettings()
        {
        }
        #endregion

        #region Commands
        public ICommand CheckColumnsCommand
        {
            get
            {
                // Each read of the property builds a new command, with no can-execute function.
                return new BrineLia.BaseCommand(x =>
                {
                    foreach (ColumnInfo ci in TableOrders.Columns)
                    {
                        // A null parameter unchecks every column. Otherwise its text is compared
                        // with "True" ignoring case, so "true" checks all columns and anything
                        // else, such as "yes", unchecks them.
                        ci.IsChecked = x == null ? false : x.ToString().Equals("True", StringComparison.InvariantCultureIgnoreCase);
                    }
                }, (Func<bool>)null);
            }
        }
        #endregion

        #region Overrides

        public override void Dispose()
        {
            
        }
        #endregion
    }
}
