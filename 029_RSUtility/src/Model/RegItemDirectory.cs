/*
 * Holds a directory path that may be stored in the registry with a fixed file name appended. The
 * inherited text constructor reads the string value first. This constructor then strips the file
 * name for display, and Apply appends it again with Path.Combine before writing.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using RSUtility.EnumsType;
using BrineLia;
using VisualLibrary.SimplesNET;
using WPFControls;

namespace RSUtility.Model
{
    public class RegItemDirectory : RegItemText
    {
        /// <summary>Каталог вначале (Абсолютный путь без ненужных файлов в конце)
        /// </summary>
        private string _attachFileDefault;

        public RegItemDirectory(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, string regValueDefault, bool isProduct64, string attachFileDefault = null, bool isLocalMachine = false)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            _attachFileDefault = attachFileDefault;

            if (!string.IsNullOrWhiteSpace(_attachFileDefault))
            {
                // Replace removes every occurrence and sets both values, so the stripped path
                // counts as unchanged. For example, "C:\Data\app.log" with "app.log" becomes
                // "C:\Data\", which Apply turns back into "C:\Data\app.log".
                RegValue = _oldRegValue = RegValue.Replace(_attachFileDefault, string.Empty);
            }
        }

        /// <summary>Применить изменения
        /// </summary>
        public override void Apply()
        {
            if (IsChanged)
            {
                string errorMessage = string.Empty;

                // Only String is handled here, since the inherited constructor rejects every other
                // kind.
                switch (RegKind)
                {
                    case RegistryValueKind.String:
                        {
                            if (RegHelpers.SaveRegistryString(PuthKey, string.Empty, NameKey, !string.IsNullOrWhiteSpace(_attachFileDefault) ? Path.Combine(RegValue, _attachFileDefault) : RegValue, out errorMessage, _isLocalMachine, IsReg64))
                            {
                                _oldRegValue = RegValue;
                                OnPropertyChanged(() => IsChanged);
                            }
                        }
                        break;
                }

                ErrorMessage = errorMessage;
            }
        }

        #region SelectPuth
        /// <summary>Выбрать Каталог
        /// SelectPuthCommand
        /// </summary>
        public ICommand SelectPuthCommand => new BaseCommand(SelectPuth);
        private void SelectPuth(object owner)
        {
            string puth = RegValue;
            // The owner is cast to Window, so any other object gives null. RegValue changes only
            // when the dialog reports success.
            if (VLFileHelper.GetPathDialog(ref puth, owner as Window))
            {
                RegValue = puth;
            }
        }
        #endregion
    }
}
