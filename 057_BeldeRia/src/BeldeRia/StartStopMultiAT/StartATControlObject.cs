/*
 * Exposes to COM a dialog launcher whose ShowModalDialog builds a StartATVM, sets it as the
 * DataContext of a new StartATModalDialog, makes the caller's window handle the dialog's owner,
 * and blocks in ShowDialog until the dialog closes. The Int32 overloads widen the handle and
 * forward to the Int64 ones, so both entry points share one path, and the other interface members
 * hold no logic.
 */
using System;
using torlelio.interop;
using System.Runtime.InteropServices;
using BugSlayerClientNET;
using System.Windows.Interop;

namespace BeldeRia.StartStopMultiAT
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(IModalWpfDialog))]
    [Guid("788ec384-0061-4e5e-abaf-7dea3b3b0b32")]
    public class StartATControlObject : IModalWpfDialog
    {
        #region IModalWpfDialog Members

        public Int64 ShowModalDialog(Int32 _hWnd)
        {
            return ShowModalDialog((Int64)_hWnd);
        }

        public void Show(Int32 _hWnd)
        {
            Show((Int64)_hWnd);
        }

        public Int64 ShowModalDialog(Int64 _hWnd)
        {
            BSClientNET.ActivateTALog();
            var dataContext = new StartATVM();
            var dlg = new StartATModalDialog();
            dlg.DataContext = dataContext;

            WindowInteropHelper helper = new WindowInteropHelper(dlg);
            helper.Owner = new IntPtr(_hWnd);
            // EnsureHandle creates the native window before it is shown, so the dialog receives
            // its own handle through SetHwnd while the owner set above is already in place.
            IntPtr mainHwndPtr = helper.EnsureHandle();
            dlg.SetHwnd(mainHwndPtr);

            dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            dlg.ShowDialog();
            // The result is 0 however the dialog was closed.
            return 0;
        }

        public void Show(Int64 _hWnd)
        {
        }

        public void SetObjects(uint idx, object ppUnk)
        {
        }

        public void GetObjects(uint idx, out object ppUnk)
        {
            ppUnk = null;
        }

        public void Close(int result)
        {
        }

        public void DisposeObjects()
        {
        }
        #endregion
    }
}
