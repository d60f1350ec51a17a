/*
 * Keeps a set of window handles in the topmost band: a timer calls SetWindowPos with HWND_TOPMOST
 * on each monitored handle once a second. StopMonitoring moves a handle back to the non-topmost
 * band. The set is shared with the timer's thread-pool callback, so every access locks on it. The
 * first StartMonitoring creates the timer, and StopMonitoring disposes it when the set becomes
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace BrineLia.SimplesWPF
{
    /// <summary>Keeps windows that have no owner above the others while they are monitored.</summary>
    public static class WindowTopmostProcess
    {
        private static readonly IntPtr HWND_TOPMOST = new IntPtr(-1);
        private static readonly IntPtr HWND_NOTOPMOST = new IntPtr(-2);
        private const UIHelper.SetWindowPosFlags Flags =
            UIHelper.SetWindowPosFlags.SWP_NOMOVE | UIHelper.SetWindowPosFlags.SWP_NOSIZE | UIHelper.SetWindowPosFlags.SWP_NOACTIVATE;

        private static readonly HashSet<IntPtr> Windows = new HashSet<IntPtr>();
        private static Timer _timer;

        [DllImport("user32.dll")]
        private static extern bool IsWindow(IntPtr hWnd);

        public static void StartMonitoring(IntPtr hWnd)
        {
            lock (Windows)
            {
                Windows.Add(hWnd);
                // A due time of 0 runs the first pass at once, and the period repeats it every
                // 1000 ms; adding a handle twice has no effect.
                if (_timer == null)
                    _timer = new Timer(_ => Raise(), null, 0, 1000);
            }
        }

        public static void StopMonitoring(IntPtr hWnd)
        {
            lock (Windows)
            {
                // Only a handle that was monitored is moved out of the topmost band.
                if (Windows.Remove(hWnd))
                    UIHelper.SetWindowPos(hWnd, HWND_NOTOPMOST, 0, 0, 0, 0, Flags);
                if (Windows.Count == 0 && _timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        private static void Raise()
        {
            lock (Windows)
            {
                // Handles whose windows no longer exist are dropped before SetWindowPos is called.
                Windows.RemoveWhere(h => !IsWindow(h));
                foreach (var hWnd in Windows)
                    UIHelper.SetWindowPos(hWnd, HWND_TOPMOST, 0, 0, 0, 0, Flags);
            }
        }
    }
}
