/*
 * Runs Windows Forms clipboard calls on an STA thread. The caller's thread is used when it already
 * is STA; otherwise the call blocks on a new STA thread until it ends. Every call catches its
 * exceptions and returns a fallback value instead.
 */
using System;
using System.Threading;

namespace BrineLia
{
    /// <summary>Clipboard text, on an STA thread whatever thread calls.</summary>
    public static class ClipboardUtils
    {
        private static T OnSta<T>(Func<T> func)
        {
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                return func();
            T result = default(T);
            // The lambda writes the captured result, and it is read only after Join, so the value
            // is complete before it is returned.
            var thread = new Thread(() => result = func());
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            return result;
        }

        public static bool SetTextToClipboard(string text)
        {
            return OnSta(() =>
            {
                try
                {
                    // Clipboard.SetText rejects null or empty text, so such text is stored as a
                    // single space.
                    System.Windows.Forms.Clipboard.SetText(string.IsNullOrEmpty(text) ? " " : text);
                    return true;
                }
                catch (Exception)
                {
                    // Any clipboard failure is reported as false, never thrown.
                    return false;
                }
            });
        }

        public static string GetText()
        {
            return OnSta(() =>
            {
                try
                {
                    return System.Windows.Forms.Clipboard.GetText();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            });
        }

        public static bool ContainsText()
        {
            return OnSta(() =>
            {
                try
                {
                    return System.Windows.Forms.Clipboard.ContainsText();
                }
                catch (Exception)
                {
                    return false;
                }
            });
        }
    }
}
