/*
 * Shows error and other dialogs with Windows Forms message boxes; the three static methods share
 * no state.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SampleWebApp
{
    sealed class ErrorHandler
    {
        public static void HandleError(string modName, string funcName, Exception ex)
        {
            // Builds a four-line report from module, function, exception source and message; a
            // null ex throws here when Source is read.
            string finalMessage = "Module : " + modName + Environment.NewLine;
            finalMessage += "Function : " + funcName + Environment.NewLine;
            finalMessage += "Error Source : " + ex.Source + Environment.NewLine;
            finalMessage += "Error Description : " + ex.Message;
            MessageBox.Show(finalMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void RunMessageBoxInThread(string caption, string msg, MessageBoxButtons btns, MessageBoxIcon ico)
        {
            // Shows the box on a new thread, so the caller returns at once instead of waiting for
            // the user to close it.
            Thread msgBoxThread = new Thread(new ThreadStart(delegate()
            {
                MessageBox.Show(msg, caption, btns, ico);
            }));
            msgBoxThread.Start();
        }

        public static void ShowErrorMessage(string message, string caption, Form owner)
        {
            // Only an exactly empty caption becomes "Error"; a null caption passes through
            // unchanged.
            if (caption == string.Empty)
                caption = "Error";
            MessageBox.Show(owner, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
