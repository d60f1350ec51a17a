/*
 * Wraps a raw window handle as a Windows Forms IWin32Window so it can serve as a dialog owner.
 */
using System.Windows.Forms;
using System;

namespace ORV
{
    public class WindowWrapper : IWin32Window
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }

        public IntPtr Handle
        {
            get { return _hwnd; }
        }

    }
}
