/*
 * Shows the data-server-mode preferences as a modal WPF window owned by a native window, driven
 * over COM. The caller supplies the online-preferences object through SetObjects and then calls
 * ShowModalDialog. Each call builds a fresh wrapper view model, shows the window, saves on OK and
 * disposes the wrapper. DisposeObjects releases the COM object at the end.
 */
using System;
using System.Runtime.InteropServices;
using ProductPathInfo;
using ResourcesManaged.View;
using WPFHosting;
using System.Windows.Controls;
using BeldeRia.DataServerMode;
using torlelio.interop;
using BrineLia;
using System.Windows.Interop;

namespace BeldeRia
{

    [ ComVisible(true),
      ClassInterface(ClassInterfaceType.AutoDual),
      Guid("02296cb3-f740-4260-a538-2b81f3b85f3d"),
      ProgId("BeldeRia.DataServerMode.COMPreferenceOnlineWpfDlg")]
    public partial class COMPreferenceOnlineWpfDlg : IModalWpfDialog
    {
        IMCPrefOnline m_PrefOnline = null;
        DataServerModeWrapper _wrapperVM = null;

        public void SetObjects(uint idx, object ppUnk)
        {
            switch (idx)
            {
                case 0:
                    m_PrefOnline = (IMCPrefOnline)ppUnk;
                    break;

                default:
                    break;
            }
        }

        public void Show(int parent)
        {
            Show((long)parent);
        }

        public long ShowModalDialog(int parent)
        {
            return ShowModalDialog((long)parent);
        }

        public long ShowModalDialog(long parent)
        {
            // Add the interop helper object reference to the WPF window's reference.  
            // This ensures proper integration in MC with the owner's window.
            if (m_PrefOnline != null)
                _wrapperVM = new DataServerModeWrapper(m_PrefOnline);
            else
                _wrapperVM = new DataServerModeWrapper();

            var dialog = new DataServerModeView(_wrapperVM.DSModeVM);
            // A parent of 0 or less leaves the window without an owner and with default placement.
            if (parent > 0)
            {
                WindowInteropHelper wih = new WindowInteropHelper(dialog);
                wih.Owner = new IntPtr(parent);
                dialog.ShowActivated = true;
                var state = ShowWindowState.Maximize;
                // The parent's placement decides the centering: a maximized parent centers the
                // dialog on the screen, and any other state centers it on the owner. A minimized
                // or hidden parent is also restored asynchronously.
                state = UIHelper.GetPlacement(new IntPtr(parent)).showWindowState;
                if (state == ShowWindowState.Maximize)
                    dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                else
                    dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

                if (state == ShowWindowState.Minimized || state == ShowWindowState.Hide)
                    UIHelper.ShowWindowAsync(new IntPtr(parent), (int)ShowWindowState.Restore);
            }
            bool? retval = dialog.ShowDialog();

            // ShowDialog gives null or false when the window is not accepted; only true yields 1,
            // which also triggers a save using the parent handle.
            long res = (retval.HasValue && (bool)retval ? 1L : 0L);

            if (res == 1)
                _wrapperVM.SaveSettings(new IntPtr(parent));
            // The wrapper is disposed and cleared on every call, while the COM object stays until
            // DisposeObjects, so the dialog can be shown again.
            _wrapperVM.Dispose();

            _wrapperVM = null;
            dialog = null;

            return res;
        }

        public void DisposeObjects()
        {
            if (m_PrefOnline != null)
            {
                BrineLia.COMUtils.ReleaseComRef(m_PrefOnline);
                m_PrefOnline = null;
            }            
        }
    }
}
