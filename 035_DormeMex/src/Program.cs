using System;
using System.Drawing;
using System.Windows.Forms;

namespace DormeMex
{
    /// <summary>
    /// Start of the portfolio desktop: opens the main window, with the workspace file given as the
    /// first argument if there is one.
    /// </summary>
    public static class Program
    {
        /// <summary>The font every window of the program uses.</summary>
        public static Font GlobalFont { get; private set; } = SystemFonts.MessageBoxFont;

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Key messages go first to the native host's window (user32; there is none off Windows).
            if (System.Environment.OSVersion.Platform == PlatformID.Win32NT)
                Application.AddMessageFilter(new AppMessageFilter());
            using (MainForm form = new MainForm(args.Length > 0 ? args[0] : null))
                Application.Run(form);
            return 0;
        }
    }
}
