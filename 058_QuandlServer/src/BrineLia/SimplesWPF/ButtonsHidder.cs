/*
 * Hides a WPF window's minimize and maximize buttons and its caption icon by changing its native
 * window styles through user32. CreateHidder subscribes to the window's SourceInitialized event,
 * the point where the native handle first exists, and the handler applies the chosen changes. The
 * window's event keeps a reference to the handler delegate, and that delegate holds the instance,
 * so callers need not keep the returned object.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace BrineLia.SimplesWPF
{
    public class ButtonsHidder
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll")]
        private static extern bool SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int width, int height, uint flags);

        const int GWL_STYLE = -16;
        const int GWL_EXSTYLE = -20;

        const int WS_MAXIMIZEBOX = 0x10000; //maximize button
        const int WS_MINIMIZEBOX = 0x20000; //minimize button
        const int WS_THICKFRAME = 0x40000; //sizable window
        const int WS_EX_DLGMODALFRAME = 0x0001;

        const int SWP_NOSIZE = 0x0001;
        const int SWP_NOMOVE = 0x0002;
        const int SWP_NOZORDER = 0x0004;
        const int SWP_FRAMECHANGED = 0x0020;

        const int WS_CAPTION = 0x00C00000; //title bar
        const int WS_VISIBLE = 0x10000000;
        const int WS_CLIPSIBLINGS = 0x04000000;
        const int WS_CLIPCHILDREN = 0x02000000;
        const int WS_SYSMENU = 0x00080000;
        const int WS_OVERLAPPED = 0x00000000;

        const int WM_SETICON = 0x0080;
        const int ICON_SMALL = 0;
        const int ICON_BIG = 1;

        const int SC_MAXIMIZE = 0xF030; //maximize button
        const int SC_MINIMIZE = 0xF020; //minimize button
        const int SC_RESTORE = 0xF120;  //restore
        const int SC_SIZE = 0xF000;  //size

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);
        const uint MF_ENABLED = 0x00000000;
        const uint MF_GRAYED = 0x00000001;

        private ButtonsHidder() { }

        private ButtonsHidder(Window _owner)
        {
            this.owner = _owner;
            this.owner.SourceInitialized += owner_SourceInitialized;
        }

        /// <summary>
        /// This overload hides both the icon and the buttons.
        /// </summary>
        public static ButtonsHidder CreateHidder(Window owner)
        {
            return CreateHidder(owner, true, true);
        }

        public static ButtonsHidder CreateHidder(Window owner, bool bHideDialogIcon, bool bHideButtons)
        {
            return new ButtonsHidder(owner)
            {
                HideDialogIcon = bHideDialogIcon,
                HideButtons = bHideButtons
            };
        }

        private Window owner;
        private Boolean HideDialogIcon;
        private Boolean HideButtons;
        /// <summary>
        /// Returns early when nothing is to be hidden or the handle is still zero. Clearing the two
        /// box bits removes the buttons, and the matching system menu commands are grayed so they
        /// can't be reached from the title bar menu. The Size command is also grayed for NoResize
        /// windows whenever the handler gets past its early return.
        /// </summary>
        void owner_SourceInitialized(Object sender, EventArgs e)
        {
            if (!this.HideButtons && !this.HideDialogIcon) return;

            IntPtr handle = (new WindowInteropHelper(owner)).Handle;
            if (handle == IntPtr.Zero) return;

            IntPtr hMenu = GetSystemMenu(handle, false);

            if (this.HideButtons)
            {
                int OldStyle = GetWindowLong(handle, GWL_STYLE);
                SetWindowLong(handle, GWL_STYLE, OldStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);

                EnableMenuItem(hMenu, SC_MAXIMIZE, MF_GRAYED);
                EnableMenuItem(hMenu, SC_MINIMIZE, MF_GRAYED);
                EnableMenuItem(hMenu, SC_RESTORE, MF_GRAYED);
            }

            if (this.owner.ResizeMode == ResizeMode.NoResize)
                EnableMenuItem(hMenu, SC_SIZE, MF_GRAYED);

            int OldExStyle = -1;
            // The icon is removed in two steps: the dialog-modal-frame extended style is added,
            // then both the small and the big icon are set to a zero handle.
            if (this.HideDialogIcon)
            {
                OldExStyle = GetWindowLong(handle, GWL_EXSTYLE);
                SetWindowLong(handle, GWL_EXSTYLE, OldExStyle | WS_EX_DLGMODALFRAME);

                SendMessage(handle, WM_SETICON, (IntPtr)ICON_SMALL, IntPtr.Zero);
                SendMessage(handle, WM_SETICON, (IntPtr)ICON_BIG, IntPtr.Zero);
            }

            // Styles changed with SetWindowLong show only after the frame is recalculated. This
            // call asks for that recalculation without moving, resizing or changing the z-order.
            SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE |
                                                          SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
