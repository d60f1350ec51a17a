/*
 * Exposes to COM a launcher that shows StartATModalDialog modally over the caller's window, but
 * with a StopATVM as its DataContext, so the same dialog view is driven by a different view model.
 * The Int32 overloads widen the handle and forward to the Int64 ones, and the other interface
 * members hold no logic.
 */
using System;
using System.Runtime.InteropServices;
using torlelio.interop;
using BugSlayerClientNET;
using System.Windows.Interop;

namespace BeldeRia.StartStopMultiAT
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    [ComSourceInterfaces(typeof(IModalWpfDialog))]
    [Guid("9718420d-0380-465f-85d6-c3a51ccc5edf")]
    public class StopATControlObject : IModalWpfDialog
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
            var dataContext = new StopATVM();
            var dlg = new StartATModalDialog();
            dlg.DataContext = dataContext;

            WindowInteropHelper helper = new WindowInteropHelper(dlg);
            helper.Owner = new IntPtr(_hWnd);

            dlg.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
            // ShowDialog creates the native window, which opens centred on screen and owned by the
            // caller's window. The call blocks until it closes and then returns 0 in every case.
            dlg.ShowDialog();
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
