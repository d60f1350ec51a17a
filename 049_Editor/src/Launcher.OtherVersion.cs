/*
 * Starts the editor: it checks access to the data folder, uses a named event to tell whether
 * another instance is already running, and then either passes the file argument or control to that
 * instance or builds the main form and runs the message loop. MainForm handlers show compile
 * results in the status bar and error list, and reload open studies when their attributes change.
 * ParserCacheManager points the project resolver at a cache folder under application data, starts
 * the semantic parser service and registers system assembly references. Its Dispose stops the
 * service and releases the resolver once.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.IO;
using BugSlayerClientNET;
using PowerLanguage;
using PowerLanguage.Editor;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Threading;
using ProductPathInfo;

static partial class Launcher
{
	/// <summary>
	/// Returns true when the rights from CheckAccess, as adjusted by CheckDenied, include full
	/// control or both read and write. A missing folder, an UnauthorizedAccessException or an
	/// InvalidOperationException also counts as access. Any other exception returns false without
	/// asking the user. In every remaining case the user is shown a message and, where allowed, can
	/// choose to grant access.
	/// </summary>
	static bool HasDataFolderAccess()
	{
		string text = InstallContext.DataFolder();
		AccessFlags rights = 0;
		DirectoryInfo directoryInfo = new DirectoryInfo(text);
		DirectorySecurity accessControl;
		try
		{
			accessControl = directoryInfo.GetAccessControl(AccessControlSections.Access);
			rights = CheckAccess(accessControl);
			rights = CheckDenied(accessControl, rights);
		}
		catch (DirectoryNotFoundException)
		{
			return true;
		}
		catch (UnauthorizedAccessException ex)
		{
			Trace.Write(ex.Message);
			return true;
		}
		catch (InvalidOperationException)
		{
			return true;
		}
		catch (Exception ex2)
		{
			Trace.Write(ex2.Message);
			return false;
		}
		if ((rights & AccessFlags.FullControl) == AccessFlags.FullControl)
		{
			return true;
		}
		// Both the read and write bits must be present. A folder with only one of them falls
		// through to the message box.
		if ((rights & AccessFlags.ReadWrite) == AccessFlags.ReadWrite)
		{
			return true;
		}
		string text2 = string.Format(Messages.awv(), text);
		// When this returns true the user gets only an OK box and launch stops; otherwise Yes
		// defers to GrantUserAccess().
		if (InstallContext.CannotGrantUserAccess())
		{
			text2 = text2 + Environment.NewLine + Messages.avg();
			ProductPathInfo.ProductPathInfo.MessageBox(text2, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			return false;
		}
		text2 = text2 + Environment.NewLine + Messages.aww();
		text2 = text2 + Environment.NewLine + Messages.awx();
		if (DialogResult.Yes == ProductPathInfo.ProductPathInfo.MessageBox(text2, MessageBoxButtons.YesNo, MessageBoxIcon.Hand))
		{
			return InstallContext.GrantUserAccess();
		}
		return false;
	}
	[STAThread]
	static void Main(string[] args)
	{
		bool createdNew;
		EventWaitHandle startupSignal;
		List<MainForm.ModuleItem> list;
		MainForm form;
		LaunchContext context;
		FileArgs fileArgs = new FileArgs();
		if (!HasDataFolderAccess())
		{
			Trace.Write(Strings.aoj(-1126101228));
			return;
		}
		if (!HasDataFolderAccess())
		{
			Trace.Write(Strings.aoj(-1126101228));
			return;
		}
		// createdNew is false when another process already created this named event. Every later
		// branch that decides between handing work to that process and starting a new form depends
		// on it.
		EventWaitHandle instanceHandle = new EventWaitHandle(false, EventResetMode.ManualReset, RunningEventName, out createdNew);
		try
		{
			context = new LaunchContext();
			context.State = fileArgs;
			context.Signal = new EventWaitHandle(false, EventResetMode.ManualReset, SignalEventName);
			try
			{
				BSClientNET.Activate();
				startupSignal = GetHandle(args);
				list = new List<MainForm.ModuleItem>();
				if (args.Length > 0)
				{
					try
					{
						fileArgs.File = new FileInfo(args[0]);
						if (fileArgs.File.Exists)
						{
							// A second instance that is given an existing file passes the file's
							// full path to the running instance and exits without showing a form.
							if (!createdNew)
							{
								ExternalCommands.ImportInner(fileArgs.File.FullName);
								return;
							}
							list.Add(new MainForm.ModuleItem(fileArgs.ImportAction));
						}
					}
					catch (Exception ex)
					{
						Trace.Fail(ex.ToString());
						return;
					}
				}
				// A second instance with no usable file sets the startup signal, if one exists,
				// calls RunFromMe and then exits.
				if (!createdNew)
				{
					if (startupSignal != null)
					{
						startupSignal.Set();
					}
					ExternalCommands.RunFromMe();
					return;
				}
				try
				{
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);
					form = new MainForm();
					ExternalCommands.Instance.Get().Attach(form);
				}
				finally
				{
					// The signal is set in finally so that anything waiting on it is released even
					// when building the form throws.
					if (startupSignal != null)
					{
						startupSignal.Set();
					}
				}
				// The listen action is added after any import action, so RunAfterLoad receives the
				// import first.
				list.Add(new MainForm.ModuleItem(context.ListenAction));
				form.RunAfterLoad(list);
				Application.Run(form);
			}
			finally
			{
				if (context.Signal != null)
				{
					context.Signal.Dispose();
				}
			}
		}
		finally
		{
			// The outer finally disposes the instance event after the inner finally has disposed
			// the context signal, including on the early returns.
			instanceHandle.Dispose();
		}
	}
}

internal sealed partial class MainForm : System.Windows.Forms.Form, IDocumentView, IWorkspaceView, IStudyObserver
{
    /// <summary>
    /// On success the error list is cleared, and on failure the errors are shown in it.
    /// ResetIndicators runs in every case, including when an exception is caught and traced.
    /// </summary>
    private void OnCompileFinished(PowerLanguage.Common.AssemblyCompileResults e)
    {
        try
        {
            if (e.Success)
            {
                this.Status(Messages.ava());
                this.errorListWindow.Clear();
                return;
            }
            this.Status(Messages.auy());
            this.errorListWindow.Activate();
            this.errorListWindow.ShowErrors(e.Errors);
        }
        catch (System.Exception exception)
        {
            System.Diagnostics.Trace.TraceError(exception.ToString());
        }
        finally
        {
            this.ResetIndicators();
        }
    }

    /// <summary>
    /// Only Attributes or All change kinds reload studies, and other kinds are ignored. A study
    /// whose OpenTechStudy call returns null is skipped. An exception ends the loop for all
    /// remaining studies.
    /// </summary>
    private void OnStudiesChanged(PowerLanguage.Common.IStudy[] e, PowerLanguage.Common.EStudyChangeAttributes s)
    {
        if (PowerLanguage.Common.EStudyChangeAttributes.Attributes == s || PowerLanguage.Common.EStudyChangeAttributes.All == s)
        {
            try
            {
                foreach (PowerLanguage.Common.IStudy iStudy in e)
                {
                    StudyListener listener = GetStudyWorkspace().OpenTechStudy(iStudy);
                    if (null != listener)
                    {
                        listener.ReloadStudy(iStudy);
                    }
                }
            }
            catch (System.Exception exception)
            {
                System.Diagnostics.Trace.TraceError(exception.ToString());
            }
        }
    }
}

internal sealed partial class ParserCacheManager : ParserHostBase, System.IDisposable
{
    #region IDisposable
    /// <summary>
    /// The disposed flag is set before cleanup, so a second call returns at once even if the first
    /// call threw partway through. The exception is traced, not rethrown.
    /// </summary>
    public void Dispose()
    {
        if (disposed)
        {
            return;
        }
        disposed = true;
        try
        {
            ActiproSoftware.SyntaxEditor.SemanticParserService.Stop();
            projectResolver.Dispose();
            projectResolver.PruneCache();
        }
        catch (System.Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// The cache path must be set before the parser service starts and references are added. A
    /// failure to add mscorlib is traced and does not stop the system references from being added.
    /// </summary>
    private void InitializeParserCache()
    {
        System.IO.DirectoryInfo directoryInfo = new System.IO.DirectoryInfo(string.Format(Strings.aoj(-1126102335), ProductPathInfo.ProductPathInfo.ApplicationData));
        if (!directoryInfo.Exists)
        {
            directoryInfo.Create(PowerLanguage.Common.Utils.DirSec);
        }
        this.projectResolver.CachePath = directoryInfo.FullName;
        this.projectResolver.CodeSnippetFolders.Clear();
        ActiproSoftware.SyntaxEditor.SemanticParserService.Start();

        try
        {
            this.projectResolver.AddExternalReferenceForMSCorLib();
        }
        catch (System.Exception ex)
        {
            System.Diagnostics.Trace.TraceError(ex.ToString());
        }

        AddSystemReferences(PowerLanguage.Common.CSCompiler.StandardAssemblies);
    }

    /// <summary>
    /// Each assembly is added on its own, so one failure is traced and the rest are still added. An
    /// empty array adds nothing.
    /// </summary>
    public void AddSystemReferences(string[] e)
    {
        foreach (string assembly in e)
        {
            try
            {
                this.projectResolver.AddExternalReferenceForSystemAssembly(assembly);
            }
            catch (System.Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.ToString());
            }
        }
    }
    #endregion
}
