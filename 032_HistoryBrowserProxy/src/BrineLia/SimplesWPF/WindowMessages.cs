/*
 * Runs a Win32 message pump on the calling thread until the given window starts closing, has
 * closed, or a WM_QUIT message arrives, so the caller blocks while the window keeps handling
 * input. Each message is pulled, translated and dispatched through the user32 imports. A null
 * window returns at once.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace BrineLia.SimplesWPF
{
  public static class WindowMessages
  {
    private const int WM_QUIT = 18;
    [DllImport("user32.dll", SetLastError = true)]
    private static extern sbyte GetMessage(out MSG lpMsg, IntPtr hwnd, uint wMsgFilterMin, uint wMsgFilterMax);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern bool TranslateMessage(ref MSG lpMsg);

    [DllImport("user32.dll", SetLastError = true)]
    private static extern int DispatchMessage(ref MSG lpMsg);

    public static void DoWhileExit(Window window)
    {
      if (window != null)
      {
        bool isJob = true;
        window.Closing += (e, a) => 
        {
          Trace.TraceInformation("Window closing");
          isJob = false;
        };
        window.Closed += (e, a) => 
        {
          Trace.TraceInformation("Window closed");
          isJob = false;
        };

        MSG msg;
        Trace.TraceInformation("Start Translate Message");
        // GetMessage returns 0 for WM_QUIT and -1 on error, so only an error ends this condition;
        // the WM_QUIT check and the flags set by the window events stop the loop instead. The
        // message that caused the stop is still dispatched before the break.
        while (GetMessage(out msg, IntPtr.Zero, 0, 0) != -1)
        {
          if (msg.message == WM_QUIT)
          {
            isJob = false;
          }
          TranslateMessage(ref msg);
          DispatchMessage(ref msg);
          if (!isJob)
          {
            break;
          }
        }
        Trace.TraceInformation("Exit Translate Message");
      }
    }
  }
}
