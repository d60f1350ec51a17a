/*
 * A WPF dialog window that repositions itself on every size change. It centers over its owner when
 * the startup location is CenterOwner and the owner is in normal state; otherwise it centers on
 * the working area of its own monitor. It then limits its maximum size to that working area and
 * moves the native window asynchronously. When constructed with parent 0, it registers its native
 * handle with WindowTopmostProcess once the handle exists, and unregisters it on closing. Escape
 * runs the view model's cancel command, and Return is swallowed.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Windows.Input;
using BrineLia;
using VisualLibrary;
using System.Windows.Interop;
using BrineLia.SimplesWPF;
using System.ComponentModel;

namespace BeldeRia.WELVIVIK.About.View
{
    /// <summary>
    /// Логика взаимодействия для AboutView.xaml
    /// </summary>
    public partial class AboutView : Window
    {
        /// <summary>
        /// Divisor applied to ActualWidth and ActualHeight before they are passed to SetWindowPos;
        /// set once in Init from DawHelper.PixelSize.
        /// </summary>
        private double ScaleFactor;
        /// <summary>
        /// True only when the constructor got parent 0; it decides both whether monitoring is
        /// started in OnSourceInitialized and whether it is stopped in OnClosing.
        /// </summary>
        private bool _isWindowTompostMonitor;

        public ViewModel.AboutVM VMContext
        {
            // Null when DataContext is not an AboutVM; Window_KeyDown dereferences it without a
            // check.
            get { return DataContext as ViewModel.AboutVM; }
        }
        
        public AboutView(Int64 parent)
        {
            InitializeComponent();
            _isWindowTompostMonitor = parent == 0L;
            UIHelper.SetWindowOwner(this, parent, true);
            Init();
        }

        private void Init()
        {
            SizeChanged += AutorizationView_SizeChanged;
            ScaleFactor = new DawHelper().PixelSize;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // The native handle is available only after the base call, which is why monitoring
            // starts here rather than in the constructor.
            base.OnSourceInitialized(e);
            if (_isWindowTompostMonitor)
            {
                WindowInteropHelper wndHelper = new WindowInteropHelper(this);
                WindowTopmostProcess.StartMonitoring(wndHelper.Handle);
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (_isWindowTompostMonitor)
            {
                WindowInteropHelper wndHelper = new WindowInteropHelper(this);
                WindowTopmostProcess.StopMonitoring(wndHelper.Handle);
            }
            // The handler is detached before closing so no repositioning runs on a closing window.
            SizeChanged -= AutorizationView_SizeChanged;
            base.OnClosing(e);
        }

        /// <summary>
        /// Example: an owner at Left 100 with Width 800 and a window width of 300 gives left = 100
        /// + 400 - 150 = 350.
        /// </summary>
        private void AutorizationView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            WindowInteropHelper wndHelper = new WindowInteropHelper(this);
            Rectangle workingArea = default(Rectangle);

            double top = 0, left = 0;
            double width = ActualWidth / ScaleFactor;
            double height = ActualHeight / ScaleFactor;
            bool isCenterScreen = true;

            if (WindowStartupLocation == WindowStartupLocation.CenterOwner && wndHelper.Owner != IntPtr.Zero)
            {
                WINDOWPLACEMENT wpl = BrineLia.UIHelper.GetPlacement(wndHelper.Owner);
                // A minimized or maximized owner fails this test, so isCenterScreen stays true and
                // the window centers on its own monitor instead.
                if (wpl.showWindowState == BrineLia.ShowWindowState.ShowNormal)
                {
                    top = (int)Math.Round(wpl.rcNormalPosition.Top + wpl.rcNormalPosition.Height / 2d - height / 2d, 0);
                    left = (int)Math.Round(wpl.rcNormalPosition.Left + wpl.rcNormalPosition.Width / 2d - width / 2d, 0);
                    workingArea = BrineLia.UIHelper.WorkingAreaScreenOfHwnd(wndHelper.Owner);
                    isCenterScreen = false;
                }
            }

            if (isCenterScreen)
            {
                workingArea = BrineLia.UIHelper.WorkingAreaScreenOfHwnd(wndHelper.Handle);
                top = (int)Math.Round(workingArea.Top + workingArea.Height / 2d - height / 2d, 0);
                left = (int)Math.Round(workingArea.Left + workingArea.Width / 2d - width / 2d, 0);
            }

            // MaxHeight is Infinity by default in WPF, so the first pass always enters. Later
            // passes enter only when the monitor height differs. MinWidth is lowered first so it
            // never exceeds the new MaxWidth.
            if (Double.IsNaN(MaxHeight) || Double.IsInfinity(MaxHeight) || workingArea.Height != MaxHeight)
            {
                if (MinWidth > workingArea.Width) MinWidth = workingArea.Width;
                MaxHeight = workingArea.Height;
                MaxWidth = workingArea.Width;
            }

            // Only the left and top edges are clamped; a window larger than the working area can
            // still extend past the right or bottom edge.
            if (left < workingArea.Left) left = workingArea.Left;
            if (top < workingArea.Top) top = workingArea.Top;

            RECT r = new RECT((int)left, (int)top, (int)(left + width), (int)(top + height));
            // SWP_ASYNCWINDOWPOS posts the move instead of waiting for the window's thread to
            // process it.
            BrineLia.UIHelper.SetWindowPos(wndHelper.Handle, IntPtr.Zero,
                            r.Left, r.Top, r.Width, r.Height, UIHelper.SetWindowPosFlags.SWP_ASYNCWINDOWPOS);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                VMContext.DialogCancelCommand.Execute(this);
            }
            else if (e.Key == Key.Return)
            {
                // Return is marked handled but does nothing else, so later KeyDown handlers that
                // skip handled events do not see it.
                e.Handled = true;
            }
        }
    }
}
