using System;
using System.Windows;
using System.Windows.Interop;

namespace VisualLibrary.SimplesNET
{
    public static class VLFileHelper
    {
        private class OwnerWindow : System.Windows.Forms.IWin32Window
        {
            public IntPtr Handle { get; set; }
        }

        /// <summary>Asks for a folder, starting at 'path'; true and the chosen folder in 'path' when one was chosen.</summary>
        public static bool GetPathDialog(ref string path, Window owner = null)
        {
            using (var dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                dialog.SelectedPath = path ?? string.Empty;
                dialog.ShowNewFolderButton = true;
                var result = owner != null
                    ? dialog.ShowDialog(new OwnerWindow { Handle = new WindowInteropHelper(owner).Handle })
                    : dialog.ShowDialog();
                if (result != System.Windows.Forms.DialogResult.OK) return false;
                path = dialog.SelectedPath;
                return true;
            }
        }
    }
}
