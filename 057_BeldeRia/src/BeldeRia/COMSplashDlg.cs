/*
 * Runs a splash screen in two stages. A native splash image appears as soon as the object is
 * constructed. Show or ShowModalDialog then opens a WPF SplashView on a separate view thread,
 * bound to a SplashVM whose description text is set and read through index 0. The window refuses
 * to close until Close sets _isClose. Close then closes it on its own thread and disposes that
 * thread, and DisposeObjects also disposes the view model.
 */
using BugSlayerClientNET;
using BeldeRia.WELVIVIK.View;
using BeldeRia.WELVIVIK.ViewModel;
using torlelio.interop;
using ProductPathInfo;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Linq;
using BrineLia;
using WPFHosting;

namespace BeldeRia
{
	[Guid("0b7606c8-e50d-4f9e-b229-4b5a3f59e446")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[ProgId("BeldeRia.WELVIVIK.COMSplashDlg")]
	[ComVisible(true)]
	public class COMSplashDlg : IModalWpfDialog
	{
		private SplashView _view;
		private SplashVM _vm;
		private BrineLia.SimplesWPF.ViewThreadAdapter _viewThread;
		private SplashScreenNET _splashImg = null;
		private Stopwatch sw; // for debug

		public COMSplashDlg()
			: this(true)
		{ }

		/// <summary>
		/// Gates _view_Closing. Show sets it to false so the user cannot close the splash window,
		/// and Close sets it to true before closing.
		/// </summary>
		private bool _isClose = true;
		private bool _isViewSplashImage = true;

		/// <summary>
		/// Shows the image and traces how long that took, before the view model exists.
		/// </summary>
		public COMSplashDlg(bool isViewSplashImage)
		{
			sw = new Stopwatch();
			sw.Start();

			_isViewSplashImage = isViewSplashImage;
			ShowSplashImg();

			sw.Stop();
			BugSlayerClientNET.BSClientNET.Activate();
			Trace.TraceInformation("Show Splash Screen from: {0} milliseconds", sw.Elapsed.TotalMilliseconds);
			sw.Reset();

			_vm = new SplashVM();
		}

		public void SetObjects(uint idx, object ppUnk)
		{
			switch (idx)
			{
				case 0:
					_vm.DescriptionSplash = (string)ppUnk;
					break;
			}
		}

		public void GetObjects(uint idx, out object ppUnk)
		{
			switch (idx)
			{
				case 0:
					ppUnk = _vm.DescriptionSplash;
					break;
				case 1:
					// The handle is read on the view thread that owns the window. It stays 0 when
					// there is no thread or no window.
					long hWnd = 0;
					if (_viewThread != null)
						_viewThread.Invoke(() => {
							hWnd = _view == null ? 0 : new WindowInteropHelper(_view).Handle.ToInt64();
						});
					ppUnk = hWnd;
					break;
				default:
					ppUnk = null;
					break;
			}
		}

		public void Show(int parent)
		{
			Show((long)parent);
		}

		public void Show(long parent)
		{
			sw.Start();

			BSClient.Activate();
			// A second Show only activates the existing window.
			if (null == _view)
			{
				ShowSplashImg();

				if (null == _viewThread)
					_viewThread = new BrineLia.SimplesWPF.ViewThreadAdapter();
				_viewThread.Invoke(() => {
					_view = new SplashView(parent) { DataContext = _vm };
					_view.Closing += _view_Closing;
					_isClose = false;
					_view.Show();
					if (_splashImg != null)
						_splashImg.SetActive();
				});
				// The image is closed only after the window has been shown over it.
				CloseSplashImg();
			}
			else
			{
				if (null != _viewThread)
					_viewThread.Invoke(() => _view.Activate());
			}
			sw.Stop();

			Trace.TraceInformation("Show Splash Window from: {0} milliseconds", sw.Elapsed.TotalMilliseconds);
			sw.Reset();
		}

		private void ShowSplashImg()
		{
			try
			{
				// The image is shown at most once. Any exception while loading it leaves no image
				// rather than failing the caller.
				if (_isViewSplashImage && _splashImg == null)
				{
					var file = GetSplashResource();
					_splashImg = new SplashScreenNET(Assembly.GetExecutingAssembly(), file);
					_splashImg?.Show();
				}
			}
			catch (Exception)
			{
				_splashImg = null;
			}
		}

		private void CloseSplashImg()
		{
			if (_splashImg != null)
			{
				// The field is cleared first, so repeated calls find nothing to close. The actual
				// Close runs on the captured synchronization context after a 200 ms delay on a
				// background thread.
				var splashImg = _splashImg;
				_splashImg = null;

				var sync = BaseViewModel.GetSynchronizationContext();
				new System.Threading.Thread(() => {
					System.Threading.Thread.Sleep(200);
					sync.Send((Object __) => {
						splashImg.Close();
						splashImg = null;
					}, null);
				}).Start();
			}
		}

		private string GetSplashResource()
		{
			// For example, a product name containing ".net" at 125 DPI gives
			// Resources\Splash\Splash_Net_125.png.
			return $"Resources\\Splash\\Splash{(Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductName.ToLowerInvariant().Contains(".net") ? "_Net" : "")}_{GetDPIStandart()}.png";
		}

		/// <summary>
		/// Snaps the screen DpiX to the nearest listed value by walking one copy down and one copy
		/// up until either hits a list entry, and the upward match wins a tie. For example, 112
		/// reaches 100 after 12 steps, before 125, so 100 is used. 325 reaches 300 and 350 at the
		/// same step, giving 350. 96 only walks up, giving 100, and 400 only walks down, giving
		/// 350.
		/// </summary>
		private int GetDPIStandart()
		{
			int dpiVal = 100;    

			int dpiHorizontal = 100;
			int dpiVertical = 100;
			using (System.Drawing.Graphics graphics = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
			{
				dpiHorizontal = (int)graphics.DpiX;
				dpiVertical = (int)graphics.DpiX;
				dpiVal = (int)graphics.DpiX;
			}

			int[] dpiArray = { 100, 125, 150, 175, 200, 225, 250, 300, 350 }; // DPI настроенные для AT
			while (!dpiArray.Contains(dpiHorizontal) && !dpiArray.Contains(dpiVertical))
			{
				if (dpiHorizontal > dpiArray.Min())
					dpiHorizontal--;
				if (dpiVertical < dpiArray.Max())
					dpiVertical++;

				// Stops the loop once neither copy can move any further.
				if ((dpiHorizontal <= dpiArray.Min()) && (dpiVertical >= dpiArray.Max()))
					break;
			}

			if (!dpiArray.Contains(dpiVal))
			{
				if (dpiArray.Contains(dpiHorizontal) || dpiArray.Contains(dpiVertical))
					dpiVal = dpiArray.Contains(dpiVertical) ? dpiVertical : dpiHorizontal;
			}

			return dpiVal;
		}

		private void _view_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (sender == _view)
			{
				// Closing is cancelled unless it was started by Close.
				if (!_isClose)
				{
					e.Cancel = true;
				}
				else
				{
					_view.Closing -= _view_Closing;
					_view = null;
				}
			}
		}

		public long ShowModalDialog(int parent)
		{
			return ShowModalDialog((long)parent);
		}

		public long ShowModalDialog(long parent)
		{
			BSClient.Activate();
			bool? result = null;
			// Throws if a window from Show is still open.
			if (_view != null)
				throw new InvalidOperationException("Window not Closed");

			if (null == _viewThread)
				_viewThread = new BrineLia.SimplesWPF.ViewThreadAdapter();
			_viewThread.Invoke(() =>
			{
				_view = new SplashView(parent) { DataContext = _vm };
				_view.Closing += _view_Closing;
				result = _view.ShowDialog();
			});

			// Returns 1 only when the dialog result is true, and 0 otherwise, including when it is
			// null.
			return result.HasValue && result.Value ? 1 : 0;
		}

		public void Close(int result)
		{
			CloseSplashImg();
			if (_viewThread != null)
			{
				_viewThread.Invoke(() => {
					if (_view != null)
					{
						_isClose = true;
						_view.Close();
						_view = null;
					}
				});

				// After disposal, a later Show or ShowModalDialog creates a new view thread.
				_viewThread.Dispose();
				_viewThread = null;
			}
		}

		public void DisposeObjects()
		{
			Close(0);

			if (_vm != null)
			{
				_vm.Dispose();
				_vm = null;
			}
		}
	}
}
