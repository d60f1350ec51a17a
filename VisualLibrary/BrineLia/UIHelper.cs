/*
 * Connects WPF windows to their native Win32 handles and places them on screen. GetHwndFromUI
 * turns a WPF object or a raw handle into a window handle, and SetWindowOwner sets ownership
 * either through WPF or through a native handle. GetPlacement and the user32 imports read and
 * change a window's native state. The working-area and default-position methods return screen
 * rectangles and the left or top coordinate that aligns a window within one.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace BrineLia
{
    /// <summary>Window handles, owners and placement.</summary>
    public static class UIHelper
    {
        /// <summary>
        /// Flag values of the Win32 SetWindowPos call, each under more than one name; aliases share
        /// a value, so they can be combined with | in any mix.
        /// </summary>
        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            NoSize = SWP_NOSIZE,
            SWP_NOMOVE = 0x0002,
            NoMove = SWP_NOMOVE,
            SWP_NOZORDER = 0x0004,
            NoZOrder = SWP_NOZORDER,
            SWP_NOACTIVATE = 0x0010,
            NoActivate = SWP_NOACTIVATE,
            SWP_SHOWWINDOW = 0x0040,
            ShowWindow = SWP_SHOWWINDOW,
            SWP_ASYNCWINDOWPOS = 0x4000,
            ASYNCWINDOWPOS = SWP_ASYNCWINDOWPOS,
            AsynchronousWindowPosition = SWP_ASYNCWINDOWPOS,
        }

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);

        [DllImport("user32.dll")]
        public static extern bool ShowWindowAsync(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetWindowPlacement(IntPtr hWnd, ref WINDOWPLACEMENT lpwndpl);

        /// <summary>The handle of the window that holds a WPF element; false when it has none yet.</summary>
        public static bool GetHwndFromUI(object ui, out IntPtr hWnd)
        {
            hWnd = IntPtr.Zero;
            // Order matters: a raw handle is used as is, then the HwndSource of a shown visual,
            // then the window that holds the object. Before a window's source exists its handle is
            // zero, so the method returns false.
            if (ui is IntPtr ptr)
                hWnd = ptr;
            else if (ui is Visual visual && PresentationSource.FromVisual(visual) is HwndSource source)
                hWnd = source.Handle;
            else if (ui is DependencyObject d && Window.GetWindow(d) is Window window)
                hWnd = new WindowInteropHelper(window).Handle;
            return hWnd != IntPtr.Zero;
        }

        /// <summary>Makes 'owner' (a Window, an element in a window, or a native handle) the owner of the window.</summary>
        public static void SetWindowOwner(this Window window, object owner, bool forceShowActivated = false)
        {
            if (window == null) return;
            switch (owner)
            {
                case null:
                    break;
                // A Window is also a DependencyObject, so this case must stay ahead of the next
                // one for the window itself to become the owner rather than the window that holds
                // it.
                case Window w:
                    window.Owner = w;
                    break;
                // An element not yet in a window matches no case and leaves the owner unchanged.
                case DependencyObject d when Window.GetWindow(d) != null:
                    window.Owner = Window.GetWindow(d);
                    break;
                case IntPtr p:
                    new WindowInteropHelper(window).Owner = p;
                    break;
                // Integer handles are widened to IntPtr and set through WindowInteropHelper, the
                // same way as a native owner window.
                case int i:
                    new WindowInteropHelper(window).Owner = new IntPtr(i);
                    break;
                case long l:
                    new WindowInteropHelper(window).Owner = new IntPtr(l);
                    break;
                case uint u:
                    new WindowInteropHelper(window).Owner = new IntPtr(u);
                    break;
            }
            // False leaves ShowActivated as it was rather than clearing it.
            if (forceShowActivated)
                window.ShowActivated = true;
        }

        public static WINDOWPLACEMENT GetPlacement(IntPtr hWnd)
        {
            var placement = new WINDOWPLACEMENT();
            // Win32 requires length to hold the struct size before GetWindowPlacement fills the
            // struct.
            placement.length = Marshal.SizeOf(placement);
            GetWindowPlacement(hWnd, ref placement);
            return placement;
        }

        /// <summary>The working area of the screen that shows the window.</summary>
        public static RECT WorkingAreaScreenOfHwnd(IntPtr hWnd)
        {
            // The Windows Forms Screen chosen for the handle supplies the working area, which is
            // the screen minus areas such as the taskbar.
            var area = System.Windows.Forms.Screen.FromHandle(hWnd).WorkingArea;
            return new RECT(area.Left, area.Top, area.Right, area.Bottom);
        }

        public static RECT PrimaryWorkingArea()
        {
            var area = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            return new RECT(area.Left, area.Top, area.Right, area.Bottom);
        }

        public static double GetDefaultLeftPosition(System.Windows.Forms.Screen screen, double width, PositionX position)
        {
            var area = screen.WorkingArea;
            switch (position)
            {
                case PositionX.Left: return area.Left;
                case PositionX.Right: return area.Right - width;
                // Any value other than Left and Right centres the window. Example: an area
                // starting at 0 with width 1920 and a window 800 wide gives 560 for Center and
                // 1120 for Right.
                default: return area.Left + (area.Width - width) / 2;
            }
        }

        public static double GetDefaultTopPosition(System.Windows.Forms.Screen screen, double height, PositionY position)
        {
            var area = screen.WorkingArea;
            switch (position)
            {
                case PositionY.Top: return area.Top;
                case PositionY.Bottom: return area.Bottom - height;
                // The same rule applies vertically: an area starting at 0 with height 1040 and a
                // window 600 high gives 220 for Center and 440 for Bottom.
                default: return area.Top + (area.Height - height) / 2;
            }
        }
    }
}
