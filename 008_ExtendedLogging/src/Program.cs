/*
 * Starts the application by showing the module dialog modally. The process ends when the dialog
 * closes.
 */
using System;
using System.Windows.Forms;

namespace ExtendedLogging {
    static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            new ExtendedLogging().
                ShowDialog();
        }
    }
}
