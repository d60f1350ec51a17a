/*
 * Strips the minimize and maximize buttons and the title-bar icon from a WPF window through Win32
 * calls once its native handle exists. CreateHidder subscribes to the window's SourceInitialized
 * event, so it must be called before the window is shown; the flags set by the object initializer
 * are read later, when the event fires. The handler edits the window style and extended style and
 * greys the matching system-menu entries. It finally calls SetWindowPos with SWP_FRAMECHANGED so
 * the frame is redrawn with the new styles.
 */
using System;
using System.Windows;
using System.Runtime.InteropServices;
using System.Windows.Interop;

namespace BrineLia.SyraRia
{
    /// <summary>
    ///  вспомогательный класс для скрытия кнопок
    /// </summary>
    public class ButtonsHidder
    {
        private const int GWL_STYLE = -16;
        private const int GWL_EXSTYLE = -20;
        private const int WS_MAXIMIZEBOX = 0x10000; // окно имеет элемент максимизации
        private const int WS_MINIMIZEBOX = 0x20000;  // окно имеет элемент минимизации
        private const int WS_THICKFRAME = 0x40000;
        private const int WS_EX_DLGMODALFRAME = 0x0001;
        private const int SWP_NOSIZE = 0x0001;
        private const int SWP_NOMOVE = 0x0002;
        private const int SWP_NOZORDER = 0x0004;
        private const int SWP_FRAMECHANGED = 0x0020;
        private const int WS_CAPTION = 0xC00000; /* WS_BORDER | WS_DLGFRAME  */
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CLIPSIBLINGS = 0x04000000;
        private const int WS_CLIPCHILDREN = 0x02000000;
        private const int WS_SYSMENU = 0x00080000;
        private const int WS_OVERLAPPED = 0x00000000;
        private const int WM_SETICON = 0x0080;
        private const int ICON_SMALL = 0;
        private const int ICON_BIG = 1;
        private const int SC_MAXIMIZE = 0xF030;
        private const int SC_MINIMIZE = 0xF020;
        private const int SC_RESTORE = 0xF120;
        private const int SC_SIZE = 0xF000;
        private const uint MF_ENABLED = 0;
        private const uint MF_GRAYED = 1;

        /// <summary>
        /// GetWindowLong and SetWindowLong read and write 32-bit style values, used here for
        /// GWL_STYLE and GWL_EXSTYLE.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd,
                                                int nIndex);
        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd,
                                                int nIndex,
                                                int dwNewLong);
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd,
                                              uint Msg,
                                              IntPtr wParam,
                                              IntPtr lParam);
        [DllImport("user32.dll")]
        static extern bool SetWindowPos(
        IntPtr hwnd,
        IntPtr hwndInsertAfter,
        int x,
        int y,
        int width,
        int height,
        uint flags);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        [DllImport("user32.dll")]
        static extern bool EnableMenuItem(IntPtr hMenu, uint uIDEnableItem, uint uEnable);

        private Window owner;
        private bool HideDialogIcon;
        private bool HideButtons;

        private ButtonsHidder() { }

        private ButtonsHidder(Window _owner)
        {
            owner = _owner;
            owner.SourceInitialized +=new EventHandler(Owner_SourceInitialized);
        }
        public static ButtonsHidder CreateHidder(Window owner)
        {
            // Hides both the buttons and the icon.
            return CreateHidder(owner, true, true);
        }
        public static ButtonsHidder CreateHidder(Window owner,bool bHideDialogIcon,bool bHideButtons)
        {
            return new ButtonsHidder(owner) { HideDialogIcon = bHideDialogIcon, HideButtons = bHideButtons };
        }



        void Owner_SourceInitialized(object sender, EventArgs e)
        {
            // With both flags off nothing is changed, not even the Size menu entry greyed below
            // for NoResize windows.
            if (HideButtons==false && HideDialogIcon == false) return;

            IntPtr handle = new System.Windows.Interop.WindowInteropHelper(owner).Handle;
            // A zero handle means no native window, so no Win32 call is made.
            if (handle == IntPtr.Zero) return;

            IntPtr hMenu = GetSystemMenu(handle, false);
            int style;
            if (HideButtons)
            {
                // Minimieren- und Maximieren-Buttons ausblenden

                style = GetWindowLong(handle, GWL_STYLE);
                // Clearing bits keeps every other style bit: a style with both 0x10000 and 0x20000
                // set loses exactly those two.
                SetWindowLong(handle, GWL_STYLE, style & ~WS_MAXIMIZEBOX & ~WS_MINIMIZEBOX);
                // The system menu would otherwise still offer these commands, so they are greyed
                // as well.
                EnableMenuItem(hMenu, SC_MAXIMIZE, MF_GRAYED);
                EnableMenuItem(hMenu, SC_MINIMIZE, MF_GRAYED);
                EnableMenuItem(hMenu, SC_RESTORE, MF_GRAYED);
            }

            // Independent of HideButtons: a NoResize window also gets its Size command greyed.
            if (owner.ResizeMode == ResizeMode.NoResize)
            {
                EnableMenuItem(hMenu, SC_SIZE, MF_GRAYED); // Deaktiviert den Größe-ändern-Punkt
            }
            int styleEx = -1;
            if (HideDialogIcon)
            {
                // Icon aus der Titelzeile entfernen
                styleEx = GetWindowLong(handle, GWL_EXSTYLE);
                // Setting WS_EX_DLGMODALFRAME and then clearing the small and big icons with null
                // WM_SETICON messages removes the icon from the title bar.
                SetWindowLong(handle, GWL_EXSTYLE, styleEx | WS_EX_DLGMODALFRAME);
                SendMessage(handle, WM_SETICON, (IntPtr)ICON_SMALL, IntPtr.Zero);
                SendMessage(handle, WM_SETICON, (IntPtr)ICON_BIG, IntPtr.Zero);
            }


            // NOSIZE, NOMOVE and NOZORDER make this call only recompute the frame, leaving size,
            // position and Z-order as they are.
            SetWindowPos(handle, IntPtr.Zero, 0, 0, 0, 0,
                SWP_NOSIZE |
                SWP_NOMOVE |
                SWP_NOZORDER |
                SWP_FRAMECHANGED);
        }
    }
}
