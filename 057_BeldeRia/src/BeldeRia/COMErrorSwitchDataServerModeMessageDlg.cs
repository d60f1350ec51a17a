/*
 * A COM-visible modal wrapper that shows the data-server mode-change failure message through
 * DSFailChangeModeVM.Show with the parent handle. It holds no state, so DisposeObjects has nothing
 * to release.
 */
using torlelio.interop;
using ResourcesManaged.ViewModel;
using System.Runtime.InteropServices;
using WPFHosting;
using BrineLia;
using System.Windows;

namespace BeldeRia
{
    [ComVisible(true)]
    [Guid("02bc9881-3593-4d78-8d00-d6e17e3fbb03")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ProgId("BeldeRia.COMErrorSwitchDataServerModeMessageDlg")]
    public partial class COMErrorSwitchDataServerModeMessageDlg : IModalWpfDialog
    {
        public void Show(int parent)
        {
            this.Show((long)parent);
        }

        public long ShowModalDialog(int parent)
        {
            return this.ShowModalDialog((long)parent);
        }

        public long ShowModalDialog(long parent)
        {
            ResourcesManaged.ViewModel.DSFailChangeModeVM.Show(parent);
            // The message's outcome is not inspected; 1 is returned in every case.
            return 1;
        }

        public void DisposeObjects()
        {
        }
    }
}
