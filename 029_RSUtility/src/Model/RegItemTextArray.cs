/*
 * A text item limited to a list of choices; the inherited constructor reads the registry before
 * Items is checked.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Win32;
using RSUtility.EnumsType;
using BrineLia;

namespace RSUtility.Model
{
    /// <summary>Обьект, отображающий значение реестра в типе Строка RegistryValueKind.String с ComboBox в качестве UI.
    /// </summary>
    public class RegItemTextArray : RegItemText
    {
        /// <summary>Значения 
        /// </summary>
        public string[] Items
        {
            get; private set;
        }

        public RegItemTextArray(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, string regValueDefault, bool isProduct64, string[] items, bool isLocalMachine = false)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            Items = items;
            // A null or empty list makes construction fail; RegValue is not checked against the
            // list.
            if (Items == null || Items.Any() == false)
            {
                throw new Exception("RegItemTextArray должен иметь хотя бы одно значение перечисления Items");
            }

            // Raised by hand because the private setter sends no notification.
            OnPropertyChanged(() => Items);
        }
    }
}
