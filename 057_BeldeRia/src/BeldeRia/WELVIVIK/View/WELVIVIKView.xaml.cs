/*
 * Positions and guards a WPF window bound to an NPAVM. On every size change it centers itself:
 * over its owner when the owner is shown normally, otherwise over a monitor's working area,
 * keeping its top-left inside that area. When built with a zero parent it registers with
 * WindowTopmostProcess once its handle exists, and unregisters on an accepted close. Closing is
 * refused unless the view model reports a user close, and Escape and Return are routed to
 * view-model commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using BeldeRia.WELVIVIK.ViewModel;
using BrineLia;
using BrineLia.SimplesWPF;
using VisualLibrary;

namespace BeldeRia.WELVIVIK.View
{
    /// <summary>
    /// Interaction logic for WELVIVIKView.xaml
    /// </summary>
    public partial class WELVIVIKView
    {
        /// <summary>
        /// Null when the DataContext is not an NPAVM.
        /// </summary>
        public NPAVM VMContext
        {
            get { return DataContext as NPAVM; }
        }

        /// <summary>
        /// Set once in Init from DawHelper.PixelSize; ActualWidth and ActualHeight are divided by
        /// it before positioning.
        /// </summary>
        private double ScaleFactor;
        private bool _isWindowTompostMonitor, _isPrimaryMonitor;

        private bool _isClosed;
        public bool IsClosed
        {
            get { return _isClosed; }
        }

        public WELVIVIKView()
        {
            InitializeComponent();
            // Windows built this way center over the primary working area but do not start topmost
            // monitoring.
            _isPrimaryMonitor = true;
            Init();
        }

        public WELVIVIKView(long parent)
        {
            InitializeComponent();

            // A zero handle means no owner: topmost monitoring and primary-monitor centering.
            // Otherwise the window is owned by that handle and hidden from the taskbar.
            // _isPrimaryMonitor then stays false, so when it cannot center over the owner it
            // centers on its own monitor.
            if (parent == 0)
            {
                _isWindowTompostMonitor = true;
                _isPrimaryMonitor = true;
            }
            else
            {
                ShowInTaskbar = false;
                UIHelper.SetWindowOwner(this, parent, true);
            }

            Init();
        }

        private void Init()
        {
            SizeChanged += WELVIVIKView_SizeChanged;

            var daw = new DawHelper();
            ScaleFactor = daw.PixelSize;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancels any close the view model has not marked as user-initiated. Only an accepted
            // close stops monitoring, detaches the size handler and sets IsClosed.
            if (VMContext.IsUserCloseWindow == false)
            {
                e.Cancel = true;
            }
            else
            {
                _isClosed = true;
                if (_isWindowTompostMonitor)
                {
                    var hw = new System.Windows.Interop.WindowInteropHelper(this);
                    WindowTopmostProcess.StopMonitoring(hw.Handle);
                }
                SizeChanged -= WELVIVIKView_SizeChanged;
            }
            base.OnClosing(e);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The native handle exists only from this point, so monitoring starts here. The first
            // positioning pass is then run directly; the handler uses neither argument.
            if (_isWindowTompostMonitor)
            {
                var hw = new System.Windows.Interop.WindowInteropHelper(this);
                WindowTopmostProcess.StartMonitoring(hw.Handle);
            }
            WELVIVIKView_SizeChanged(null, null);
        }

        private void WELVIVIKView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var hw = new System.Windows.Interop.WindowInteropHelper(this);

            var rc = new System.Drawing.Rectangle();
            double dif1 = 0, dif2 = 0;
            var width = ActualWidth / ScaleFactor;
            var height = ActualHeight / ScaleFactor;
            var isPrimary = true;
            // Owner centering needs CenterOwner, a nonzero owner handle and an owner in
            // SW_SHOWNORMAL; otherwise isPrimary stays true and the fallback below applies.
            if (WindowStartupLocation == WindowStartupLocation.CenterOwner && hw.Owner != IntPtr.Zero)
            {
                var place = UIHelper.GetPlacement(hw.Owner);
                if (place.showWindowState == ShowWindowState.SW_SHOWNORMAL)
                {
                    dif1 = Math.Round(place.rcNormalPosition.Top + (place.rcNormalPosition.Height/2d) - (height/2),0);
                    dif2 = Math.Round(place.rcNormalPosition.Left + (place.rcNormalPosition.Width/2d) - (width/2),0);
                    rc = BrineLia.UIHelper.WorkingAreaScreenOfHwnd(hw.Owner);
                    isPrimary = false;
                }
            }
            if (isPrimary)
            {
                rc = _isPrimaryMonitor ? UIHelper.PrimaryWorkingArea() : BrineLia.UIHelper.WorkingAreaScreenOfHwnd(hw.Handle);
                // Example: working area Top 0 and Height 1040 with a window height of 400 gives 0
                // + 520 - 200 = 320.
                dif1 = Math.Round(rc.Top + (rc.Height / 2d) - (height / 2), 0);
                dif2 = Math.Round(rc.Left + (rc.Width / 2d) - (width / 2), 0);
            }

            // Keeps the top-left inside the chosen area. An owner at Left 0 and Width 300 with a
            // 600-wide window gives 0 + 150 - 300 = -150, raised to rc.Left. Right and bottom
            // edges are not clamped.
            if (dif2 < rc.Left) dif2 = rc.Left;
            if (dif1 < rc.Top) dif1 = rc.Top;
            var rcNew = new RECT((int) dif2, (int) dif1, (int) (dif2 + width), (int) (dif1 + height));
            // Width and height are the scaled size, so the call moves the window and applies that
            // size.
            BrineLia.UIHelper.SetWindowPos(hw.Handle, IntPtr.Zero, rcNew.Left, rcNew.Top, rcNew.Width, rcNew.Height,
                                             UIHelper.SetWindowPosFlags.SWP_ASYNCWINDOWPOS);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Escape is marked handled before the cancel command runs.
                e.Handled = true;
                VMContext.DialogCancelCommand.Execute(this);
                return;
            }

            // Return acts only in the Autorize view mode; in any other mode the key is left
            // unhandled.
            if (e.Key != Key.Return) return;

            switch (VMContext.ViewModeType)
            {
                case ENPAViewModeType.Autorize:
                    VMContext.AutorizatioModel.DialogOKCommand.Execute(this);
                    e.Handled = true;
                    break;
            }
        }        
    }
}
