/*
 * Finds another running instance of this executable and brings its main window forward;
 * GetMineProcess's result can be passed straight to ActivateProcess, which accepts null.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;

namespace BrineLia
{
    public static class HelperProcess
    {
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>Another running copy of this program (same executable), or null.</summary>
        public static Process GetMineProcess()
        {
            var current = Process.GetCurrentProcess();
            // Matching is by process name only, and the current process is left out by its Id.
            return Process.GetProcessesByName(current.ProcessName)
                .FirstOrDefault(p => p.Id != current.Id);
        }

        /// <summary>Brings the process's main window to the front.</summary>
        public static bool ActivateProcess(Process process)
        {
            if (process == null) return false;
            var hWnd = process.MainWindowHandle;
            // A process that has no main window handle gives false.
            if (hWnd == IntPtr.Zero) return false;
            // The window is restored first, so a minimized window is shown before it is brought to
            // the front.
            UIHelper.ShowWindowAsync(hWnd, (int)ShowWindowState.Restore);
            return SetForegroundWindow(hWnd);
        }
    }
}
