/*
 * Shows a history view through HBClient on the caller's behalf and wraps the caller's callback in
 * HBSafeCallBack. For the Dialog view type, Show runs its own Win32 message loop on the calling
 * thread and does not return until the callback reports a close or WM_QUIT arrives. Dispose
 * releases the wrapped callback.
 */
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model_COM;
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace HistoryBrowserProxy
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("df0da175-4d1c-4444-873f-c06d57c51e3f")]
    public class CHistoryBrowserProxy : IHistoryBrowserProxy
    {
        private const int WM_QUIT = 0x0012;

        [DllImport("User32.dll", SetLastError = true)]
        static extern SByte GetMessage(
         [Out] out System.Windows.Interop.MSG lpMsg, IntPtr hwnd,
         UInt32 wMsgFilterMin, UInt32 wMsgFilterMax);

        [DllImport("User32.dll", SetLastError = true)]
        static extern bool TranslateMessage([In] ref System.Windows.Interop.MSG lpMsg);

        [DllImport("User32.dll", SetLastError = true)]
        static extern int DispatchMessage([In] ref System.Windows.Interop.MSG lpMsg);

        private HBSafeCallBack _safeCallBack { get; set; }

        public void Show(ShowParameters parameters, IHBCallBack callBack)
        {
            _safeCallBack = new HBSafeCallBack(ref callBack);

            using (HBClient hbClient = new HBClient())
            {
                bool isJob = true;
                // Registered before hbClient.Show, so a close reported during or right after it
                // is still seen.
                _safeCallBack.OnClosed += (handle) =>
                {
                    isJob = false;
                };

                // For view types other than Dialog, Show returns right after this call and
                // hbClient is disposed when the using block ends.
                hbClient.Show(parameters, _safeCallBack, true, true);

                if (parameters.ViewType == TypeView.Dialog)
                {
                    System.Windows.Interop.MSG msg;

                    // GetMessage returns -1 on error and 0 for WM_QUIT. The loop stops only on -1,
                    // so WM_QUIT is caught by the message check inside the loop instead.
                    while (isJob && GetMessage(out msg, IntPtr.Zero, 0, 0) != -1)
                    {
                        if (msg.message == WM_QUIT) { isJob = false; };
                        TranslateMessage(ref msg);
                        DispatchMessage(ref msg);
                        // DispatchMessage can raise OnClosed, so isJob is checked again here to
                        // leave without waiting for another message.
                        if (!isJob) break;
                    }

                    Trace.TraceInformation("Exit Translate Message");
                }
            }
        }

        public void Dispose()
        {
            if (_safeCallBack != null)
            {
                _safeCallBack.Dispose();
                _safeCallBack = null;
            }
        }
    }
}
