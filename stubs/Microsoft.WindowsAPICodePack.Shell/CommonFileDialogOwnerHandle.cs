// Stand-in for the Windows API Code Pack's ShowDialog over a native owner window (not served here):
// as the other form, it answers Cancel, and callers check IsPlatformSupported (false) first.
using System;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public abstract partial class CommonFileDialog
    {
        public CommonFileDialogResult ShowDialog(IntPtr ownerWindowHandle)
        {
            return CommonFileDialogResult.Cancel;
        }
    }
}
