/*
 * Hosts the license manager dialog and keeps it on screen. The constructor attaches the window to
 * a native owner handle. When that handle is zero, the window is under topmost monitoring from
 * source initialization until it closes. The size handler shrinks the window to fit the working
 * area of the owner's screen and centers it. Closing during a payment asks for confirmation first,
 * and Escape and Enter map to the cancel and OK commands.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BeldeRia.WELVIVIK.LicenseManager.ViewModel;
using BeldeRia.Properties;
using Microsoft.Win32;
using ProductPathInfo;
using BrineLia;
using BrineLia.SimplesWPF;

namespace BeldeRia.WELVIVIK.LicenseManager.View
{
    /// <summary>
    /// Interaction logic for LicenseManagerView.xaml
    /// </summary>
    public partial class LicenseManagerView : Window
    {
        /// <summary>
        /// Divisor applied to the window's WPF sizes before placement; read once from
        /// DawHelper.PixelSize.
        /// </summary>
        private double ScaleFactor;

        private bool _isWindowTompostMonitor;
        /// <summary>
        /// Returns null whenever DataContext is anything other than a LicenseManagerVM.
        /// </summary>
        public LicenseManagerVM VMContext
        {
            get
            {
                return this.DataContext as LicenseManagerVM;
            }
        }
        public LicenseManagerView(long parent)
        {
            this.InitializeComponent();

            _isWindowTompostMonitor = parent == 0;
            UIHelper.SetWindowOwner(this, parent, true);

            var dawHelper = new VisualLibrary.DawHelper();
            ScaleFactor = dawHelper.PixelSize;

        }
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            if (_isWindowTompostMonitor)
            {
                var helper = new System.Windows.Interop.WindowInteropHelper(this);
                WindowTopmostProcess.StartMonitoring(helper.Handle);
            }

            // Runs the placement once now that the native handle exists, before any real size
            // change arrives.
            LicenseManagerView_SizeChanged(null, null);
        }
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Answering Yes drops the payment link and flag and lets the close continue. No
            // cancels the close, so monitoring and the size handler stay in place.
            if (VMContext.IsPayLicense)
            {
                var result = MessageBox.Show(this, String.Format(VMContext.IsAwaitAutorization ? WELVIVIKResource.MsgPayCancelAutorization : WELVIVIKResource.MsgPayCancelNewLicense, ProductPathInfo.ProductPathInfo.ProductName), ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.Yes);
                if (result == MessageBoxResult.Yes)
                {
                    VMContext.LicensePayUri = "";
                    VMContext.IsPayLicense = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            if (!e.Cancel)
            {
                if (_isWindowTompostMonitor)
                {
                    var helper = new System.Windows.Interop.WindowInteropHelper(this);
                    WindowTopmostProcess.StopMonitoring(helper.Handle);
                }

                this.SizeChanged -= LicenseManagerView_SizeChanged;
            }
            base.OnClosing(e);


        }

        private bool _isFirstSizeChanged = true;
        private void LicenseManagerView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(this);

            var activateRectangle = UIHelper.WorkingAreaScreenOfHwnd(helper.Owner);
            double displayTop = 0;
            double displayLeft =0;

            double displayWidth = this.ActualWidth / ScaleFactor;
            double diaplayHeight = this.ActualHeight / ScaleFactor;
            // WPF's default MaxHeight is infinity, so this branch normally runs; it is skipped
            // only when MaxHeight already equals the working-area height.
            if (Double.IsNaN(this.MaxHeight) || Double.IsInfinity(this.MaxHeight) || activateRectangle.Height != this.MaxHeight)
            {
                if (this.MinHeight > activateRectangle.Height)
                {
                    this.MinHeight = activateRectangle.Height;
                }
                if (this.MinWidth > activateRectangle.Width)
                {
                    this.MinWidth = activateRectangle.Width;
                }
                // Height and Width are clamped only on the first pass; later passes only lower the
                // minimums to the working area.
                if (_isFirstSizeChanged)
                {
                    _isFirstSizeChanged = false;
                    if (this.Height > activateRectangle.Height)
                    {
                        this.Height = activateRectangle.Height;
                    }
                    diaplayHeight = this.Height / ScaleFactor;
                    if(this.Width > activateRectangle.Width)
                    {
                        this.Width = activateRectangle.Width;
                    }
                    displayWidth = this.Width / ScaleFactor;
                }
            }
            bool isSamePosition = true;
            // Centering on the owner uses its normal-state rectangle, and only when the owner is
            // shown normally. Otherwise, or without an owner, the window is centered on the
            // working area.
            if (this.WindowStartupLocation == WindowStartupLocation.CenterOwner && helper.Owner != IntPtr.Zero)
            {
                var placement = UIHelper.GetPlacement(helper.Owner);
                if (placement.showWindowState == ShowWindowState.SW_SHOWNORMAL)
                {
                    displayTop = (int)Math.Round(placement.rcNormalPosition.Top + placement.rcNormalPosition.Height / 2.0 - diaplayHeight / 2, 0);
                    displayLeft = (int)Math.Round(placement.rcNormalPosition.Left + placement.rcNormalPosition.Width / 2.0 - displayWidth / 2, 0);
                    isSamePosition = false;
                }
            }
            if (isSamePosition)
            {
                // Example: a working area at 0,0 sized 1920x1080 and a window of 800x600 at scale
                // 1 give top 540-300=240 and left 960-400=560.
                displayTop = (int)Math.Round(activateRectangle.Top + (activateRectangle.Height / 2.0) - diaplayHeight / 2, 0);
                displayLeft = (int)Math.Round(activateRectangle.Left + (activateRectangle.Width / 2.0) - displayWidth / 2, 0);
            }
            // Only the left and top edges are pulled back inside the working area; a window larger
            // than the remaining space can still extend past the right or bottom.
            if (displayLeft < activateRectangle.Left)
            {
                displayLeft = activateRectangle.Left;
            }
            if (displayTop < activateRectangle.Top)
            {
                displayTop = activateRectangle.Top;
            }

            var rect = new RECT((int)displayLeft, (int)displayTop, (int)(displayLeft + displayWidth), (int)(displayTop + diaplayHeight));

            // Placement is requested asynchronously, so the new position may land after this
            // handler returns.
            UIHelper.SetWindowPos(helper.Handle, IntPtr.Zero, rect.Left, rect.Top, rect.Width, rect.Height, UIHelper.SetWindowPosFlags.AsynchronousWindowPosition);
        }
        void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                VMContext.DialogCancelCommand.Execute(this);
            // Enter is ignored while IsPayLicense is true, so the OK command cannot run during a
            // payment.
            if (e.Key == Key.Enter && !VMContext.IsPayLicense)
                VMContext.DialogOKCommand.Execute(this);
        }
    }
}
