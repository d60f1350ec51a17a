/*
 * Starts the editor process. Main first checks two named events for a conflicting instance, then
 * uses CheckAppDataAccess to verify access to the application data folder, which can prompt the
 * user to grant it. A third named event tells whether this is the first editor instance. A later
 * instance hands any file argument or a run request to the running one through ExternalCommands
 * and exits. The first instance creates MainForm, queues the import and listen actions and runs
 * the message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using System.Security.AccessControl;

using PowerLanguage.Common;

using BugSlayerClientNET;


internal static partial class Launcher
{
    /// <summary>
    /// Returns true when the data folder's access list yields Full or ReadWrite, or when the folder
    /// is missing or reading its permissions throws an unauthorized or invalid-operation error, so
    /// start-up continues. Any other exception gives false. Otherwise the user is told about the
    /// problem. If access cannot be granted, the user is refused; if it can, they are asked whether
    /// to grant it, and the grant result is returned.
    /// </summary>
    private static bool CheckAppDataAccess()
    {
        string environmentString = AppPaths.DataFolder();
        DirectoryAccess right = DirectoryAccess.NoAccess;
        DirectoryInfo d = new DirectoryInfo(environmentString);
        try
        {
            DirectorySecurity ds = d.GetAccessControl(AccessControlSections.Access);
            right = CheckAccess(ds);
            // CheckDenied receives the rights from CheckAccess along with the same security
            // object, and its result replaces them.
            right = CheckDenied(ds, right);
        }
        catch (DirectoryNotFoundException)
        {
            return true;
        }
        catch (UnauthorizedAccessException exception)
        {
            Trace.Write(exception.Message);
            return true;
        }
        catch (InvalidOperationException)
        {
            return true;
        }
        catch (Exception exception2)
        {
            Trace.Write(exception2.Message);
            return false;
        }
        // Full is tested first; ReadWrite alone is also enough.
        if ((right & DirectoryAccess.Full) == DirectoryAccess.Full)
        {
            return true;
        }
        if ((right & DirectoryAccess.ReadWrite) == DirectoryAccess.ReadWrite)
        {
            return true;
        }
        string s = string.Format(UiText.aya(), environmentString);
        if (AppPaths.CannotGrantUserAccess())
        {
            s = s + Environment.NewLine + UiText.awj();
            ProductPathInfo.ProductPathInfo.MessageBox(s, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return false;
        }
        else
        {
            s = s + Environment.NewLine + UiText.ayb();
            s = s + Environment.NewLine + UiText.ayc();
            // Only a Yes answer attempts the grant; any other answer returns false.
            if (DialogResult.Yes == ProductPathInfo.ProductPathInfo.MessageBox(s, MessageBoxButtons.YesNo, MessageBoxIcon.Hand))
            {
                return AppPaths.GrantUserAccess();
            }
            return false;
        }
    }

    [STAThread]
    private static void Main(string[] args)
    {
        bool createdForProduct = true;
        bool createdForUser = true;
        // createdForProduct and createdForUser come back false when an event of that name already
        // exists. Each handle is set and closed right after the check.
        EventWaitHandle handle = new EventWaitHandle(false, EventResetMode.ManualReset, string.Format(ResourceStrings.apt(-331053747), ResourceStrings.apt(-331053700)), out createdForProduct);
        handle.Set();
        handle.Dispose();
        EventWaitHandle handle2 = new EventWaitHandle(false, EventResetMode.ManualReset, string.Format(ResourceStrings.apt(-331053747), ResourceStrings.apt(-331053821)), out createdForUser);
        handle2.Set();
        handle2.Dispose();
        if (createdForProduct && createdForUser)
        {
            if (!CheckAppDataAccess())
            {
                Trace.Write(ResourceStrings.apt(-331053610));
            }
            else if (!CheckAppDataAccess())
            {
                Trace.Write(ResourceStrings.apt(-331053610));
            }
            else
            {
                EventWaitHandle startupSignal;
                bool isFirstInstance;
                List<MainForm.ResultItem> list;
                MainForm mainForm;
                MainForm.ResultItem mainItem;
                Launcher.IpcChannels channels;
                MainForm.ResultItem fileItem = null;
                Launcher.LaunchState state = new LaunchState();
                // isFirstInstance is true only when this process creates the running event. The
                // using block keeps the event open until the form's message loop ends.
                EventWaitHandle running = new EventWaitHandle(false, EventResetMode.ManualReset, RunningEventName, out isFirstInstance);
                using (running)
                {
                    mainItem = null;
                    channels = new IpcChannels();
                    channels.State = state;
                    channels.Signal = new EventWaitHandle(false, EventResetMode.ManualReset, PowerLanguage.Editor.ExternalCommands.SignalEventName);
                    using (channels.Signal)
                    {
                        BSClientNET.ActivateMain();
                        // startupSignal may be null; each branch below sets it when present.
                        startupSignal = GetHandle(args);
                        list = new List<MainForm.ResultItem>();
                        if (args.Length > 0)
                        {
                            try
                            {
                                state.File = new FileInfo(args[0]);
                                if (state.File.Exists)
                                {
                                    // A later instance given an existing file forwards the file's
                                    // full path to the running editor and exits without opening a
                                    // window.
                                    if (!isFirstInstance)
                                    {
                                        PowerLanguage.Editor.ExternalCommands.ImportInner(state.File.FullName);
                                        return;
                                    }
                                    list.Add(fileItem = new MainForm.ResultItem(state.ImportAction));
                                }
                            }
                            catch (Exception exception)
                            {
                                // Any error reading the argument is reported and ends start-up.
                                Trace.Fail(exception.ToString());
                                return;
                            }
                        }
                        if (!isFirstInstance)
                        {
                            // A later instance without a file argument sets the start-up signal
                            // and calls RunFromMe instead of showing its own form.
                            if (!object.ReferenceEquals(null, startupSignal))
                            {
                                startupSignal.Set();
                            }
                            PowerLanguage.Editor.ExternalCommands.RunFromMe();
                        }
                        else
                        {
                            try
                            {
                                // Visual styles and text rendering are set before MainForm is
                                // constructed, because WinForms requires
                                // SetCompatibleTextRenderingDefault before the first window is
                                // created.
                                Application.EnableVisualStyles();
                                Application.SetCompatibleTextRenderingDefault(false);
                                mainForm = new MainForm();
                                PowerLanguage.Editor.ExternalCommands.Attach(mainForm);
                            }
                            finally
                            {
                                // The finally block sets startupSignal even when creating or
                                // attaching the form throws.
                                if (!object.ReferenceEquals(null, startupSignal))
                                {
                                    startupSignal.Set();
                                }
                            }
                            // The listen action is queued after any import action, and
                            // RunAfterLoad receives them in that order. Application.Run then
                            // blocks until the form closes.
                            list.Add(mainItem = new MainForm.ResultItem(channels.ListenAction));
                            mainForm.RunAfterLoad(list);
                            Application.Run(mainForm);
                        }
                    }
                }
            }
        }
        else
        {
            // The message names which event already existed: ayo is used when the product event
            // did, otherwise ayp.
            MessageBox.Show(string.Format(UiText.awz(), string.Format(ResourceStrings.apt(-331053581), ProductPathInfo.ProductPathInfo.ProductName, UiText.axc()), string.Format(ResourceStrings.apt(-331053581), ProductPathInfo.ProductPathInfo.ProductName, !createdForProduct ? UiText.ayo() : UiText.ayp())), string.Format(ResourceStrings.apt(-331053581), ProductPathInfo.ProductPathInfo.ProductName, UiText.axc()), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
    }
}
