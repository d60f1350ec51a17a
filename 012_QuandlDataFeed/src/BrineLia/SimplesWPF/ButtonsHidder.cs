/*
 * Strips the minimize and maximize buttons and the caption icon from a WPF window using Win32
 * calls. CreateHidder builds an instance that subscribes to the window's SourceInitialized event,
 * and all the work happens in that handler once the native handle exists. The handler clears style
 * bits, grays system-menu commands, switches to a modal-dialog frame, clears both icons and then
 * forces the frame to be redrawn. The instance must be created before the window's handle is
 * created, because SourceInitialized is raised only once.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// Hide buttons on top of wpf dialogs
    /// Usage: ButtonsHidder.CreateHidder(owner).Hide();
    /// Usage: ButtonsHidder.CreateHidder(owner, true, false).Hide();
    /// </summary>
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

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        private static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);


        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;

        private const int WS_MAXIMIZEBOX = 0x10000;
        private const int WS_MINIMIZEBOX = 0x20000;
        private const int WS_THICKFRAME = 0x40000; // sizing
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const int WS_CAPTION = 0x00C00000;	/* WS_BORDER | WS_DLGFRAME  */
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_SYSMENU = 0x00080000;
        private const int WS_OVERLAPPED = 0x00000000;

        private const int WM_SETICON = 0x80;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;

        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;

        // Constants for enabling/disabling
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        private const int SC_SIZE = 0xF000;
        private const uint MF_ENABLED = 0x00000000;
        private const uint MF_GRAYED = 0x00000001;


        private Window owner;
        private bool HideDialogIcon;
        private bool HideButtons;


        private ButtonsHidder()
        {
        }

        /// <summary>
        /// The event subscription holds the only reference to this instance, so the window's
        /// lifetime keeps it alive; nothing else calls the handler.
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
        /// The object initializer sets the flags after the constructor subscribes, which is fine
        /// because the event is raised only later.
        /// </summary>
        public static ButtonsHidder CreateHidder(Window owner, bool bHideDialogIcon, bool bHideButtons)
        {
            return new ButtonsHidder(owner)
            {
                HideDialogIcon = bHideDialogIcon,
                HideButtons = bHideButtons
            };
        }

        void Owner_SourceInitialized(object sender, EventArgs e)
        {
            // With both flags off the handler does nothing, not even the frame refresh.
            if (!HideButtons && !HideDialogIcon)
                return;

            IntPtr mainWindowPtr = new WindowInteropHelper(owner).Handle;
            if (mainWindowPtr == IntPtr.Zero)
                return;
            // Passing false returns the window's own copy of the system menu, so the items grayed
            // below affect only this window.
            IntPtr mainWindowMenu = GetSystemMenu(mainWindowPtr, false);

            if (HideButtons)
            {
                int currentStyle = GetWindowLong(mainWindowPtr, GWL_STYLE);
                // Only the two button bits are cleared and all other style bits are kept, e.g.
                // 0x16CF0000 & ~0x30000 gives 0x16CC0000.
                SetWindowLong(mainWindowPtr, GWL_STYLE, (currentStyle & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX));

                // Disable the minimize, maximize, and restore menu items
                EnableMenuItem(mainWindowMenu, SC_MAXIMIZE, MF_GRAYED);
                // Graying the system-menu commands also blocks minimize, maximize and restore
                // through the window menu, not only the caption buttons.
                EnableMenuItem(mainWindowMenu, SC_MINIMIZE, MF_GRAYED);
                EnableMenuItem(mainWindowMenu, SC_RESTORE, MF_GRAYED);

            }

            // This runs whatever the flags are, so a NoResize window also loses the Size command.
            if (owner.ResizeMode == ResizeMode.NoResize)
            {
                // disable sizing too for Windows with no ResizeMode
                EnableMenuItem(mainWindowMenu, SC_SIZE, MF_GRAYED);
            }

            int currentStyleEx = -1;
            if (HideDialogIcon)
            {
                // Remove the icon
                currentStyleEx = GetWindowLong(mainWindowPtr, GWL_EXSTYLE);
                // The dialog modal frame extended style draws a caption without an icon.
                SetWindowLong(mainWindowPtr, GWL_EXSTYLE, currentStyleEx | WS_EX_DLGMODALFRAME);

                // Wparam 0 is the small icon and 1 the big one; a zero icon handle clears each.
                SendMessage(mainWindowPtr, WM_SETICON, (IntPtr)0, IntPtr.Zero);
                SendMessage(mainWindowPtr, WM_SETICON, (IntPtr)1, IntPtr.Zero);
            }

            // Style changes made with SetWindowLong take effect only after SWP_FRAMECHANGED makes
            // Windows recompute the frame; the other flags keep position, size and z-order
            // unchanged.
            SetWindowPos(mainWindowPtr, IntPtr.Zero, 0, 0, 0, 0, SWP_NOMOVE | SWP_NOSIZE | SWP_NOZORDER | SWP_FRAMECHANGED);
        }
    }
}
