// The launcher's members that Launcher.cs calls and no file of the part holds: the start state,
// the single-instance channel, the data folder and its rights.
using System;
using System.IO;
using System.Security.Principal;
using System.Threading;

internal static partial class Launcher
{
    [Flags]
    internal enum DirectoryAccess
    {
        NoAccess = 0,
        CanRead = 1,
        CanWrite = 2,
        CanAppend = 4,
        CanDeleteSubFilesAndDirectories = 8,
        ReadWrite = CanRead | CanWrite,
        Full = CanRead | CanWrite | CanAppend | CanDeleteSubFilesAndDirectories,
    }

    /// <summary>Named event that exists while an editor runs for this product and user.</summary>
    private static readonly string RunningEventName = ProductPathInfo.ProductPathInfo.ProductName + ".Editor.Running." + Environment.UserName;

    /// <summary>The file given on the command line, and its import once the form has loaded.</summary>
    internal sealed class LaunchState
    {
        public FileInfo File;
        public MainForm.FormCallback ImportAction => form => MainFormCommands.ImportFile(form, File.FullName);
    }

    /// <summary>The event by which a second start reaches the running editor, and its listener.</summary>
    internal sealed class IpcChannels
    {
        public LaunchState State;
        public EventWaitHandle Signal;

        public MainForm.FormCallback ListenAction => form =>
        {
            var thread = new Thread(() =>
            {
                try
                {
                    while (Signal.WaitOne())
                    {
                        Signal.Reset();
                        form.BeginInvoke(new MainForm.FormCallback(PowerLanguage.Editor.ExternalCommands.OnSignal), form);
                    }
                }
                catch (ObjectDisposedException)
                {
                    // The editor has closed.
                }
            }) { IsBackground = true };
            thread.Start();
        };
    }
}

/// <summary>The editor's data folder and the rights on it.</summary>
internal static class AppPaths
{
    public static string DataFolder() { return ProductPathInfo.ProductPathInfo.ApplicationData; }

    /// <summary>True when the user can't change the folder's rights (not an administrator).</summary>
    public static bool CannotGrantUserAccess()
    {
        return !new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
    }

    /// <summary>Gives the user full rights on the folder.</summary>
    public static bool GrantUserAccess() { return DirectoryUtilities.SetUserAccess(DataFolder(), true, true, true); }
}

namespace PowerLanguage.Editor
{
    /// <summary>Commands that another start of the editor hands to the running one.</summary>
    internal static class ExternalCommands
    {
        public static readonly string SignalEventName = ProductPathInfo.ProductPathInfo.ProductName + ".Editor.Signal." + Environment.UserName;
        private static MainForm attached;

        private static string DropFile => Path.Combine(ProductPathInfo.ProductPathInfo.ApplicationData, "Editor.import");

        public static void Attach(MainForm form) { attached = form; }

        /// <summary>Asks the running editor to import a file.</summary>
        public static void ImportInner(string path)
        {
            File.WriteAllText(DropFile, path);
            RunFromMe();
        }

        /// <summary>Asks the running editor to come to the front.</summary>
        public static void RunFromMe()
        {
            EventWaitHandle signal;
            if (EventWaitHandle.TryOpenExisting(SignalEventName, out signal))
                using (signal) signal.Set();
        }

        /// <summary>On the running editor's UI thread: imports a handed-on file and shows the window.</summary>
        public static void OnSignal(MainForm form)
        {
            if (form != attached) return;
            if (File.Exists(DropFile))
            {
                string path = File.ReadAllText(DropFile);
                File.Delete(DropFile);
                MainFormCommands.ImportFile(form, path);
            }
            if (form.WindowState == System.Windows.Forms.FormWindowState.Minimized) form.WindowState = System.Windows.Forms.FormWindowState.Normal;
            form.Activate();
        }
    }
}
