using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// A window that follows the DPI of the monitor it is on: it tells when the DPI changes and keeps its
    /// bounds in screen pixels (WindowPosLegacy).
    /// </summary>
    public class PerMonitorDPIWindow : Window
    {
        private const int WM_MOVE = 0x0003;
        private const int WM_SIZE = 0x0005;
        private const int WM_DPICHANGED = 0x02E0;

        [Flags]
        public enum SetWindowPosFlags : uint
        {
            SWP_NOSIZE = 0x0001,
            SWP_NOMOVE = 0x0002,
            SWP_NOZORDER = 0x0004,
            SWP_NOACTIVATE = 0x0010,
            SWP_ASYNCWINDOWPOS = 0x4000,
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct NativeRect
        {
            public int Left, Top, Right, Bottom;
        }

        [DllImport("user32.dll", SetLastError = true)]
        protected static extern bool SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, SetWindowPosFlags uFlags);

        [DllImport("user32.dll")]
        private static extern bool GetWindowRect(IntPtr hWnd, out NativeRect rect);

        /// <summary>Raised when the monitor's DPI under the window changes.</summary>
        public event EventHandler DPIChanged;

        /// <summary>Raised when the window's bounds in screen pixels change.</summary>
        public event EventHandler SizeChangedLegacy;

        /// <summary>The window's bounds in screen pixels.</summary>
        public System.Drawing.Rectangle WindowPosLegacy { get; private set; }

        /// <summary>DPI / 96 of the monitor the window is on (1.25 at 120 DPI).</summary>
        public double ScaleFactorBy96DPI { get; private set; } = 1.0;

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            var source = (HwndSource)PresentationSource.FromVisual(this);
            if (source?.CompositionTarget != null)
                ScaleFactorBy96DPI = source.CompositionTarget.TransformToDevice.M11;
            source?.AddHook(WndProc);
            UpdateWindowPos();
        }

        private void UpdateWindowPos()
        {
            var hwnd = new WindowInteropHelper(this).Handle;
            if (hwnd != IntPtr.Zero && GetWindowRect(hwnd, out var r))
                WindowPosLegacy = new System.Drawing.Rectangle(r.Left, r.Top, r.Right - r.Left, r.Bottom - r.Top);
        }

        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case WM_DPICHANGED:
                    // The low word of wParam is the new horizontal DPI.
                    ScaleFactorBy96DPI = (wParam.ToInt64() & 0xFFFF) / 96.0;
                    DPIChanged?.Invoke(this, EventArgs.Empty);
                    break;
                case WM_MOVE:
                case WM_SIZE:
                    UpdateWindowPos();
                    SizeChangedLegacy?.Invoke(this, EventArgs.Empty);
                    break;
            }
            return IntPtr.Zero;
        }
    }
}
