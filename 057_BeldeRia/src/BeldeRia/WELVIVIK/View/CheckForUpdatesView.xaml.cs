/*
 * A window offering an update. The constructor hands the new version and both URLs to
 * UpdateControl, and sets the owner only for a nonzero parent. The window positions itself once
 * right after its native handle exists, and again on every size change. It centers over a
 * normal-state owner; otherwise it centers on the primary monitor's working area when there is no
 * parent, or on its own monitor when there is one. Its maximum size is clamped to that working
 * area, and Escape closes it.
 */
using System;
using System.Windows;
using System.Drawing;
using System.Windows.Input;
using BrineLia;
using VisualLibrary;
using System.Windows.Interop;
using System.ComponentModel;
using System.Windows.Controls;
using BrineLia.SimplesWPF;

namespace BeldeRia.WELVIVIK.View
{
    /// <summary>
    /// Логика взаимодействия для CheckForUpdatesView.xaml
    /// </summary>
    public partial class CheckForUpdatesView : Window
    {
        /// <summary>
        /// Divisor for ActualWidth and ActualHeight before positioning; set once in Init from
        /// DawHelper.PixelSize.
        /// </summary>
        private double ScaleFactor;

        public ViewModel.SplashVM VMContext
        {
            get { return DataContext as ViewModel.SplashVM; }
        }

        /// <summary>
        /// Stays true for parent 0 and picks the primary working area when centering on the screen.
        /// </summary>
        private bool _isPrimaryMonitor = true;
        public CheckForUpdatesView(Int64 parent, String newVersion, String newVersionUrl, String whatsNewVersionUrl)
        {
            InitializeComponent();

            UpdateControl.NewVersion = newVersion;
            UpdateControl.NewVersionUrl = newVersionUrl;
            UpdateControl.WhatsNewVersionUrl = whatsNewVersionUrl;

            if (parent != 0L)
            {
                UIHelper.SetWindowOwner(this, parent, true);
                _isPrimaryMonitor = false;
            }

            Init();
        }

        private void Init()
        {
            SizeChanged += SplashView_SizeChanged;
            ScaleFactor = new DawHelper().PixelSize;
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // An explicit first positioning pass, made once the handle exists, without waiting for
            // a size change; the null arguments are unused.
            SplashView_SizeChanged(null, null);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            // The base call runs the Closing handlers first, so a cancel from any of them is seen.
            // The resize handler is detached only when the close goes ahead.
            base.OnClosing(e);
            if (!e.Cancel)
            {
                SizeChanged -= SplashView_SizeChanged;
            }
        }

        private void SplashView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            WindowInteropHelper wndHelper = new WindowInteropHelper(this);
            Rectangle workingArea = default(Rectangle);

            double top = 0, left = 0;
            double width = ActualWidth / ScaleFactor;
            double height = ActualHeight / ScaleFactor;
            bool isCenterScreen = true;

            if (WindowStartupLocation == WindowStartupLocation.CenterOwner && wndHelper.Owner != IntPtr.Zero)
            {
                WINDOWPLACEMENT wpl = UIHelper.GetPlacement(wndHelper.Owner);
                if (wpl.showWindowState == ShowWindowState.ShowNormal)
                {
                    // Example: an owner at Top 100 with Height 600 and a window height of 200
                    // gives 100 + 600 / 2 - 100 = 300.
                    top = (int)Math.Round(wpl.rcNormalPosition.Top + wpl.rcNormalPosition.Height / 2d - height / 2d, 0);
                    // Same centering on the horizontal axis, using the owner's normal-state Left
                    // and Width.
                    left = (int)Math.Round(wpl.rcNormalPosition.Left + wpl.rcNormalPosition.Width / 2d - width / 2d, 0);
                    workingArea = UIHelper.WorkingAreaScreenOfHwnd(wndHelper.Owner);
                    isCenterScreen = false;
                }
            }

            if (isCenterScreen)
            {
                // A nonzero parent means the window's own monitor is used; otherwise the primary
                // monitor's working area is used.
                workingArea = _isPrimaryMonitor ? UIHelper.PrimaryWorkingArea() : UIHelper.WorkingAreaScreenOfHwnd(wndHelper.Handle);
                top = (int)Math.Round(workingArea.Top + workingArea.Height / 2d - height / 2d, 0);
                left = (int)Math.Round(workingArea.Left + workingArea.Width / 2d - width / 2d, 0);
            }

            // The first pass always enters because MaxHeight starts at Infinity. MinWidth is
            // lowered so it cannot exceed the new MaxWidth.
            if (Double.IsNaN(MaxHeight) || Double.IsInfinity(MaxHeight) || workingArea.Height != MaxHeight)
            {
                if (MinWidth > workingArea.Width) MinWidth = workingArea.Width;
                MaxHeight = workingArea.Height;
                MaxWidth = workingArea.Width;
            }

            // Only the top-left corner is kept inside the working area.
            if (left < workingArea.Left) left = workingArea.Left;
            if (top < workingArea.Top) top = workingArea.Top;

            RECT r = new RECT((int)left, (int)top, (int)(left + width), (int)(top + height));
            // The move is posted asynchronously with the width and height computed from the scaled
            // actual size.
            UIHelper.SetWindowPos(wndHelper.Handle, IntPtr.Zero, r.Left, r.Top, r.Width, r.Height, UIHelper.SetWindowPosFlags.SWP_ASYNCWINDOWPOS);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Escape closes the window directly rather than running a view-model command.
                Close();
            }
        }
    }
}
