/*
 * Code-behind for the main window. It registers window-state handling through WPFWindowState under
 * FTOGlobalSettings.RegistryPath with the key "Window", and builds an FTOVM from the show
 * parameters and callback when no DataContext is supplied. On closing it passes the window's
 * native handle to the view model's Dispose, then disposes two child controls. Escape closes the
 * window.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using FTOProxy.ViewElements;
using BrineLia;
using BrineLia.SimplesWPF;
using FTOProxy.ViewModel;
using FTOProxy.Model;

namespace FTOProxy.View
{
    public partial class FTOView
    {
        public FTOVM VMContext
        {
            get
            {
                return DataContext as FTOVM;
            }
            private set
            {
                this.DataContext = value;
            }
        }

        public FTOView(Interface.ShowParameters parameters, FTOProxy.Interface.IFTOCallBack callBack)
        {
            InitializeComponent();

            WPFWindowState windowState = WPFWindowState.AppendState(this, FTOGlobalSettings.RegistryPath, "Window", true, true, true);
            windowState.IsSetPosMaximizeToNormal = false;
            // A DataContext already set in XAML is kept; only a missing one is replaced.
            if (VMContext == null)
            {
                VMContext = new FTOVM(parameters, callBack);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (VMContext != null)
            {
                VMContext.Dispose(new WindowInteropHelper(this).Handle.ToInt64());
            }

            SICtrl.Dispose();
            GICtrl.Dispose();

            base.OnClosing(e);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
