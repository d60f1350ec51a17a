/*
 * Intercepts keyboard messages in the application's message loop and offers each one to the
 * top-level window above the target control, using a window message registered by name. The
 * message is sent twice: first with the key message number in lParam, then with the original
 * wParam and lParam. The key message is consumed only when both sends return non-zero; otherwise
 * normal dispatch goes on.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace DormeMex
{
    internal class AppMessageFilter : IMessageFilter
    {
        private const int WS_CHILD = 0x40000000;
        private const int GWL_STYLE = -16;
        private const int WM_KEYFIRST = 0x0100;
        private const int WM_KEYLAST = 0x0109;

        /// <summary>
        /// RegisterWindowMessage returns the same number to every caller in the session that
        /// registers this string, so the receiving window can match it without a shared constant.
        /// </summary>
        private uint WM__PF_PRETRANSLATE = RegisterWindowMessage("WM__PORTFOLIO_PRETRANSLATE_REG");

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern IntPtr GetWindowLongPtr32(IntPtr hWnd, int nIndex);
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtr")]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, Int32 Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint RegisterWindowMessage(string lpString);

        public static IntPtr GetWindowLongPtr(IntPtr hWnd, int nIndex)
        {
            // In a 64-bit process IntPtr.Size is 8 and GetWindowLongPtr is used; a 32-bit user32
            // exports only GetWindowLong, so that entry point is bound instead.
            if (IntPtr.Size == 8)
                return GetWindowLongPtr64(hWnd, nIndex);
            else
                return GetWindowLongPtr32(hWnd, nIndex);
        }

        /// <summary>
        /// Example: a key press in a text box inside a panel inside a form climbs past the text box
        /// and the panel, which both have WS_CHILD, and stops at the form; if GetParent yields
        /// zero, zero is returned and the message is not filtered.
        /// </summary>
        private IntPtr AppGetTopParent(IntPtr hwnd)
        {
            IntPtr pop = hwnd;

            long result = GetWindowLongPtr(pop, GWL_STYLE).ToInt64();
            while (pop != IntPtr.Zero && (result & WS_CHILD) == WS_CHILD)
            {
                pop = GetParent(pop);
                result = GetWindowLongPtr(pop, GWL_STYLE).ToInt64();
            }

            return pop;
        }
        
        public bool PreFilterMessage(ref Message msg)
        {
            if (msg.Msg >= WM_KEYFIRST && msg.Msg <= WM_KEYLAST)
            {
                IntPtr pop = AppGetTopParent(msg.HWnd);
                if (pop != IntPtr.Zero)
                {
                    // The && skips the second send whenever the first returns zero.
                    if ((IntPtr.Zero != SendMessage(pop, (int)WM__PF_PRETRANSLATE, IntPtr.Zero, (IntPtr)msg.Msg)) &&
                        ((IntPtr.Zero != SendMessage(pop, (int)WM__PF_PRETRANSLATE, msg.WParam, msg.LParam)))
                        )
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
