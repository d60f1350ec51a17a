using System;
using System.Windows;
using System.Windows.Interop;
using System.Runtime.InteropServices;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// Helper for hiding button or dialog icon on window
    /// </summary>
    public class ButtonsHidder
    {
        // win api const
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int WS_MAXIMIZEBOX = 0x10000; // Winuser.h
        private const int WS_MINIMIZEBOX = 0x20000; // Winuser.h
        private const int WS_THICKFRAME = 0x00040000; // Winuser.h
        private const int WS_EX_DLGMODALFRAME = 0x1;
        private const int SWP_NOSIZE = 0x1;
        private const int SWP_NOMOVE = 0x2;
        private const int SWP_NOZORDER = 0x4;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const int WS_CAPTION = 0x00C00000; // Winuser.h
        private const int WS_VISIBLE = 0x10000000; // Winuser.h
        private const int WS_CLIPSIBLINGS = 67108864; // Winuser.h
        private const int WS_CLIPCHILDREN = 33554432; // Winuser.h
        private const int WS_SYSMENU = 0x00080000; // Winuser.h
        private const int WS_OVERLAPPED = 0x00000000; // Winuser.h
        private const int WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;

        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        private const int SC_SIZE = 0xF000;
        private const uint MF_ENABLED = 0x00000000;
        private const uint MF_GRAYED = 0x00000001;

        /// <summary>
        /// Owner windows for hide icon/buttons
        /// </summary>
        private Window owner;

        private bool HideDialogIcon;
        private bool HideButtons;


        #region Win API
        [DllImport("user32.dll")]
        static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.Dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        #endregion Win API


        private ButtonsHidder()
        {
        }
        /// <summary>
        /// Private so instances come only from CreateHidder; the style changes are deferred to
        /// SourceInitialized because before that the window has no Win32 handle to modify.
        /// </summary>
        private ButtonsHidder(Window _owner)
        {
            owner = _owner;
            owner.SourceInitialized += Owner_SourceInitialized;
        }

        public static ButtonsHidder CreateHidder(Window owner)
        {
            return CreateHidder(owner, true, true);
        }

        /// <summary>
        /// The instance stays reachable through the owner's SourceInitialized subscription, so
        /// callers need not keep the returned object; it must be created before the window is shown
        /// or the event has already fired.
        /// </summary>
        public static ButtonsHidder CreateHidder(Window owner, bool bHideDialogIcon, bool bHideButtons)
        {
            ButtonsHidder buttonsHidder = new ButtonsHidder(owner);
            buttonsHidder.HideDialogIcon = bHideDialogIcon;
            buttonsHidder.HideButtons = bHideButtons;
            return buttonsHidder;
        }

        void Owner_SourceInitialized(object sender, EventArgs e)
        {
            // Nothing to change when both options are off, so the handle and system menu are never
            // touched.
            if (!HideButtons && !HideDialogIcon)
                return;

            // Get this window's handle
            IntPtr hwnd = new WindowInteropHelper(owner).Handle;

            if (hwnd == IntPtr.Zero)
                return;

            // Fetched once and shared by the button and resize blocks; only the resize block
            // checks it for zero before use.
            IntPtr hMenu = GetSystemMenu(hwnd, false);

            // Clearing the style bits only removes the caption buttons; the matching system menu
            // entries are greyed too, so the same commands cannot be reached from the menu.
            if (HideButtons)
            {
                // get current window state
                int OldState = GetWindowLong(hwnd, GWL_STYLE);

                // Sets a new window style without maximize and minimize buttons.
                SetWindowLong(hwnd, GWL_STYLE, OldState & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);

                // http://stackoverflow.com/questions/1125453/c-sharp-disable-the-maximize-and-restore-window-buttons
                EnableMenuItem(hMenu, SC_MAXIMIZE, MF_GRAYED);
                EnableMenuItem(hMenu, SC_MINIMIZE, MF_GRAYED);
                EnableMenuItem(hMenu, SC_RESTORE, MF_GRAYED);
            }
            // Applies whatever the hide flags are, so a NoResize window never offers Size in its
            // system menu.
            if (owner.ResizeMode == ResizeMode.NoResize)
            {
                if (hMenu != IntPtr.Zero)
                    EnableMenuItem(hMenu, SC_SIZE, MF_GRAYED);
            }

            int OldStateEx = -1;
            if (HideDialogIcon)
            {
                // get current window state
                OldStateEx = GetWindowLong(hwnd, GWL_EXSTYLE);
            }

            // Setting WS_EX_DLGMODALFRAME and clearing both small and big icons with WM_SETICON
            // together drop the icon from the caption; one alone may leave an icon visible.
            if (HideDialogIcon)
            {
                // Sets a new extended window style set
                SetWindowLong(hwnd, GWL_EXSTYLE, OldStateEx | WS_EX_DLGMODALFRAME);

                SendMessage(hwnd, WM_SETICON, (IntPtr)ICON_SMALL, IntPtr.Zero);
                SendMessage(hwnd, WM_SETICON, (IntPtr)ICON_BIG, IntPtr.Zero);
            }

            // Style changes made with SetWindowLong are not drawn until the frame is recalculated;
            // SWP_FRAMECHANGED forces that while the other flags keep size, position and z-order.
            SetWindowPos(hwnd, IntPtr.Zero, 0, 0, 0, 0, SWP_NOSIZE | SWP_NOMOVE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
