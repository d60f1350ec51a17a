/*
 * Hosts the sign-in dialog and keeps it centred and within its screen's working area. After any
 * size change it computes a position: over the owner window when that owner is in its normal
 * state, otherwise over the primary monitor or the monitor this window is on. It then moves the
 * window with SetWindowPos. The size limits come from that working area, scaled by ScaleFactor.
 * Escape and Return are routed to the view model's commands, and a pending start login runs on
 * load.
 */
using BrineLia.SimplesWPF;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using VisualLibrary;
using BrineLia;
using BeldeRia.WELVIVIK.Autorization.ViewModel;
using System.Windows.Interop;
using System.ComponentModel;

namespace BeldeRia.WELVIVIK.Autorization.View
{
	/// <summary>
	/// Interaction logic for AutorizationView.xaml
	/// </summary>
	public partial class AutorizationView : Window
	{
		/// <summary>
		/// Returns the current window ViewModel <see cref="AutorizationVM"/>
		/// </summary>
		public AutorizationVM VMContext { get { return DataContext as AutorizationVM; } }

		/// <summary>
		/// The zoom factor module value
		/// </summary>
		private double ScaleFactor;
		private bool _isWindowTompostMonitor = false;
		private bool _isPrimaryMonitor = false;

		public AutorizationView(long parent, bool isStartMC)
		{
			this.InitializeComponent();
			if (isStartMC)
			{
				ShowInTaskbar = true;
				_isPrimaryMonitor = true;
			}
			// The owner is set before Init, so the first size pass can read the owner handle
			// through WindowInteropHelper.
			UIHelper.SetWindowOwner(this, parent, true);
			Init();
		}

		private void Init()
		{
			this.SizeChanged += AutorizationView_SizeChanged;
			DawHelper dawHelper = new DawHelper();
			// The working area is divided by this value to get the window position and size, and
			// multiplied by it to get the WPF size limits.
			ScaleFactor = dawHelper.PixelSize;
			this.Loaded += AutorizationView_Loaded;
		}

		void AutorizationView_Loaded(object sender, RoutedEventArgs e)
		{
			// When the view model asks for a start login, the OK command runs as soon as the
			// window loads, with no user input.
			if (VMContext != null && VMContext.IsStartLogin)			
				VMContext.DialogOKCommand.Execute(this);			
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);

			// Hook to monitor foreground window
			if (_isWindowTompostMonitor)
			{
				var hWndSource = new WindowInteropHelper(this);
				WindowTopmostProcess.StartMonitoring(hWndSource.Handle);
			}

			// The handler is run once here because the window handle only exists from now on; it
			// ignores both arguments, so passing nulls is allowed.
			AutorizationView_SizeChanged(null, null);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Detach hook that monitors foreground window
			if (_isWindowTompostMonitor)
			{
				var hWndSource = new WindowInteropHelper(this);
				WindowTopmostProcess.StopMonitoring(hWndSource.Handle);
			}
			this.SizeChanged -= AutorizationView_SizeChanged;
			base.OnClosing(e);
		}

		private void AutorizationView_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			WindowInteropHelper interopHelper = new WindowInteropHelper(this);
			System.Drawing.Rectangle workingRect = new System.Drawing.Rectangle();
			double posy = 0.0;
			double posx = 0.0;
			// Example: ActualWidth 600 with ScaleFactor 1.5 gives a width of 400.
			double width = ActualWidth / ScaleFactor;
			double height = ActualHeight / ScaleFactor;
			bool bMonitor = true;

			if (this.WindowStartupLocation == WindowStartupLocation.CenterOwner && interopHelper.Owner != IntPtr.Zero)
			{
				WINDOWPLACEMENT parentPlacement = UIHelper.GetPlacement(interopHelper.Owner);
				if (parentPlacement.showWindowState == ShowWindowState.NORMAL)
				{
					// Example: an owner with Left 100 and Width 800 and a width of 400 gives posx
					// = 100 + 400 - 200 = 300.
					posy = (int)Math.Round(parentPlacement.rcNormalPosition.Top + (double)parentPlacement.rcNormalPosition.Height / 2 - height / 2, 0);
					posx = (int)Math.Round(parentPlacement.rcNormalPosition.Left + (double)parentPlacement.rcNormalPosition.Width / 2 - width / 2, 0);

					workingRect = UIHelper.WorkingAreaScreenOfHwnd(interopHelper.Owner);
					// Centring on the owner skips the monitor branch, but the limits still come
					// from the owner's screen.
					bMonitor = false;
				}
			}

			if (bMonitor)
			{
				// A window started with isStartMC always centres on the primary monitor.
				workingRect = _isPrimaryMonitor ? BrineLia.UIHelper.PrimaryWorkingArea() : BrineLia.UIHelper.WorkingAreaScreenOfHwnd(interopHelper.Handle);

				posy = (int)Math.Round(workingRect.Top + workingRect.Height / 2.0 - height / 2, 0);
				posx = (int)Math.Round(workingRect.Left + workingRect.Width / 2.0 - width / 2, 0);
			}

			// The limits are recomputed only when MaxHeight is unset or infinite, or differs from
			// the working-area height.
			if (Double.IsNaN(this.MaxHeight) || Double.IsInfinity(this.MaxHeight) || workingRect.Height != this.MaxHeight)
			{
				// MinWidth is lowered first so it never exceeds the new MaxWidth.
				if (MinWidth > workingRect.Width * ScaleFactor)
					MinWidth = workingRect.Width * ScaleFactor;

				MaxHeight = workingRect.Height * ScaleFactor;
				MaxWidth = workingRect.Width * ScaleFactor;
			}

			// Only the left and top edges are held inside the working area.
			if (posx < workingRect.Left)
				posx = workingRect.Left;

			if (posy < workingRect.Top)
				posy = workingRect.Top;

			var bounds = new RECT((int)posx, (int)posy, (int)(posx + width), (int)(posy + height));
			UIHelper.SetWindowPos(interopHelper.Handle, IntPtr.Zero, bounds.Left, bounds.Top, bounds.Width, bounds.Height, UIHelper.SetWindowPosFlags.ASYNCWINDOWPOS);
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			// A new user can't cancel with Escape.
			if (e.Key == Key.Escape && !VMContext.IsNewUser)
			{
				e.Handled = true;
				VMContext.DialogCancelCommand.Execute(this);
			}
			else if (e.Key == Key.Return)
			{
				e.Handled = true;
				// Return runs OK only while login is the default focus and OK is enabled;
				// otherwise it runs the new-user-or-cancel command.
				if (VMContext.IsDefFocusLogIn && VMContext.IsOkEnabled)
					VMContext.DialogOKCommand.Execute(this);
				else
					VMContext.NewUserOrCancelCommand.Execute(this);
			}
		}

	}
}
