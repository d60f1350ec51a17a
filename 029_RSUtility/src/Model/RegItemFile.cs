/*
 * Holds a file path from a registry string and lets the user replace it through an open-file
 * dialog; reading and Apply are inherited from the text item.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using RSUtility.EnumsType;
using BrineLia;
using WPFControls;

namespace RSUtility.Model
{
    /// <summary>Обьект, отображающий значение реестра в типе Строка RegistryValueKind.String с OpenFileDialog в качестве UI.
    /// </summary>
    public class RegItemFile : RegItemText
    {
        /// <summary>Строка с фильтрами.
        /// Use the following format:
        /// "Text files (*.txt)|*.txt|XML files (*.xml)|*.xml|All files (*.*)|*.*"
        /// </summary>
        private string _extFilterFormat;

        public RegItemFile(string name, CategotyType catType, RegistryValueKind regKind, string puthKey, string nameKey, string description, string regValueDefault, bool isProduct64, string extFilterFormat, bool isLocalMachine = false)
            : base(name, catType, regKind, puthKey, nameKey, description, regValueDefault, isProduct64, isLocalMachine)
        {
            // Kept as given; it is read only when the dialog is built.
            _extFilterFormat = extFilterFormat;
        }

        #region SelectFile

        /// <summary>Выбор файла
        /// SelectFileCommand
        /// </summary>
        public ICommand SelectFileCommand => new BaseCommand(SelectFile);
        private void SelectFile(object owner)
        {

            string file = RegValue;

            OpenFileDialog dlg = new OpenFileDialog();

            // The filter is applied only when one was given; otherwise the dialog keeps its own
            // default.
            if (string.IsNullOrEmpty(_extFilterFormat) == false)
            {
                dlg.Filter = _extFilterFormat;
            }

            // The dialog opens in the folder of the current path, or else of the default; for
            // "C:\Data\a.txt" that is "C:\Data".
            if (!string.IsNullOrWhiteSpace(file))
            {
                dlg.InitialDirectory = Path.GetDirectoryName(file);
            }
            else if (!string.IsNullOrWhiteSpace(_regValueDefault))
            {
                dlg.InitialDirectory = Path.GetDirectoryName(_regValueDefault);
            }

            // A non-Window owner becomes null here. RegValue changes only when the dialog returns
            // true, never on cancel.
            bool? result = dlg.ShowDialog(owner as Window);

            if (result.HasValue && result.Value)
            {
                RegValue = dlg.FileName;
            }
        }

        #endregion
    }
}
