// Stand-in for the Windows API Code Pack's shell file dialogs (not served here). The Vista-style
// shell dialog exists only on Windows, so IsPlatformSupported is false and callers take their
// WinForms fallback; ShowDialog answers Cancel.
using System.Windows;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public abstract partial class CommonFileDialog
    {
        public static bool IsPlatformSupported
        {
            get { return false; }
        }

        public string InitialDirectory { get; set; }
        public string DefaultDirectory { get; set; }
        public string FileName { get; protected set; }

        public CommonFileDialogResult ShowDialog(Window ownerWindow)
        {
            return CommonFileDialogResult.Cancel;
        }
    }

    public class CommonOpenFileDialog : CommonFileDialog
    {
        public bool IsFolderPicker { get; set; }
    }
}
