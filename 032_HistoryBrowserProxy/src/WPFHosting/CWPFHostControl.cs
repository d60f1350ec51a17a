namespace WPFHosting
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Windows.Interop;
	using System.Windows.Threading;
    using torlelio.interop;

    public class CWPFHostControl : IWPFControlHostDlg
	{
		public IntPtr m_parent = IntPtr.Zero;
		private IntPtr _hwndOwner = IntPtr.Zero;
		private DateTime _lostFocusTime = DateTime.Now.AddMinutes(-1);


		protected const int WS_CHILD = 1073741824;
		protected const int WS_VISIBLE = 268435456;
		protected const int WS_TABSTOP = 65536;


		private const int WM_GETDLGCODE = 0x0087;
		private const int WM_CHAR = 0x0102;
		private const int WM_KEYDOWN = 0x0100;
		private const int WM_KEYUP = 0x0101;
		private const int WM_PAINT = 0x000F;
		private const int WM_SHOWWINDOW = 0x0018;
		private const int WM_SIZE = 0x0005;
		private const int WM_ERASEBKGND = 0x0014;


		private const int DLGC_WANTARROWS = 0x0001;
		private const int DLGC_WANTTAB = 0x0002;
		private const int DLGC_WANTALLKEYS = 0x0004;
		private const int DLGC_WANTCHARS = 0x0080;


		private const int VK_TAB = 0x09;
		private const int VK_SHIFT = 0x10;
		private const int VK_ENTER = 0x0D;
		private const int VK_ESCAPE = 0x1B;

		private const int WM_NEXTDLGCTL = 0x28;
		private const int WM_SETFOCUS = 0x7;
		private const int WM_KILLFOCUS = 0x8;

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        static extern short GetKeyState(int keyCode);

		[DllImport("user32.dll", SetLastError = true)]
		static extern IntPtr SetFocus(IntPtr hWnd);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("user32.dll", CharSet = CharSet.Auto)]
		static extern IntPtr PostMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("user32.dll")]
		static extern IntPtr GetForegroundWindow();

		[DllImport("user32.dll")]
		public static extern bool RedrawWindow(IntPtr hWnd, IntPtr lprcUpdate, IntPtr hrgnUpdate,
				RedrawWindowFlags flags);

		public HwndSourceFirstPaint OnHwndSourceFirstPaint { get; set; }

		protected Control customView;
		public HwndSource customSource;
		public IDisposable context = null;

		protected void customView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape || e.Key == Key.Return)
			{
				// Once this hook is removed, WM_GETDLGCODE is no longer answered here, so the
				// native dialog handles the posted Enter or Escape itself.
				customSource.RemoveHook(ChildHwndSourceHook);
				PostMessage(m_parent, WM_KEYDOWN, e.Key == Key.Escape ? VK_ESCAPE : VK_ENTER, 0);
				PostMessage(m_parent, WM_KEYUP, e.Key == Key.Escape ? VK_ESCAPE : VK_ENTER, 0);
			}
		}

		protected virtual Control GetView()
		{
			return null;
		}

		protected void IsFocusFirstOrLast(bool tabForward, out bool isFocusFirst, out bool isFocusLast)
		{
			UIElement element = (Keyboard.FocusedElement as UIElement);
			isFocusFirst = isFocusLast = false;
			if (element != null)
			{
				// Probes traversal: it moves focus one step, then jumps to the first and last
				// elements to compare, and afterwards restores focus to either the original or the
				// stepped element.
				element.MoveFocus(new TraversalRequest(tabForward ? FocusNavigationDirection.Next : FocusNavigationDirection.Previous));
				UIElement focused = (Keyboard.FocusedElement as UIElement);
				UIElement newFocused = focused;

				if (customView.MoveFocus(new TraversalRequest(FocusNavigationDirection.First)))
				{
					newFocused = (Keyboard.FocusedElement as UIElement);
					isFocusFirst = focused == newFocused;
				}

				if (customView.MoveFocus(new TraversalRequest(FocusNavigationDirection.Last)))
				{
					newFocused = (Keyboard.FocusedElement as UIElement);
					isFocusLast = focused == newFocused;
				}

				// At an edge in the direction of travel, focus goes back to the stepped element;
				// otherwise the original element keeps focus, so the probe leaves no visible move.
				if ((isFocusFirst && !tabForward) || (isFocusLast && tabForward))
				{
					focused.Focus();
				}
				else
				{
					element.Focus();
				}
			}
		}

		private bool _isSaveFocus = false;


		protected IntPtr ChildHwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam,
						IntPtr lParam, ref bool handled)
		{
			if (msg == WM_GETDLGCODE)
			{
				handled = true;
				// Claims every key, including Tab and arrows, so the dialog manager delivers them
				// to the WPF content instead of using them for its own navigation.
				return new IntPtr(DLGC_WANTARROWS | DLGC_WANTCHARS | DLGC_WANTTAB | DLGC_WANTALLKEYS);
			}


			if (msg == WM_CHAR)
			{
				if (wParam.ToInt32() == VK_TAB)
				{
					handled = true;
					// The high bit of GetKeyState is set while Shift is held, so a Tab without
					// Shift moves forward and Shift+Tab moves backward.
					bool forward = (GetKeyState(VK_SHIFT) & 0x8000) != 0x8000;
					bool isFocusFirst = false;
					bool isFocusLast = false;
					IsFocusFirstOrLast(forward, out isFocusFirst, out isFocusLast);
					// Tabbing past the last or first element hands Tab to the dialog as posted key
					// messages, so the native side can move focus to its next control.
					if ((isFocusLast && forward) || (isFocusFirst && !forward))
					{
						IntPtr parent = GetWindow(m_parent, (uint)GetWindow_Cmd.GW_HWNDFIRST);
						PostMessage(parent, WM_KEYDOWN, VK_TAB, 0);
						PostMessage(parent, WM_KEYUP, VK_TAB, 0);
						_isSaveFocus = false;
					}
				}
			}
			//getfocus
			else if (msg == WM_SETFOCUS)
			{
				if (_hwndOwner == IntPtr.Zero)
				{
					_hwndOwner = GetForegroundWindow();
				}

				if (!_isSaveFocus)
				{
					_isSaveFocus = true;
					// A focus return within 0.1 s of losing it is treated as a bounce and leaves
					// focus where it was; otherwise focus goes to the first or last element,
					// depending on Shift.
					if ((DateTime.Now - _lostFocusTime).TotalSeconds > 0.1)
					{
						handled = true;
						bool forward = (GetKeyState(VK_SHIFT) & 0x8000) != 0x8000;
						customView.MoveFocus(new TraversalRequest(forward ? FocusNavigationDirection.First : FocusNavigationDirection.Last));
					}
				}
			}
			//lostfocus
			else if (msg == WM_KILLFOCUS)
			{
				// Resets only while the same top-level window stays in front, so switching to
				// another application and back does not reset the inner focus.
				if (_hwndOwner == GetForegroundWindow())
				{
					_isSaveFocus = false;
					_lostFocusTime = DateTime.Now;
				}
			}
			//first next paint
			else if (msg == WM_PAINT)
			{
				// Raised only once, on the first WM_PAINT for a valid handle, per host instance.
				if (!isCreatedSend)
				{
					isCreatedSend = true;

					if (OnHwndSourceFirstPaint != null && hwnd != IntPtr.Zero)
					{
						OnHwndSourceFirstPaint(hwnd);
					}
				}
			}
			else if (msg == WM_SIZE)
			{
			}
			else if (msg == WM_ERASEBKGND)
			{
				// Forces the WPF content to redraw whenever the native side erases the background,
				// so the view is not left blank after a repaint.
				if (customView != null)
				{
					ControlForceRefresh.Refresh(customView);
				}
			}
			return IntPtr.Zero;
		}

		private bool isCreatedSend = false;

		[Flags]
		public enum RedrawWindowFlags : uint
		{
			// Summary:
			//     Invalidates the rectangle or region that you specify in lprcUpdate or hrgnUpdate.
			//     You can set only one of these parameters to a non-NULL value. If both are NULL,
			//     RDW_INVALIDATE invalidates the entire window.
			Invalidate = 0x1,
			// Summary:
			//     Causes a WM_PAINT message to be posted to the window regardless of whether any
			//     portion of the window is invalid.
			InternalPaint = 0x2,
			// Summary:
			//     Causes the window to receive a WM_ERASEBKGND message when the window is repainted.
			//     Specify this value in combination with the RDW_INVALIDATE value; otherwise, RDW_ERASE
			//     has no effect.
			Erase = 0x4,
			// Summary:
			//     Validates the rectangle or region that you specify in lprcUpdate or hrgnUpdate.
			//     You can set only one of these parameters to a non-NULL value. If both are NULL,
			//     RDW_VALIDATE validates the entire window. This value does not affect internal
			//     WM_PAINT messages.
			Validate = 0x8,
			// Summary:
			//     Suppresses any pending internal WM_PAINT messages.
			NoInternalPaint = 0x10,
			// Summary:
			//     Suppresses any pending WM_ERASEBKGND messages.
			NoErase = 0x20,
			// Summary:
			//     Excludes child windows from the repainting operation.
			NoChildren = 0x40,
			// Summary:
			//     Includes child windows in the repainting operation.
			AllChildren = 0x80,
			// Summary:
			//     Causes the affected windows — as specified by the RDW_ALLCHILDREN and RDW_NOCHILDREN
			//     values — to be updated before RedrawWindow returns, if necessary.
			UpdateNow = 0x100,
			// Summary:
			//     Causes the affected windows—as specified by the RDW_ALLCHILDREN and RDW_NOCHILDREN
			//     values—to receive WM_NCPAINT and WM_ERASEBKGND messages, if necessary, before
			//     the function returns. WM_PAINT messages are received at the ordinary time.
			EraseNow = 0x200,
			// Summary:
			//     Causes any part of the nonclient area of the window that intersects the update
			//     region to receive a WM_NCPAINT message. The RDW_FRAME value must be used with
			//     either RDW_INVALIDATE or RDW_ERASE; otherwise, RDW_FRAME does nothing. The WVR_REDRAW
			//     operation of DefWindowProc also uses RDW_FRAME in this way.
			Frame = 0x400,
			// Summary:
			//     Suppresses any pending WM_NCPAINT messages due to RDW_FRAME. This flag does not
			//     affect WM_PAINT messages.
			NoFrame = 0x800,
		}

		public virtual void SetObjects(uint index, object ppUnk){
		}

		public int GetWPFControlHwnd(int parent, int x, int y, int width, int height)
		{
			// The 32-bit overload forwards to the 64-bit one and truncates the handle back to int.
			return (int)GetWPFControlHwnd((long)parent, x, y, width, height);
		}

		public long GetWPFControlHwnd(long parent, int x, int y, int width, int height)
		{
			// On later calls the existing source is reused; only a non-negative width or height
			// resizes it.
			if (customView != null)
			{
				if (width >= 0)
				{
					customView.Width = width;
				}

				if (height >= 0)
				{
					customView.Height = height;
				}

				ControlForceRefresh.Refresh(customView);
				IntPtr hwnd = customSource.Handle;
				return hwnd.ToInt32();
			}

			HwndSourceParameters childParams = new HwndSourceParameters("SourceParamsView");
			childParams.PositionX = x;
			childParams.PositionY = y;
			childParams.Height = height;
			childParams.Width = width;
            // Keeps the parent so that key messages can later be posted to it.
            childParams.ParentWindow = m_parent = new IntPtr(parent);
			childParams.WindowStyle = WS_VISIBLE | WS_CHILD | WS_TABSTOP;

			// Creating the source this way gives a visible, tab-stoppable child window of the
			// dialog at the requested position.
			customSource = new HwndSource(childParams);

			customView = GetView();
			// The style comes from a dynamic resource reference, so it is resolved from the
			// resources in the view's scope.
			customView.SetResourceReference(Control.StyleProperty, "UserControlStyle");
			customView.InvalidateMeasure();

			customSource.SizeToContent = SizeToContent.WidthAndHeight;

			// Installs the hook before the content is set, so its messages, including the first
			// WM_PAINT, reach the hook.
			customSource.AddHook(ChildHwndSourceHook);
			customSource.RootVisual = customView;

			customView.KeyDown += customView_KeyDown;


			// Explicit sizes are applied after SizeToContent; a negative value leaves that
			// dimension to size to its content.
			if (width >= 0)
			{
				customView.Width = width;
			}

			if (height >= 0)
			{
				customView.Height = height;
			}

			customView.BorderThickness = new Thickness(0.0);
			ControlForceRefresh.Refresh(customView);
			IntPtr handle = customSource.Handle;
			return customSource.Handle.ToInt32();
		}

		public void GetActualSize(out int width, out int height)
		{
			// Reports 0 x 0 when there is no view or the layout size is NaN or infinite; otherwise
			// it rounds up, so 120.2 becomes 121.
			if (customView != null && !double.IsNaN(customView.ActualWidth) && !double.IsNaN(customView.ActualHeight)
					&& !double.IsInfinity(customView.ActualWidth) && !double.IsInfinity(customView.ActualHeight))
			{
				width = (int)Math.Ceiling(customView.ActualWidth);
				height = (int)Math.Ceiling(customView.ActualHeight);
			}
			else
			{
				width = height = 0;
			}
		}

		public virtual void KillFocus()
		{
		}

		public virtual void SetActive()
		{
		}

		/// <summary>
		/// Disposes the context, then the source, and clears the fields; a second call, or a call
		/// before the view was created, fails on customView.
		/// </summary>
		public virtual int Close(int apply)
		{
			if (context != null)
			{
				context.Dispose();
			}

			customView.Visibility = Visibility.Hidden;
			customSource.Dispose();
			context = null;

			customView = null;
			customSource = null;
			return 0;
		}

		private enum GetWindow_Cmd : uint
		{
			GW_HWNDFIRST = 0,
			GW_HWNDLAST = 1,
			GW_HWNDNEXT = 2,
			GW_HWNDPREV = 3,
			GW_OWNER = 4,
			GW_CHILD = 5,
			GW_ENABLEDPOPUP = 6
		}
	}
}
