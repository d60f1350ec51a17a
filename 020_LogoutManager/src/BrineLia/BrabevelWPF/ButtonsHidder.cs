using System;
using System.Runtime.InteropServices;

using System.Windows.Interop;

namespace BrineLia.BrabevelWPF
{
    /// <summary>
    /// Strips the minimize and maximize buttons and the window icon from a WPF window by editing
    /// its Win32 styles once the native handle exists.
    /// </summary>
    public class ButtonsHidder
    {
        const int GWL_STYLE = -16;
        const int GWL_EXSTYLE = -20;

        /// <summary>
        /// Window style bits are combined with bitwise OR and removed with AND NOT, so each
        /// constant must be a single distinct bit.
        /// </summary>
        const int WS_MAXIMIZEBOX = 0x10000;  // The window has a maximize button. Cannot be combined with the WS_EX_CONTEXTHELP style. The WS_SYSMENU style must also be specified.
        const int WS_MINIMIZEBOX = 0x20000;   // The window has a minimize button. Cannot be combined with the WS_EX_CONTEXTHELP style. The WS_SYSMENU style must also be specified.
        const int WS_THICKFRAME = 0x40000;   // The window has a sizing border. Same as the WS_SIZEBOX style.
        const int WS_EX_DLGMODALFRAME = 1;         // The window has a double border; the window can, optionally, be created with a title bar by specifying the WS_CAPTION style in the dwStyle parameter.

        const int SWP_NOSIZE = 0x1;
        const int SWP_NOMOVE = 0x2;
        const int SWP_NOZORDER = 0x4;
        const int SWP_FRAMECHANGED = 0x20;

        const int WS_CAPTION = 0xC00000;     // The window has a title bar (includes the WS_BORDER style).
        const int WS_VISIBLE = 0x10000000;   // The window is initially visible.
        const int WS_CLIPSIBLINGS = 0x4000000;   // Clips child windows relative to each other; that is, when a particular child window receives a WM_PAINT message, the WS_CLIPSIBLINGS style clips all other overlapping child windows out of the region of the child window to be updated. If WS_CLIPSIBLINGS is not specified and child windows overlap, it is possible, when drawing within the client area of a child window, to draw within the client area of a neighboring child window.
        const int WS_CLIPCHILDREN = 0x2000000;   // Excludes the area occupied by child windows when drawing occurs within the parent window. This style is used when creating the parent window.
        const int WS_SYSMENU = 0x80000;      // The window has a window menu on its title bar. The WS_CAPTION style must also be specified.
        const int WS_OVERLAPPED = 0;         // The window is an overlapped window.	

        private const int WM_SETICON = 0x0080;  //Sets the icon for the window.
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;
        
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        private const int SC_SIZE = 0xF000;

        private const UInt32 MF_ENABLED = 0x00000000;
        private const UInt32 MF_GRAYED = 0x00000001;

        private System.Windows.Window owner;
        private bool HideDialogIcon;
        private bool HideButtons;
        
        #region  DLL Import

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        extern static Int32 GetWindowLong(IntPtr hWnd, Int32 nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong")]
        extern static Int32 SetWindowLong(IntPtr hWnd, Int32 nIndex, Int32 dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        private static extern Int32 SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", EntryPoint = "SetWindowPos")]
        static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, Int32 x, Int32 y, Int32 width, Int32 height, UInt32 flags);

        [DllImport("user32.dll", EntryPoint = "GetSystemMenu", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll", EntryPoint = "EnableMenuItem")]
        private static extern bool EnableMenuItem(IntPtr hMenu, UInt32 uIDEnableItem, UInt32 uEnable);

        #endregion

        /// <summary>
        /// Construction goes through CreateHidder so that the SourceInitialized handler is always
        /// attached.
        /// </summary>
        private ButtonsHidder()
        {
        }

        private ButtonsHidder(System.Windows.Window _owner)
        {
            owner = _owner;
            // The Win32 handle does not exist until SourceInitialized fires, so all style changes
            // wait for that event.
            owner.SourceInitialized += Owner_SourceInitialized;
        }

        public static ButtonsHidder CreateHidder(System.Windows.Window owner)
        {
            // Hides both the buttons and the icon by default.
            return CreateHidder(owner, true, true);
        }

        public static ButtonsHidder CreateHidder(System.Windows.Window owner, bool bHideDialogIcon, bool bHideButtons)
        {
            // The flags are set after the constructor runs, but before SourceInitialized can fire,
            // so the handler sees the final values.
            return new ButtonsHidder(owner) { HideDialogIcon = bHideDialogIcon, HideButtons = bHideButtons };
        }

        void Owner_SourceInitialized(object sender, EventArgs e)
        {
            // With both options off there is nothing to change, so the handle is never touched.
            if (!HideButtons && !HideDialogIcon)
                return;
            
            IntPtr hWnd = new WindowInteropHelper(owner).Handle;
            // A zero handle means there is no native window yet, and every call below would act on
            // nothing.
            if (hWnd == IntPtr.Zero)
                return;

            IntPtr hWndSysMenu = GetSystemMenu(hWnd, false);
            System.Int32 style;
            if (HideButtons)
            {
                style = GetWindowLong(hWnd, GWL_STYLE);
                // Removing the style bits hides the buttons, but the system menu entries stay
                // active, so they are grayed out below as well.
                SetWindowLong(hWnd, GWL_STYLE, style & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
                EnableMenuItem(hWndSysMenu, SC_MAXIMIZE, MF_GRAYED);
                EnableMenuItem(hWndSysMenu, SC_MINIMIZE, MF_GRAYED);
                EnableMenuItem(hWndSysMenu, SC_RESTORE, MF_GRAYED);
            }
            
            // This runs even when HideButtons is false, so a NoResize window always loses the Size
            // entry in its system menu.
            if (owner.ResizeMode == System.Windows.ResizeMode.NoResize)
                EnableMenuItem(hWndSysMenu, SC_SIZE, MF_GRAYED);

            System.Int32 styleEx = -1;
            if (HideDialogIcon)
            {
                styleEx = GetWindowLong(hWnd, GWL_EXSTYLE);
                // The dialog modal frame together with null icons from WM_SETICON leaves the title
                // bar with no icon.
                SetWindowLong(hWnd, GWL_EXSTYLE, styleEx | WS_EX_DLGMODALFRAME);
                SendMessage(hWnd, WM_SETICON, new IntPtr(ICON_SMALL), IntPtr.Zero);
                SendMessage(hWnd, WM_SETICON, new IntPtr(ICON_BIG), IntPtr.Zero);
            }

            // Style changes are cached by Windows until SWP_FRAMECHANGED forces the frame to be
            // redrawn. The other flags keep the position, size and z-order unchanged.
            SetWindowPos(hWnd, IntPtr.Zero, 0,0,0,0, SWP_FRAMECHANGED | SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER);
        }
    }
}
