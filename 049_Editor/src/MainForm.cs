/*
 * Main editor window that hosts study editors as documents and a fixed set of tool windows in a
 * dock panel. It binds menu and toolbar items to editor commands and sends compile, create and
 * delete requests to the server proxy. It also saves and restores the window layout between
 * sessions. EditorForm_Load sets things up in a fixed order: it waits on the server, loads the
 * saved settings into guiData, creates the tool windows, reparses every study, restores the layout
 * (which also binds commands), posts the pending actions and then starts a lazy compile. On
 * closing, SaveWindowsLayout fills guiData and writes it back through settingsStore. While the
 * dock XML is read, openStudiesToRestore and restoredStudyIndex are consumed in step with each
 * editor entry.
 */
using ActiproSoftware.SyntaxEditor;
using PowerLanguage.Common;
using PowerLanguage.Editor.persist;
using PowerLanguage.Editor.windows;
using PowerLanguage.Editor.windows.help;
using PowerLanguage.Server;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

internal sealed partial class MainForm : Form, IEditorMainForm, IStatusIndicators, IStudyCommands
{
	/// <summary>
	/// Deferred action that receives this form; queued through RegisterPendingActions and posted by
	/// Referenced during Load.
	/// </summary>
	internal delegate void FormCallback(MainForm sender);

	/// <summary>
	/// Delegate type that InvokeAndWait marshals to the UI thread, so status text can be set from a
	/// worker thread.
	/// </summary>
	private delegate void StatusTextCallback();

	/// <summary>
	/// Delegate type that InvokeSynch posts to the UI thread.
	/// </summary>
	private delegate void UiCallback();

	/// <summary>
	/// Created only after the layout is restored, by LoadWindowsLayout or DefaultWindowsLayot; it
	/// is null before that.
	/// </summary>
	private MenuCommandBinder menuBinder;
	private ToolbarCommandBinder toolbarBinder;
	private readonly GuiManagerProvider guiManagerProvider;
	private readonly EditorManager editors;
	/// <summary>
	/// Returned both by the guiManager property and by GetStudyHost, so the binders and callers
	/// share this one instance.
	/// </summary>
	private readonly GuiManager mainGuiManager = new GuiManager();
	private readonly StudyWatcher studyWatcher;
	private readonly EditorSettingsStorageColl editorSettings;
	/// <summary>
	/// Replaced by SetGuiData when settings load. SaveWindowsLayout fills it before it is
	/// serialized.
	/// </summary>
	private GUIData guiData = new GUIData();
	private readonly GuiSettingsStore settingsStore = new GuiSettingsStore();
	/// <summary>
	/// Study IDs saved in the previous session. GetContentFromPersistString reads them one per
	/// editor entry in the dock XML, and restoredStudyIndex is the read cursor.
	/// </summary>
	private List<StudyID> openStudiesToRestore;
	private int restoredStudyIndex = 0;
	/// <summary>
	/// Filled by RegisterPendingActions; Referenced posts each entry to the UI thread during Load.
	/// </summary>
	private readonly List<FormCallback> pendingActions = new List<FormCallback>();
	private readonly SemanticParserHost parserHost;
	private NavigatorWindow navigatorWindow;
	private HelpContentsWindow helpContentsWindow;
	private ErrorListWindow errorListWindow;
	private HelpWindow helpWindow;
	private OutputWindow outputWindow;
	/// <summary>
	/// Set by LoadDockLayout and passed to dockPanel.LoadFromXml so that saved entries resolve to
	/// live windows.
	/// </summary>
	private DeserializeDockContent deserializeDockContent;
	private readonly ServerProxy server = new ServerProxyEditor();
	/// <summary>
	/// Recorded on every SizeChanged and reapplied by EditorForm_Activated when the form is found
	/// minimized.
	/// </summary>
	private FormWindowState lastWindowState;
	private IContainer components;
	private MenuStrip mainMenu;
	private ToolStrip mainToolStrip;
	private StatusStrip statusStrip;
	private ToolStripSeparator toolSeparator1;
	private ToolStripStatusLabel statusLabel;
	private ToolStripMenuItem fileMenu;
	private ToolStripMenuItem openMenuItem;
	private ToolStripMenuItem saveMenuItem;
	private ToolStripMenuItem exitMenuItem;
	private ToolStripMenuItem viewMenu;
	private ToolStripMenuItem viewToolbarMenuItem;
	private ToolStripMenuItem viewStatusBarMenuItem;
	private ToolStripMenuItem windowMenu;
	private ToolStripMenuItem closeAllMenuItem;
	private ToolStripButton openButton;
	private ToolStripButton saveButton;
	private ToolTip toolTip;
	private ToolStripComboBox compileModeComboBox;
	private ToolStripButton compileButton;
	private ToolStripButton deleteButton;
	private DockPanel dockPanel;
	private ToolStripMenuItem newMenuItem;
	private ToolStripMenuItem closeMenuItem;
	private ToolStripMenuItem saveAsMenuItem;
	private ToolStripMenuItem importMenuItem;
	private ToolStripMenuItem exportMenuItem;
	private ToolStripMenuItem propertiesMenuItem;
	private ToolStripMenuItem printMenuItem;
	private ToolStripMenuItem printPreviewMenuItem;
	private ToolStripMenuItem pageSetupMenuItem;
	private ToolStripMenuItem editMenu;
	private ToolStripMenuItem undoMenuItem;
	private ToolStripMenuItem redoMenuItem;
	private ToolStripMenuItem cutMenuItem;
	private ToolStripMenuItem copyMenuItem;
	private ToolStripMenuItem pasteMenuItem;
	private ToolStripMenuItem deleteMenuItem;
	private ToolStripMenuItem selectAllMenuItem;
	private ToolStripMenuItem findReplaceMenuItem;
	private ToolStripMenuItem toggleBookmarkMenuItem;
	private ToolStripMenuItem nextBookmarkMenuItem;
	private ToolStripMenuItem previousBookmarkMenuItem;
	private ToolStripMenuItem clearBookmarksMenuItem;
	private ToolStripMenuItem outputMenuItem;
	private ToolStripMenuItem errorListMenuItem;
	private ToolStripMenuItem navigatorMenuItem;
	private ToolStripMenuItem helpWindowMenuItem;
	private ToolStripMenuItem buildMenu;
	private ToolStripMenuItem compileMenuItem;
	private ToolStripSeparator fileSeparator1;
	private ToolStripSeparator fileSeparator2;
	private ToolStripSeparator fileSeparator3;
	private ToolStripSeparator editSeparator1;
	private ToolStripSeparator editSeparator2;
	private ToolStripSeparator windowSeparator;
	private ToolStripSeparator editSeparator3;
	private ToolStripMenuItem helpMenu;
	private ToolStripMenuItem aboutMenuItem;
	private ToolStripButton cutButton;
	private ToolStripButton copyButton;
	private ToolStripButton pasteButton;
	private ToolStripSeparator toolSeparator2;
	private ToolStripButton undoButton;
	private ToolStripButton redoButton;
	private ToolStripButton findButton;
	private ToolStripSeparator toolSeparator3;
	private ToolStripMenuItem toolsMenu;
	private ToolStripMenuItem optionsMenuItem;
	private ToolStripSeparator viewSeparator;
	private ToolStripMenuItem helpContentsMenuItem;
	private ToolStripStatusLabel statusSpacerLabel;
	private ToolStripStatusLabel studyCountLabel;
	private ToolStripStatusLabel errorCountLabel;
	private ToolStripStatusLabel modifiedLabel;
	private ToolStripStatusLabel compiledLabel;
	private ToolStripMenuItem gettingStartedMenuItem;
	private ToolStripSplitButton newStudySplitButton;
	private ToolStripMenuItem newFunctionButtonItem;
	private ToolStripMenuItem newIndicatorButtonItem;
	private ToolStripMenuItem newSignalButtonItem;
	private ToolStripMenuItem newFunctionMenuItem;
	private ToolStripMenuItem newIndicatorMenuItem;
	private ToolStripMenuItem newSignalMenuItem;
	private ToolStripSeparator toolSeparator4;
	private ToolStripButton visualStudio2010Button;
	private ToolStripButton compileAllButton;
	private ToolStripMenuItem compileAllMenuItem;
	private ToolStripButton visualStudioExpressButton;

	public MainForm()
	{
		// InitializeComponent must run first because the next lines touch compileModeComboBox.
		// editorSettings is built from editors, so those two must also stay in this order.
		InitializeComponent();
		parserHost = new SemanticParserHost(this);
		// The combo is Sorted, so index 0 is the alphabetically first mode. Selecting it up front
		// means CompileStudies always finds a SelectedItem.
		compileModeComboBox.SelectedIndex = 0;
		editors = new EditorManager(this);
		guiManagerProvider = new GuiManagerProvider(this);
		editorSettings = new EditorSettingsStorageColl(editors);
		studyWatcher = new StudyWatcher(this);

		// This subscription is removed again in Dispose.
		server.EChanged += new TStudyChanged(StudyChanged);
	}

	/// <summary>
	/// Maps each menu item to an EditorCommand. Both layout paths call it once the tool windows
	/// exist.
	/// </summary>
	private void InitializeMenuBinder()
	{
		menuBinder = new MenuCommandBinder(GetStudyHost(), guiManagerProvider.GetGuiManager(), mainMenu);
		menuBinder.Bind(newFunctionMenuItem, EditorCommand.NewFunction);
		menuBinder.Bind(newIndicatorMenuItem, EditorCommand.NewIndicator);
		menuBinder.Bind(newSignalMenuItem, EditorCommand.NewSignal);
		menuBinder.Bind(openMenuItem, EditorCommand.OpenTechnique);
		menuBinder.Bind(saveMenuItem, EditorCommand.SaveTechnique);
		menuBinder.Bind(saveAsMenuItem, EditorCommand.SaveAsTechnique);
		menuBinder.Bind(findReplaceMenuItem, EditorCommand.FindAndReplace);
		menuBinder.Bind(toggleBookmarkMenuItem, EditorCommand.ToggleBookMark);
		menuBinder.Bind(nextBookmarkMenuItem, EditorCommand.NextBookMark);
		menuBinder.Bind(previousBookmarkMenuItem, EditorCommand.PrevBookMark);
		menuBinder.Bind(clearBookmarksMenuItem, EditorCommand.ClearBookMark);
		menuBinder.Bind(undoMenuItem, EditorCommand.Undo);
		menuBinder.Bind(redoMenuItem, EditorCommand.Redo);
		menuBinder.Bind(cutMenuItem, EditorCommand.Cut);
		menuBinder.Bind(copyMenuItem, EditorCommand.Copy);
		menuBinder.Bind(pasteMenuItem, EditorCommand.Paste);
		menuBinder.Bind(deleteMenuItem, EditorCommand.Delete);
		menuBinder.Bind(selectAllMenuItem, EditorCommand.SelectAll);
		menuBinder.Bind(compileMenuItem, EditorCommand.Compile);
		menuBinder.Bind(compileAllMenuItem, EditorCommand.CompileAll);
		menuBinder.Bind(printMenuItem, EditorCommand.Print);
		menuBinder.Bind(printPreviewMenuItem, EditorCommand.PrintPreview);
		menuBinder.Bind(pageSetupMenuItem, EditorCommand.PageSetup);
		menuBinder.Bind(propertiesMenuItem, EditorCommand.Properties);
		menuBinder.Bind(importMenuItem, EditorCommand.Import);
		menuBinder.Bind(exportMenuItem, EditorCommand.Export);
		menuBinder.Bind(closeMenuItem, EditorCommand.CloseTechnique);
	}

	private void InitializeToolbarBinder()
	{
		// The split button itself is bound to NewStudy, while its drop-down items are bound to the
		// specific study kinds.
		toolbarBinder = new ToolbarCommandBinder(GetStudyHost(), guiManagerProvider.GetGuiManager());
		toolbarBinder.Bind(newStudySplitButton, EditorCommand.NewStudy);
		toolbarBinder.Bind(newFunctionButtonItem, EditorCommand.NewFunction);
		toolbarBinder.Bind(newIndicatorButtonItem, EditorCommand.NewIndicator);
		toolbarBinder.Bind(newSignalButtonItem, EditorCommand.NewSignal);
		toolbarBinder.Bind(openButton, EditorCommand.OpenTechnique);
		toolbarBinder.Bind(saveButton, EditorCommand.SaveTechnique);
		toolbarBinder.Bind(findButton, EditorCommand.FindAndReplace);
		toolbarBinder.Bind(undoButton, EditorCommand.Undo);
		toolbarBinder.Bind(redoButton, EditorCommand.Redo);
		toolbarBinder.Bind(cutButton, EditorCommand.Cut);
		toolbarBinder.Bind(copyButton, EditorCommand.Copy);
		toolbarBinder.Bind(pasteButton, EditorCommand.Paste);
		toolbarBinder.Bind(deleteButton, EditorCommand.Delete);
		toolbarBinder.Bind(compileButton, EditorCommand.Compile);
		toolbarBinder.Bind(compileAllButton, EditorCommand.CompileAll);
	}

	/// <summary>
	/// .NET Remoting lease override. An InitialLeaseTime of TimeSpan.Zero means the lease never
	/// expires, so the lease manager never disconnects this remoted form.
	/// </summary>
	public override object InitializeLifetimeService()
	{
		ILease lease = (ILease)base.InitializeLifetimeService();
		lease.InitialLeaseTime = TimeSpan.Zero;
		return lease;
	}

	/// <summary>
	/// Posts the callback to the UI thread with BeginInvoke and returns without waiting for it to
	/// run.
	/// </summary>
	private void InvokeSynch(UiCallback e)
	{
		BeginInvoke(e);
	}

	public IEditorManager editorManager
	{
		get
		{
			return editors;
		}
	}

	public ServerProxy serverManager
	{
		get
		{
			return server;
		}
	}

	public GuiManager guiManager
	{
		get
		{
			return mainGuiManager;
		}
	}

	/// <summary>
	/// Returns the settings storage kept for one code language.
	/// </summary>
	public EditorSettingsStorage GetEditorSettings(StudyLanguage type)
	{
		return editorSettings.GetStorage(type);
	}

	public IMainFormGuiManager mainFormGuiManager
	{
		get
		{
			return guiManagerProvider.GetGuiManager();
		}
	}

	/// <summary>
	/// Returns null until AddToolWindows has run during Load.
	/// </summary>
	public HelpContentsWindow GetHelpContentsWindow()
	{
		return helpContentsWindow;
	}

	// Validates the name of the new study
	// Throws in case validation error
	// Throws in case technique with same name and type already exists
	public void NoOp(string techName, StudyType type)
	{
		// Each failure shows a message box before throwing, so callers only need to catch in order
		// to abort. An empty name is rejected before the format check.
		if (techName.Length == 0)
		{
			ProductPathInfo.ProductPathInfo.MessageBox(this, string.Format(TechStatistics.EditorNewStudyName, type));
			throw new InvalidStudyNameException();
		}

		if (false == Utils.ValidateTechName(techName))
		{
			ProductPathInfo.ProductPathInfo.MessageBox(this, string.Format(TechStatistics.EditorNewStudyInvalidName, type, techName));
			throw new InvalidStudyNameException();
		}

		// Uniqueness is checked on the name-and-type pair. A name already used by a study of
		// another type therefore passes.
		StudyID existingTechID = new StudyID(techName, type);

		IStudy techDeclaration;
		if (server.TryGet(existingTechID, out techDeclaration))
		{
			ProductPathInfo.ProductPathInfo.MessageBox(this, String.Format(TechStatistics.EditorNewStudyTechExists, type, techName));
			throw new StudyAlreadyExistsException();
		}
	}

	public void CompileStudies()
	{
		// Incremental compile: recompileAll is false.
		CompileStudies(false);
	}

	private void CompileStudies(bool recompileAll)
	{
		// The compile runs on a thread-pool thread while a modal progress dialog blocks the UI.
		// The completion callback calls ForceClose, which ends ShowDialog, and the using block
		// then disposes the dialog.
		using (CompileProgressDialog backMan = new CompileProgressDialog())
		{
			// The mode is parsed from the combo's display text, so every item string must match a
			// StudiesCompileMode name. Otherwise Enum.Parse throws.
			StudiesCompileMode mode = (StudiesCompileMode)Enum.Parse(typeof(StudiesCompileMode), compileModeComboBox.SelectedItem.ToString());
			Action a = () => CompileAsync(recompileAll, mode);
			a.BeginInvoke(new AsyncCallback(state => backMan.ForceClose()), null);
			backMan.ShowDialog(this);
		}
	}

	/// <summary>
	/// Runs off the UI thread. Status marshals the text to the UI thread and waits, and the current
	/// editor settings are saved before the server compiles.
	/// </summary>
	private void CompileAsync(bool recompileAll, StudiesCompileMode mode)
	{
		try
		{
			SuspendLayout();
			Status(TechStatistics.EditorCompilingStatus);
			editors.SaveAllSettings();

			AssemblyCompileResults results = server.Compile(new StudiesCompileParams(mode, recompileAll));

			ShowOutputAsync(results);
		}
		catch (Exception)
		{
		}

		ResumeLayout();
	}

	/// <summary>
	/// Full rebuild: recompileAll is true.
	/// </summary>
	public void CompileAllStudies()
	{
		CompileStudies(true);
	}

	/// <summary>
	/// Validates through NoOp, which shows a message and throws on a bad or duplicate name. It then
	/// builds the study with the factory for codeLanguage and registers it with the server. The
	/// study is not opened in an editor.
	/// </summary>
	public IStudy CreateStudy(string techName, StudyType type, StudyLanguage codeLanguage)
	{
		NoOp(techName, type);

		IStudy study = StudyFactory.Get(codeLanguage).Create(new StudyID(techName, type));
		server.Add(study);
		return study;
	}

	public IStudy CreateFunctionStudy(string techName, bool forStandardStudy, Type baseType, StudyLanguage codeLanguage)
	{
		// Function studies are always created with StudyType.Function, whatever type is checked
		// elsewhere.
		NoOp(techName, StudyType.Function);

		IStudy study = StudyFactory.Get(codeLanguage).CreateF(codeLanguage, new StudyID(techName, StudyType.Function), forStandardStudy, baseType);
		server.Add(study);
		return study;
	}

	/// <summary>
	/// Resolves the ID through the editor manager and shows that study's editor.
	/// </summary>
	public void OpenStudy(StudyID techID)
	{
		ShowStudyWindow(editorManager.Technique(techID));
	}

	/// <summary>
	/// If the study is already open, its existing editor is looked up and activated. Otherwise a
	/// new AbcEditor is docked as a document and then registered with the editor manager.
	/// </summary>
	public void ShowStudyWindow(IStudy tech)
	{
		if (editors.IsOpenTechStudy(tech))
		{
			AbcEditor editorForm = editors.OpenTechStudy(tech);
			if (editorForm != null)
			{
				editorForm.Activate();
			}
		}
		else
		{
			// AllowEndUserDocking is false, which keeps the editor from being dragged out of its
			// document slot.
			AbcEditor editor = new AbcEditor(this, tech, server) { AllowEndUserDocking = false };
			editor.Show(dockPanel, DockState.Document);
			editors.OpenTechStudy(editor);
		}
	}

	/// <summary>
	/// Deletes studies from the server after the user confirms. Studies open in an editor are first
	/// removed from the caller's list and reported. If every study is removed, AskDeleteTechs
	/// returns false and nothing is deleted.
	/// </summary>
	public void CloseStudies(List<IStudy> techs)
	{
		RemoveTechsFromDeletionsList(techs);

		if (AskDeleteTechs(techs))
		{
			try
			{
				server.Delete(techs.ConvertAll(Convert).ToArray());
			}
			catch (StudyInvalidOperationException ex)
			{

				// The IDs carried by the exception are listed one per line, followed by a blank
				// line and a resource message.
				String message = String.Empty;
				foreach (StudyID id in ex.IDs)
				{
					message += id + Environment.NewLine;
				}
				message += Environment.NewLine;
				message += TechStatistics.EditorDeleteTechMsgForDependenties;
				ProductPathInfo.ProductPathInfo.MessageBox(message);
			}
		}
	}

	static StudyID Convert(IStudy a)
	{
		return a.ID;
	}

	/// <summary>
	/// Returns false without prompting for an empty collection. At most 20 names are listed: for 25
	/// studies, 20 names appear and the continue question is appended. For exactly 20, the break
	/// also leaves index at 20, so the question is appended too.
	/// </summary>
	bool AskDeleteTechs(ICollection<IStudy> techs)
	{
		bool result = false;

		if (techs.Count > 0)
		{
			string message = TechStatistics.EditorDeleteTechMsg;
			message += Environment.NewLine;
			int index = 0;
			foreach (IStudy tech in techs)
			{
				message += tech.Name;
				message += Environment.NewLine;
				if (20 == ++index)
				{
					break;
				}
			}

			if (20 == index)
				message += TechStatistics.EditorContinueQuestion;

			result = (DialogResult.Yes == ProductPathInfo.ProductPathInfo.MessageBox(this, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question));
		}

		return result;
	}

	/// <summary>
	/// Removes studies that are open in an editor from techs in place and shows their names in one
	/// message. The index advances only when nothing is removed, because RemoveAt shifts the next
	/// element into slot i. For example, [A open, B, C open] becomes [B], and A and C are reported.
	/// </summary>
	void RemoveTechsFromDeletionsList(IList<IStudy> techs)
	{
		List<IStudy> techsForRemove = new List<IStudy>();

		for (int i = 0; i < techs.Count; )
		{
			if (editors.IsOpenTechStudy(techs[i]))
			{
				techsForRemove.Add(techs[i]);
				techs.RemoveAt(i);
			}
			else
			{
				i++;
			}
		}

		if (techsForRemove.Count > 0)
		{
			string message = TechStatistics.EditorDeleteTechMsgForOpenTechs;
			message += Environment.NewLine;
			foreach (IStudy tech in techsForRemove)
			{
				message += tech.Name;
				message += Environment.NewLine;
			}
			message += Environment.NewLine;
			message += TechStatistics.EditorDeleteTechConfirm;

			ProductPathInfo.ProductPathInfo.MessageBox(this, message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
	}

	/// <summary>
	/// Must run before LoadWindowsLayout, because the dock deserialization callback returns these
	/// very instances.
	/// </summary>
	private void AddToolWindows()
	{
		// Create window instances once.
		navigatorWindow = new NavigatorWindow(this, server);
		helpContentsWindow = new HelpContentsWindow(this);
		errorListWindow = new ErrorListWindow(this);
		helpWindow = new HelpWindow(this);
		outputWindow = new OutputWindow(this);

		// share the same browser
		helpContentsWindow.AxWebBrowser1 = helpWindow.AxWebBrowser1;

		// Gives the contents window a reference to the help window in addition to sharing the
		// browser control.
		helpContentsWindow.HelpWindow = helpWindow;
	}

	private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void viewToolsMenuItem_Click(object sender, EventArgs e)
	{
		// With CheckOnClick set, the item's Checked value is already toggled when Click fires, so
		// this reads the new state.
		mainToolStrip.Visible = viewToolbarMenuItem.Checked;
	}

	/// <summary>
	/// Items using this handler get a 1x1 placeholder image, and their drop-down hides the check
	/// margin. When the item is Checked, this draws a bullet one point larger than the form font at
	/// a DPI-scaled offset.
	/// </summary>
	private void CheckedMenuItem_Paint(object sender, PaintEventArgs e)
	{
		int offset = ImageSizeAdjuster.ScaleX(2);

		ToolStripMenuItem item = (ToolStripMenuItem)sender;
		if ((item != null) && (item.CheckState == CheckState.Checked))
		{
			Font font = new Font(Font.OriginalFontName, this.Font.Size + 1, Font.Style);
			e.Graphics.DrawString(GuiContansts.Bullet, font, new SolidBrush(((ToolStripMenuItem)sender).ForeColor), 2 * offset, offset);
		}
	}

	private void viewStatusMenuItem_Click(object sender, EventArgs e)
	{
		statusStrip.Visible = viewStatusBarMenuItem.Checked;
	}

	private static void ShowDockContent(DockContent content, bool show)
	{
		if (show)
		{
			content.Show();
		}
		else
		{
			content.Hide();
		}
	}

	/// <summary>
	/// Skips a null window, for example when this is called before AddToolWindows has run.
	/// </summary>
	private static void UpdateCheckState(DockContent content, ToolStripMenuItem menu)
	{
		if (content != null)
		{
			menu.CheckState = (content.IsHidden ? CheckState.Unchecked : CheckState.Checked);
		}
	}

	private void errorListItem_Click(object sender, EventArgs e)
	{
		// Does nothing until AddToolWindows has created the window. The menu's new Checked state
		// decides whether it is shown or hidden.
		if (errorListWindow != null)
		{
			ShowDockContent(errorListWindow, errorListMenuItem.Checked);
		}
	}

	private void navigatorItem_Click(object sender, EventArgs e)
	{
		if (navigatorWindow != null)
		{
			ShowDockContent(navigatorWindow, navigatorMenuItem.Checked);
		}
	}

	private void indexItem_Click(object sender, EventArgs e)
	{
		if (helpWindow != null)
		{
			ShowDockContent(helpWindow, helpWindowMenuItem.Checked);
		}
	}

	private void contentsItem_Click(object sender, EventArgs e)
	{
		if (helpContentsWindow != null)
		{
			ShowDockContent(helpContentsWindow, helpContentsMenuItem.Checked);
		}
	}

	/// <summary>
	/// Called at the end of LoadWindowsLayout, after docking has been restored.
	/// </summary>
	public void SyncDockMenus()
	{
		// Update item checked states to match existing visibility of tool windows.
		UpdateCheckState(errorListWindow, errorListMenuItem);
		UpdateCheckState(navigatorWindow, navigatorMenuItem);
		UpdateCheckState(helpWindow, helpWindowMenuItem);
		UpdateCheckState(helpContentsWindow, helpContentsMenuItem);
		UpdateCheckState(outputWindow, outputMenuItem);
	}

	/// <summary>
	/// Closes every MDI child of this form.
	/// </summary>
	private void CloseAllWindowsHandler(object sender, EventArgs e)
	{
		foreach (Form frm in MdiChildren)
		{
			frm.Close();
		}
	}

	/// <summary>
	/// Server compile notification; the output refresh is posted to the UI thread with the
	/// cleanOnly results.
	/// </summary>
	public void OnAssemblyCompiled(AssemblyCompileResults results, AssemblyCompileResults cleanOnly)
	{
		InvokeSynch(() => outputWindow.RefreshOutput(cleanOnly));
	}

	private void EditorForm_Load(object sender, EventArgs e)
	{
		// The server is waited on first, before any settings or studies are used.
		server.WaitForTechRequest();
		server.OnCompiled += OnAssemblyCompiled;
		// Loads guiData and creates the deserialize callback, both of which LoadWindowsLayout
		// needs later.
		LoadDockLayout();
		AddToolWindows();

		foreach (IStudy tech in editorManager.Studies)
		{
			// Every known study is fully reparsed before any editor is restored.
			parserHost.UpdateStudy(tech, EStudyChangeAttributes.FullReload);
		}

		// Changes of both the active pane and the active document are routed to the editor
		// manager.
		dockPanel.ActivePaneChanged += editors.EditorActivated;
		dockPanel.ActiveDocumentChanged += editors.EditorActivated;
		LoadWindowsLayout();
		// Pending actions are posted only after the layout and the command bindings exist.
		Referenced();
		server.LazyCompile();
	}

	/// <summary>
	/// Each action is queued with BeginInvoke. The actions therefore run after Load returns, in the
	/// order they were registered.
	/// </summary>
	private void Referenced()
	{
		foreach (FormCallback a in pendingActions)
		{
			BeginInvoke(a, this);
		}
	}

	private void EditorForm_FormClosed(object sender, FormClosedEventArgs e)
	{
		// The compile notification is detached before the parser host, watcher, editor manager and
		// server proxy are disposed.
		server.OnCompiled -= OnAssemblyCompiled;

		parserHost.Dispose();
		studyWatcher.Dispose();
		editors.Dispose();
		server.Dispose();
	}

	/// <summary>
	/// Restores the open studies, editor settings, dock layout and window bounds from guiData.
	/// Missing saved data, or any exception while restoring, falls back to DefaultWindowsLayot.
	/// </summary>
	private void LoadWindowsLayout()
	{
		bool error = false;

		string defaultLayout = GetSettingsStore().GetData();
		if (defaultLayout != null)
		{
			try
			{
				// Must come before LoadFromXml, because the callback reads openStudiesToRestore as
				// editor entries are met.
				_LoadOpenStudies();
				// Editor settings are loaded before the dock XML creates the editors and applied
				// only afterwards.
				editorSettings.LoadAll(GetGuiData().editor_settings);

				MemoryStream layOut = new MemoryStream(GetGuiData().dock_layout);

				dockPanel.LoadFromXml(layOut, deserializeDockContent);
				editorSettings.Apply();

				Size = GetGuiData().main_form_rect.Size;
				DesktopLocation = GetGuiData().main_form_rect.Location;

				EnsureRestoreToScreen();

				// A saved Minimized state is restored as Normal.
				WindowState = GetGuiData().window_state != FormWindowState.Minimized ?
					GetGuiData().window_state : FormWindowState.Normal;

				InitializeToolbarBinder();
				InitializeMenuBinder();
				editorManager.GetLanguageContext(EditorLanguage.GetDefault()).SetLoaded(true);
			}
			catch (Exception)
			{
				error = true;
			}
		}
		else
		{
			error = true;
		}

		if (error)
		{
			DefaultWindowsLayot();
		}

		SyncDockMenus();
	}

	/// <summary>
	/// Moves the form's top-left corner back into the virtual screen. Negative coordinates become
	/// 0, and so does a coordinate past the right or bottom edge. For example, (-50, 3000) with a
	/// bottom of 1080 becomes (0, 3000) and then (0, 0).
	/// </summary>
	private void EnsureRestoreToScreen()
	{
		if (DesktopLocation.X < 0)
		{
			DesktopLocation = new Point(0, DesktopLocation.Y);
		}

		if (DesktopLocation.Y < 0)
		{
			DesktopLocation = new Point(DesktopLocation.X, 0);
		}

		int right = SystemInformation.VirtualScreen.Right;
		int bottom = SystemInformation.VirtualScreen.Bottom;

		if (DesktopLocation.X > right)
		{
			DesktopLocation = new Point(0, DesktopLocation.Y);
		}

		if (DesktopLocation.Y > bottom)
		{
			DesktopLocation = new Point(DesktopLocation.X, 0);
		}
	}

	/// <summary>
	/// First-run or fallback layout. The form is centered, the right and bottom dock areas each
	/// take 0.2, and the tool windows are docked right and bottom before the commands are bound.
	/// </summary>
	private void DefaultWindowsLayot()
	{
		CenterToScreen();
		dockPanel.DockRightPortion = 0.2;
		dockPanel.DockBottomPortion = 0.2;

		navigatorWindow.Show(dockPanel, DockState.DockRight);
		helpContentsWindow.Show(dockPanel, DockState.DockRight);
		errorListWindow.Show(dockPanel, DockState.DockBottom);
		outputWindow.Show(dockPanel, DockState.DockBottom);
		helpWindow.Show(dockPanel, DockState.DockBottom);
		navigatorWindow.Activate();
		InitializeToolbarBinder();
		InitializeMenuBinder();
	}

	public IGuiManager GetStudyHost()
	{
		return mainGuiManager;
	}

	public GuiSettingsStore GetSettingsStore()
	{
		return settingsStore;
	}

	public GUIData GetGuiData()
	{
		return guiData;
	}

	public void SetGuiData(GUIData data)
	{
		guiData = data;
	}

	public Form GetActiveEditorForm()
	{
		// Returns null when the active dock content is not a Form.
		return dockPanel.ActiveContent as Form;
	}

	public void ShowCompileError(StudyID techID, CompileStudyError.ErrorPosition position)
	{
		IStudy tech;
		if (server.TryGet(techID, out tech))
		{
			ShowStudyWindow(tech);
			if (false == position.IsEmpty)
			{
				// ShowStudyWindow has just made this study's editor the active content, which this
				// cast depends on.
				AbcEditor techEditor = (AbcEditor)dockPanel.ActiveContent;

				DocumentPosition serverPosition = new DocumentPosition(position.Line - 1, position.Column - 1);
				if (techEditor.SyntaxEditor.Document.Lines.Count > serverPosition.Line)
				{
					techEditor.SyntaxEditor.Caret.Offset = techEditor.SyntaxEditor.Document.PositionToOffset(serverPosition);
				}
			}
		}
	}

	private void EditorForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		SaveWindowsLayout();
	}

	/// <summary>
	/// When the form is maximized or minimized, RestoreBounds is saved instead of the current
	/// bounds, so the next session gets normal-state bounds. Then the open studies, the dock XML,
	/// the navigator state and the editor settings are stored, and all of guiData is serialized and
	/// saved.
	/// </summary>
	private void SaveWindowsLayout()
	{
		FormWindowState userState = WindowState;
		GetGuiData().window_state = userState;

		if (userState == FormWindowState.Normal)
		{
			GetGuiData().main_form_rect.Size = Size;
			GetGuiData().main_form_rect.Location = Location;
		}
		else
		{
			GetGuiData().main_form_rect.Size = RestoreBounds.Size;
			GetGuiData().main_form_rect.Location = RestoreBounds.Location;
		}

		_SaveOpenStudies();
		MemoryStream stream = new MemoryStream();
		dockPanel.SaveAsXml(stream, Encoding.Unicode);
		GetGuiData().dock_layout = stream.GetBuffer();
		GetGuiData().navigator_nodes = navigatorWindow.SerializeGUI();

		GetGuiData().editor_settings = editorSettings.SerializeAll();

		GetSettingsStore().SetData(GuiSettingsStore.Serialize(GetGuiData()));
		GetSettingsStore().Save();
	}

	/// <summary>
	/// Stores the IDs of the open editors in guiData with BinaryFormatter. _LoadOpenStudies reads
	/// them back and GetContentFromPersistString consumes them.
	/// </summary>
	private void _SaveOpenStudies()
	{
		MemoryStream stream = new MemoryStream();
		IFormatter formatter = new BinaryFormatter();

		List<StudyID> openedStudies = editors.GetOpenStudies().ConvertAll(tech => tech.ID);
		formatter.Serialize(stream, openedStudies);
		GetGuiData().open_studies = stream.GetBuffer();
	}

	/// <summary>
	/// Any failure here, including a null open_studies buffer, propagates to the catch in
	/// LoadWindowsLayout.
	/// </summary>
	private void _LoadOpenStudies()
	{
		IFormatter formatter = new BinaryFormatter();
		MemoryStream stream = new MemoryStream(GetGuiData().open_studies);
		openStudiesToRestore = (List<StudyID>)formatter.Deserialize(stream);
	}

	/// <summary>
	/// Maps a persisted type name to the single existing tool window of that type. Each AbcEditor
	/// entry takes the next saved ID. The cursor advances even when the study no longer exists, in
	/// which case null is returned. An index past the end throws and also yields null. Unknown
	/// strings yield null.
	/// </summary>
	private IDockContent GetContentFromPersistString(String persistString)
	{
		if (persistString == typeof(NavigatorWindow).ToString())
			return navigatorWindow;

		if (persistString == typeof(ErrorListWindow).ToString())
			return errorListWindow;

		if (persistString == typeof(HelpContentsWindow).ToString())
			return helpContentsWindow;

		if (persistString == typeof(HelpWindow).ToString())
			return helpWindow;

		if (persistString == typeof(OutputWindow).ToString())
			return outputWindow;

		if (persistString == typeof(AbcEditor).ToString())
		{
			try
			{
				IStudy tech;
				if (server.TryGet(openStudiesToRestore[restoredStudyIndex++], out tech))
				{
					AbcEditor editor = new AbcEditor(this, tech, server);
					editors.OpenTechStudy(editor);
					return editor;
				}
			}
			catch
			{
				return null;
			}
		}

		return null;
	}

	/// <summary>
	/// Loads the settings store, creates the dock callback and deserializes guiData. On any failure
	/// the stored data is set to null, which sends LoadWindowsLayout down the default path.
	/// </summary>
	internal void LoadDockLayout()
	{
		try
		{
			GetSettingsStore().Load();

			deserializeDockContent = new DeserializeDockContent(GetContentFromPersistString);
			SetGuiData(GuiSettingsStore.Deserialize(GetSettingsStore().GetData()));
		}
		catch
		{
			GetSettingsStore().SetData(null);
		}
	}

	private void outputItem_Click(object sender, EventArgs e)
	{
		if (outputWindow != null)
		{
			ShowDockContent(outputWindow, outputMenuItem.Checked);
		}
	}

	/// <summary>
	/// Sets the label directly, so it must be called on the UI thread.
	/// </summary>
	private void SetStatusText(string statusText)
	{
		statusLabel.Text = statusText;
	}

	/// <summary>
	/// Posts the callback to the UI thread and blocks until it has run; used from the compile
	/// worker thread.
	/// </summary>
	private void InvokeAndWait(StatusTextCallback callback)
	{
		EndInvoke(BeginInvoke(callback));
	}

	private void Status(string status)
	{
		InvokeAndWait(() => statusLabel.Text = status);
	}

	private void optionsMenuItem_Click(object sender, EventArgs e)
	{
		// The dialog receives the settings storages for all languages.
		EditorOptionsDialog dialog = new EditorOptionsDialog(editorSettings.ToArray());
		dialog.ShowDialog(this);
	}

	private void aboutMenuItem_Click(object sender, EventArgs e)
	{
		AboutDialog dialog = new AboutDialog();
		dialog.ShowDialog();
	}

	private void EditorForm_Activated(object sender, EventArgs e)
	{
		// Brings the form back from minimized to the state recorded by EditorForm_SizeChanged.
		if (FormWindowState.Minimized == WindowState)
		{
			WindowState = lastWindowState;
		}

		Invalidate();
	}

	private void EditorForm_SizeChanged(object sender, EventArgs e)
	{
		lastWindowState = WindowState;
	}

	public SemanticParserHost GetStudyChangeHandler()
	{
		return parserHost;
	}

	/// <summary>
	/// Zero shows a single space. Otherwise the label shows the caption followed by the number and
	/// a space, so 3 gives the caption + "3 ".
	/// </summary>
	public void SetStudyCount(int value)
	{
		if (0 == value)
		{
			studyCountLabel.Text = " ";
		}
		else
		{
			studyCountLabel.Text = TechStatistics.EditorErrorCaption + value + " ";
		}
	}

	public void SetErrorCount(int value)
	{
		if (0 == value)
		{
			errorCountLabel.Text = " ";
		}
		else
		{
			errorCountLabel.Text = TechStatistics.EditorWarningsCaption + value + " ";
		}
	}

	public void SetModifiedState(bool value)
	{
		// The label is made visible on every call. false leaves it visible with empty text, while
		// ClearIndicators hides it.
		modifiedLabel.Visible = true;
		if (value)
			modifiedLabel.Text = TechStatistics.EditorTechniqueOutOfDate;
		else
			modifiedLabel.Text = string.Empty;
		modifiedLabel.Invalidate();
	}

	public void SetCompiledState(bool value)
	{
		compiledLabel.Visible = true;
		if (value)
			compiledLabel.Text = TechStatistics.EditorTechniqueCompiled;
		else
			compiledLabel.Text = string.Empty;
		compiledLabel.Invalidate();
	}

	/// <summary>
	/// Explicit interface implementation, reachable only through IStatusIndicators. It blanks both
	/// counts and hides both state labels.
	/// </summary>
	void IStatusIndicators.ClearIndicators()
	{
		SetStudyCount(0);
		SetErrorCount(0);

		modifiedLabel.Visible = false;
		compiledLabel.Visible = false;
	}

	/// <summary>
	/// Appends the actions; Referenced posts the collected list during Load.
	/// </summary>
	public void RegisterPendingActions(IEnumerable<FormCallback> actions)
	{
		pendingActions.AddRange(actions);
	}

	private void howToBeginToolStripMenuItem_Click(object sender, EventArgs e)
	{
		// Opens the help file path through the shell.
		Process.Start(HelpContentsWindow.chmPath);
	}

	private void ViSual2010SutdioToolsClicked(object sender, EventArgs e)
	{
		try
		{
			// Process.Start can return null when no new process is started. Both that case and an
			// exception end in a message box.
			Process process = Process.Start(Utils.SSln2010FullName);

			if (null == process)
			{
				ProductPathInfo.ProductPathInfo.MessageBox("Can't start Visual Studio 2010");
				return;
			}
		}
		catch (Exception ex)
		{
			ProductPathInfo.ProductPathInfo.MessageBox(string.Format("Eror while attempting to run Visual Studio Tools for Applications 2010!\r\n{0}", ex.Message));
		}
	}

	private void Viual2010Expr_Clicked(object sender, EventArgs e)
	{
		try
		{
			Process process = Process.Start(Utils.SSln2010ExprFullName);

			if (null == process)
			{
				ProductPathInfo.ProductPathInfo.MessageBox("Can't start Visual Studio Express");
				return;
			}
		}
		catch (Exception ex)
		{
			ProductPathInfo.ProductPathInfo.MessageBox(string.Format("Eror while attempting to run Visual Studio Express for Desktop 2010!\r\n{0}", ex.Message));
		}
	}

	/// <summary>
	/// Skips the first two entries (Close All and its separator). Every later item, such as the MDI
	/// window entries, gets a placeholder image and the bullet paint handler each time the menu
	/// opens.
	/// </summary>
	private void dropDownOpening(object sender, EventArgs e)
	{
		int iCounter = 0;
		foreach (ToolStripItem item in windowMenu.DropDownItems)
		{
			iCounter++;
			if (iCounter > 2)
			{
				item.Paint += new PaintEventHandler(this.CheckedMenuItem_Paint);
				item.Image = new Bitmap(1, 1);
				item.ImageScaling = ToolStripItemImageScaling.SizeToFit;
			}
		}
	}

	/// <summary>
	/// At low DPI nothing extra is drawn. Otherwise the drop-down arrow image is drawn ScaleX(2)
	/// pixels right of where the drop-down part begins, and ScaleX(5) above the vertical middle.
	/// </summary>
	void newStudySplitButton_Paint(object sender, PaintEventArgs e)
	{
		if (ImageSizeAdjuster.IsLowDpi)
			return;

		e.Graphics.DrawImage(ImageResources.Dropdown,
			new PointF(newStudySplitButton.Width - newStudySplitButton.DropDownButtonWidth + ImageSizeAdjuster.ScaleX(2), newStudySplitButton.Height / 2 - ImageSizeAdjuster.ScaleX(5)));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			// Detaches the study-change handler that the constructor attached.
			server.EChanged -= new TStudyChanged(StudyChanged);
		}
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds the menus, toolbar, status strip and dock panel and wires the form events. Item names
	/// and texts come from Resources.GetString by numeric key, and image sizes are scaled through
	/// ImageSizeAdjuster. The window menu is the MDI window list, and the compile mode combo holds
	/// two sorted entries.
	/// </summary>
	private void InitializeComponent()
	{
		components = new Container();
		mainMenu = new MenuStrip();
		fileMenu = new ToolStripMenuItem();
		newMenuItem = new ToolStripMenuItem();
		newFunctionMenuItem = new ToolStripMenuItem();
		newIndicatorMenuItem = new ToolStripMenuItem();
		newSignalMenuItem = new ToolStripMenuItem();
		openMenuItem = new ToolStripMenuItem();
		closeMenuItem = new ToolStripMenuItem();
		saveMenuItem = new ToolStripMenuItem();
		saveAsMenuItem = new ToolStripMenuItem();
		propertiesMenuItem = new ToolStripMenuItem();
		fileSeparator1 = new ToolStripSeparator();
		importMenuItem = new ToolStripMenuItem();
		exportMenuItem = new ToolStripMenuItem();
		fileSeparator2 = new ToolStripSeparator();
		printMenuItem = new ToolStripMenuItem();
		printPreviewMenuItem = new ToolStripMenuItem();
		pageSetupMenuItem = new ToolStripMenuItem();
		fileSeparator3 = new ToolStripSeparator();
		exitMenuItem = new ToolStripMenuItem();
		editMenu = new ToolStripMenuItem();
		undoMenuItem = new ToolStripMenuItem();
		redoMenuItem = new ToolStripMenuItem();
		editSeparator1 = new ToolStripSeparator();
		cutMenuItem = new ToolStripMenuItem();
		copyMenuItem = new ToolStripMenuItem();
		pasteMenuItem = new ToolStripMenuItem();
		deleteMenuItem = new ToolStripMenuItem();
		selectAllMenuItem = new ToolStripMenuItem();
		editSeparator2 = new ToolStripSeparator();
		editSeparator3 = new ToolStripSeparator();
		findReplaceMenuItem = new ToolStripMenuItem();
		toggleBookmarkMenuItem = new ToolStripMenuItem();
		nextBookmarkMenuItem = new ToolStripMenuItem();
		previousBookmarkMenuItem = new ToolStripMenuItem();
		clearBookmarksMenuItem = new ToolStripMenuItem();
		viewMenu = new ToolStripMenuItem();
		viewToolbarMenuItem = new ToolStripMenuItem();
		viewStatusBarMenuItem = new ToolStripMenuItem();
		viewSeparator = new ToolStripSeparator();
		errorListMenuItem = new ToolStripMenuItem();
		navigatorMenuItem = new ToolStripMenuItem();
		helpContentsMenuItem = new ToolStripMenuItem();
		helpWindowMenuItem = new ToolStripMenuItem();
		outputMenuItem = new ToolStripMenuItem();
		buildMenu = new ToolStripMenuItem();
		compileMenuItem = new ToolStripMenuItem();
		compileAllMenuItem = new ToolStripMenuItem();
		windowMenu = new ToolStripMenuItem();
		closeAllMenuItem = new ToolStripMenuItem();
		windowSeparator = new ToolStripSeparator();
		toolsMenu = new ToolStripMenuItem();
		optionsMenuItem = new ToolStripMenuItem();
		helpMenu = new ToolStripMenuItem();
		gettingStartedMenuItem = new ToolStripMenuItem();
		aboutMenuItem = new ToolStripMenuItem();
		mainToolStrip = new ToolStrip();
		newStudySplitButton = new ToolStripSplitButton();
		newFunctionButtonItem = new ToolStripMenuItem();
		newIndicatorButtonItem = new ToolStripMenuItem();
		newSignalButtonItem = new ToolStripMenuItem();
		openButton = new ToolStripButton();
		saveButton = new ToolStripButton();
		toolSeparator1 = new ToolStripSeparator();
		cutButton = new ToolStripButton();
		copyButton = new ToolStripButton();
		pasteButton = new ToolStripButton();
		deleteButton = new ToolStripButton();
		toolSeparator2 = new ToolStripSeparator();
		undoButton = new ToolStripButton();
		redoButton = new ToolStripButton();
		findButton = new ToolStripButton();
		toolSeparator3 = new ToolStripSeparator();
		compileModeComboBox = new ToolStripComboBox();
		compileButton = new ToolStripButton();
		compileAllButton = new ToolStripButton();
		toolSeparator4 = new ToolStripSeparator();
		visualStudio2010Button = new ToolStripButton();
		visualStudioExpressButton = new ToolStripButton();
		statusStrip = new StatusStrip();
		statusLabel = new ToolStripStatusLabel();
		statusSpacerLabel = new ToolStripStatusLabel();
		studyCountLabel = new ToolStripStatusLabel();
		errorCountLabel = new ToolStripStatusLabel();
		modifiedLabel = new ToolStripStatusLabel();
		compiledLabel = new ToolStripStatusLabel();
		toolTip = new ToolTip(components);
		dockPanel = new DockPanel();
		dockPanel.Theme = new VS2005Theme();
		mainMenu.SuspendLayout();
		mainToolStrip.SuspendLayout();
		statusStrip.SuspendLayout();
		SuspendLayout();
		// 
		// mainMenu
		// 
		mainMenu.BackColor = SystemColors.Control;
		mainMenu.Items.AddRange(new ToolStripItem[] { fileMenu, editMenu, viewMenu, buildMenu, windowMenu, toolsMenu, helpMenu });
		mainMenu.Location = new Point(0, 0);
		mainMenu.MdiWindowListItem = windowMenu;
		mainMenu.Name = Resources.GetString(705136750);
		mainMenu.Size = new Size(785, 24);
		mainMenu.TabIndex = 0;
		mainMenu.Text = Resources.GetString(705136766);
		mainMenu.ImageScalingSize = new Size(ImageSizeAdjuster.ScaleX(24), ImageSizeAdjuster.ScaleY(24));
		// 
		// fileMenu
		// 
		fileMenu.DropDownItems.AddRange(new ToolStripItem[] { newMenuItem, openMenuItem, closeMenuItem, saveMenuItem, saveAsMenuItem, propertiesMenuItem, fileSeparator1, importMenuItem, exportMenuItem, fileSeparator2, printMenuItem, printPreviewMenuItem, pageSetupMenuItem, fileSeparator3, exitMenuItem });
		fileMenu.ImageTransparentColor = SystemColors.ActiveBorder;
		fileMenu.Name = Resources.GetString(705136718);
		fileMenu.Size = new Size(35, 20);
		fileMenu.Text = Resources.GetString(705136722);
		// 
		// newMenuItem
		// 
		newMenuItem.DropDownItems.AddRange(new ToolStripItem[] { newFunctionMenuItem, newIndicatorMenuItem, newSignalMenuItem });
		newMenuItem.Image = ImageResources.NewStudy;
		newMenuItem.Name = Resources.GetString(705136806);
		newMenuItem.ShortcutKeys = Keys.N | Keys.Control;
		newMenuItem.Size = new Size(156, 22);
		newMenuItem.Text = Resources.GetString(705136774);
		// 
		// newFunctionMenuItem
		// 
		newFunctionMenuItem.Name = Resources.GetString(705136792);
		newFunctionMenuItem.Size = new Size(153, 22);
		newFunctionMenuItem.Text = Resources.GetString(705136866);
		// 
		// newIndicatorMenuItem
		// 
		newIndicatorMenuItem.Name = Resources.GetString(705136840);
		newIndicatorMenuItem.Size = new Size(153, 22);
		newIndicatorMenuItem.Text = Resources.GetString(705136851);
		// 
		// newSignalMenuItem
		// 
		newSignalMenuItem.Name = Resources.GetString(705136954);
		newSignalMenuItem.Size = new Size(153, 22);
		newSignalMenuItem.Text = Resources.GetString(705136898);
		// 
		// openMenuItem
		// 
		openMenuItem.Image = ImageResources.Open;
		openMenuItem.ImageTransparentColor = Color.Black;
		openMenuItem.Name = Resources.GetString(705137006);
		openMenuItem.ShortcutKeys = Keys.O | Keys.Control;
		openMenuItem.Size = new Size(156, 22);
		openMenuItem.Text = Resources.GetString(705137010);
		// 
		// closeMenuItem
		// 
		closeMenuItem.Name = Resources.GetString(705136960);
		closeMenuItem.Size = new Size(156, 22);
		closeMenuItem.Text = Resources.GetString(705149778);
		// 
		// saveMenuItem
		// 
		saveMenuItem.Image = ImageResources.Save;
		saveMenuItem.ImageTransparentColor = Color.Black;
		saveMenuItem.Name = Resources.GetString(705137061);
		saveMenuItem.ShortcutKeys = Keys.S | Keys.Control;
		saveMenuItem.Size = new Size(156, 22);
		saveMenuItem.Text = Resources.GetString(705137033);
		// 
		// saveAsMenuItem
		// 
		saveAsMenuItem.Name = Resources.GetString(705137053);
		saveAsMenuItem.Size = new Size(156, 22);
		saveAsMenuItem.Text = Resources.GetString(705137123);
		// 
		// propertiesMenuItem
		// 
		propertiesMenuItem.Image = ImageResources.Properties;
		propertiesMenuItem.Name = Resources.GetString(705137100);
		propertiesMenuItem.Size = new Size(156, 22);
		propertiesMenuItem.Text = Resources.GetString(705137198);
		// 
		// fileSeparator1
		// 
		fileSeparator1.Name = Resources.GetString(705137210);
		fileSeparator1.Size = new Size(153, 6);
		// 
		// importMenuItem
		// 
		importMenuItem.Name = Resources.GetString(705137155);
		importMenuItem.ShortcutKeys = Keys.I | Keys.Control;
		importMenuItem.Size = new Size(156, 22);
		importMenuItem.Text = Resources.GetString(705137249);
		// 
		// exportMenuItem
		// 
		exportMenuItem.Name = Resources.GetString(705137265);
		exportMenuItem.ShortcutKeys = Keys.E | Keys.Control;
		exportMenuItem.Size = new Size(156, 22);
		exportMenuItem.Text = Resources.GetString(705137239);
		// 
		// fileSeparator2
		// 
		fileSeparator2.Name = Resources.GetString(705137319);
		fileSeparator2.Size = new Size(153, 6);
		// 
		// printMenuItem
		// 
		printMenuItem.Image = ImageResources.Print;
		printMenuItem.Name = Resources.GetString(705137288);
		printMenuItem.ShortcutKeys = Keys.P | Keys.Control;
		printMenuItem.Size = new Size(156, 22);
		printMenuItem.Text = Resources.GetString(705137389);
		// 
		// printPreviewMenuItem
		// 
		printPreviewMenuItem.Name = Resources.GetString(705137404);
		printPreviewMenuItem.Size = new Size(156, 22);
		printPreviewMenuItem.Text = Resources.GetString(705137368);
		// 
		// pageSetupMenuItem
		// 
		pageSetupMenuItem.Name = Resources.GetString(705137447);
		pageSetupMenuItem.Size = new Size(156, 22);
		pageSetupMenuItem.Text = Resources.GetString(705137408);
		// 
		// fileSeparator3
		// 
		fileSeparator3.Name = Resources.GetString(705137516);
		fileSeparator3.Size = new Size(153, 6);
		// 
		// exitMenuItem
		// 
		exitMenuItem.Name = Resources.GetString(705137525);
		exitMenuItem.ShortcutKeys = Keys.X | Keys.Alt;
		exitMenuItem.Size = new Size(156, 22);
		exitMenuItem.Text = Resources.GetString(705137497);
		exitMenuItem.Click += new EventHandler(ExitToolStripMenuItem_Click);
		// 
		// editMenu
		// 
		editMenu.DropDownItems.AddRange(new ToolStripItem[] { undoMenuItem, redoMenuItem, editSeparator1, cutMenuItem, copyMenuItem, pasteMenuItem, deleteMenuItem, selectAllMenuItem, editSeparator2, findReplaceMenuItem, editSeparator3, toggleBookmarkMenuItem, nextBookmarkMenuItem, previousBookmarkMenuItem, clearBookmarksMenuItem });
		editMenu.Name = Resources.GetString(705137581);
		editMenu.Size = new Size(37, 20);
		editMenu.Text = Resources.GetString(705137585);
		// 
		// undoMenuItem
		// 
		undoMenuItem.Image = ImageResources.Undo;
		undoMenuItem.Name = Resources.GetString(705137541);
		undoMenuItem.ShortcutKeys = Keys.Z | Keys.Control;
		undoMenuItem.Size = new Size(186, 22);
		undoMenuItem.Text = Resources.GetString(705144345);
		// 
		// redoMenuItem
		// 
		redoMenuItem.Image = ImageResources.Redo;
		redoMenuItem.Name = Resources.GetString(705137641);
		redoMenuItem.ShortcutKeys = Keys.Y | Keys.Control;
		redoMenuItem.Size = new Size(186, 22);
		redoMenuItem.Text = Resources.GetString(705146709);
		// 
		// editSeparator1
		// 
		editSeparator1.Name = Resources.GetString(705137613);
		editSeparator1.Size = new Size(183, 6);
		// 
		// cutMenuItem
		// 
		cutMenuItem.Image = ImageResources.Cut;
		cutMenuItem.Name = Resources.GetString(705137622);
		cutMenuItem.ShortcutKeys = Keys.X | Keys.Control;
		cutMenuItem.Size = new Size(186, 22);
		cutMenuItem.Text = Resources.GetString(705148035);
		// 
		// copyMenuItem
		// 
		copyMenuItem.Image = ImageResources.Copy;
		copyMenuItem.Name = Resources.GetString(705137721);
		copyMenuItem.ShortcutKeys = Keys.C | Keys.Control;
		copyMenuItem.Size = new Size(186, 22);
		copyMenuItem.Text = Resources.GetString(705147943);
		// 
		// pasteMenuItem
		// 
		pasteMenuItem.Image = ImageResources.Paste;
		pasteMenuItem.Name = Resources.GetString(705137693);
		pasteMenuItem.ShortcutKeys = Keys.V | Keys.Control;
		pasteMenuItem.Size = new Size(186, 22);
		pasteMenuItem.Text = Resources.GetString(705146213);
		// 
		// deleteMenuItem
		// 
		deleteMenuItem.Image = ImageResources.Delete;
		deleteMenuItem.Name = Resources.GetString(705137762);
		deleteMenuItem.ShortcutKeys = Keys.Delete;
		deleteMenuItem.Size = new Size(186, 22);
		deleteMenuItem.Text = Resources.GetString(705148224);
		// 
		// selectAllMenuItem
		// 
		selectAllMenuItem.Name = Resources.GetString(705137728);
		selectAllMenuItem.ShortcutKeys = Keys.A | Keys.Control;
		selectAllMenuItem.Size = new Size(186, 22);
		selectAllMenuItem.Text = Resources.GetString(705138781);
		// 
		// editSeparator2
		// 
		editSeparator2.Name = Resources.GetString(705137825);
		editSeparator2.Size = new Size(183, 6);
		// 
		// editSeparator3
		// 
		editSeparator3.Name = Resources.GetString(705137802);
		editSeparator3.Size = new Size(183, 6);
		// 
		// findReplaceMenuItem
		// 
		findReplaceMenuItem.Image = ImageResources.Find;
		findReplaceMenuItem.Name = Resources.GetString(705137811);
		findReplaceMenuItem.ShortcutKeys = Keys.F | Keys.Control;
		findReplaceMenuItem.Size = new Size(186, 22);
		findReplaceMenuItem.Text = Resources.GetString(705137911);
		// 
		// toggleBookmarkMenuItem
		// 
		toggleBookmarkMenuItem.Name = Resources.GetString(705137885);
		toggleBookmarkMenuItem.ShortcutKeys = Keys.F2 | Keys.Control;
		toggleBookmarkMenuItem.Size = new Size(186, 22);
		toggleBookmarkMenuItem.Text = Resources.GetString(705137979);
		// 
		// nextBookmarkMenuItem
		// 
		nextBookmarkMenuItem.Name = Resources.GetString(705137921);
		nextBookmarkMenuItem.ShortcutKeys = Keys.F2;
		nextBookmarkMenuItem.Size = new Size(186, 22);
		nextBookmarkMenuItem.Text = Resources.GetString(705138045);
		// 
		// previousBookmarkMenuItem
		// 
		previousBookmarkMenuItem.Name = Resources.GetString(705137993);
		previousBookmarkMenuItem.ShortcutKeys = Keys.F2 | Keys.Shift;
		previousBookmarkMenuItem.Size = new Size(186, 22);
		previousBookmarkMenuItem.Text = Resources.GetString(705138085);
		// 
		// clearBookmarksMenuItem
		// 
		clearBookmarksMenuItem.Name = Resources.GetString(705138061);
		clearBookmarksMenuItem.ShortcutKeys = Keys.F2 | Keys.Shift | Keys.Control;
		clearBookmarksMenuItem.Size = new Size(186, 22);
		clearBookmarksMenuItem.Text = Resources.GetString(705138154);
		// 
		// viewMenu
		// 
		viewMenu.DropDown = new ContextMenuStrip();
		viewMenu.DropDown.Items.AddRange(new ToolStripItem[] { viewToolbarMenuItem, viewStatusBarMenuItem, viewSeparator, errorListMenuItem, navigatorMenuItem, helpContentsMenuItem, helpWindowMenuItem, outputMenuItem });
		viewMenu.Name = Resources.GetString(705138160);
		viewMenu.Size = new Size(41, 20);
		viewMenu.Text = Resources.GetString(705138132);
		((ContextMenuStrip)viewMenu.DropDown).ImageScalingSize = new Size(ImageSizeAdjuster.ScaleX(16), ImageSizeAdjuster.ScaleY(16));
		((ContextMenuStrip)viewMenu.DropDown).ShowCheckMargin = false;
		((ContextMenuStrip)viewMenu.DropDown).ShowImageMargin = true;
		// 
		// viewToolbarMenuItem
		// 
		viewToolbarMenuItem.Checked = true;
		viewToolbarMenuItem.Image = new Bitmap(1, 1);
		viewToolbarMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		viewToolbarMenuItem.CheckOnClick = true;
		viewToolbarMenuItem.CheckState = CheckState.Checked;
		viewToolbarMenuItem.Name = Resources.GetString(705138216);
		viewToolbarMenuItem.Size = new Size(161, 22);
		viewToolbarMenuItem.Text = Resources.GetString(705138191);
		viewToolbarMenuItem.Click += new EventHandler(viewToolsMenuItem_Click);
		viewToolbarMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// viewStatusBarMenuItem
		// 
		viewStatusBarMenuItem.Checked = true;
		viewStatusBarMenuItem.Image = new Bitmap(1, 1);
		viewStatusBarMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		viewStatusBarMenuItem.CheckOnClick = true;
		viewStatusBarMenuItem.CheckState = CheckState.Checked;
		viewStatusBarMenuItem.Name = Resources.GetString(705138206);
		viewStatusBarMenuItem.Size = new Size(161, 22);
		viewStatusBarMenuItem.Text = Resources.GetString(705138303);
		viewStatusBarMenuItem.Click += new EventHandler(viewStatusMenuItem_Click);
		viewStatusBarMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// viewSeparator
		// 
		viewSeparator.Name = Resources.GetString(705138249);
		viewSeparator.Size = new Size(158, 6);
		// 
		// errorListMenuItem
		// 
		errorListMenuItem.Checked = true;
		errorListMenuItem.Image = new Bitmap(1, 1);
		errorListMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		errorListMenuItem.CheckOnClick = true;
		errorListMenuItem.CheckState = CheckState.Checked;
		errorListMenuItem.Name = Resources.GetString(705138259);
		errorListMenuItem.Size = new Size(161, 22);
		errorListMenuItem.Text = Resources.GetString(705138316);
		errorListMenuItem.Click += new EventHandler(errorListItem_Click);
		errorListMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// navigatorMenuItem
		// 
		navigatorMenuItem.Checked = true;
		navigatorMenuItem.Image = new Bitmap(1, 1);
		navigatorMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		navigatorMenuItem.CheckOnClick = true;
		navigatorMenuItem.CheckState = CheckState.Checked;
		navigatorMenuItem.Name = Resources.GetString(705138333);
		navigatorMenuItem.Size = new Size(161, 22);
		navigatorMenuItem.Text = Resources.GetString(705138430);
		navigatorMenuItem.Click += new EventHandler(navigatorItem_Click);
		navigatorMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// helpContentsMenuItem
		// 
		helpContentsMenuItem.Checked = true;
		helpContentsMenuItem.Image = new Bitmap(1, 1);
		helpContentsMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		helpContentsMenuItem.CheckOnClick = true;
		helpContentsMenuItem.CheckState = CheckState.Checked;
		helpContentsMenuItem.Name = Resources.GetString(705138382);
		helpContentsMenuItem.Size = new Size(161, 22);
		helpContentsMenuItem.Text = Resources.GetString(705138469);
		helpContentsMenuItem.Click += new EventHandler(contentsItem_Click);
		helpContentsMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// helpWindowMenuItem
		// 
		helpWindowMenuItem.Checked = true;
		helpWindowMenuItem.Image = new Bitmap(1, 1);
		helpWindowMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		helpWindowMenuItem.CheckOnClick = true;
		helpWindowMenuItem.CheckState = CheckState.Checked;
		helpWindowMenuItem.Name = Resources.GetString(705138445);
		helpWindowMenuItem.Size = new Size(161, 22);
		helpWindowMenuItem.Text = Resources.GetString(705138540);
		helpWindowMenuItem.Click += new EventHandler(indexItem_Click);
		helpWindowMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// outputMenuItem
		// 
		outputMenuItem.Checked = true;
		outputMenuItem.Image = new Bitmap(1, 1);
		outputMenuItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
		outputMenuItem.CheckOnClick = true;
		outputMenuItem.CheckState = CheckState.Checked;
		outputMenuItem.Name = Resources.GetString(705138531);
		outputMenuItem.Size = new Size(161, 22);
		outputMenuItem.Text = Resources.GetString(705138527);
		outputMenuItem.Click += new EventHandler(outputItem_Click);
		outputMenuItem.Paint += new PaintEventHandler(CheckedMenuItem_Paint);
		// 
		// buildMenu
		// 
		buildMenu.DropDownItems.AddRange(new ToolStripItem[] { compileMenuItem, compileAllMenuItem });
		buildMenu.Name = Resources.GetString(705138603);
		buildMenu.Size = new Size(56, 20);
		buildMenu.Text = Resources.GetString(705138570);
		// 
		// compileMenuItem
		// 
		compileMenuItem.Image = ImageResources.Compile;
		compileMenuItem.Name = Resources.GetString(705138585);
		compileMenuItem.ShortcutKeys = Keys.F7;
		compileMenuItem.Size = new Size(180, 22);
		compileMenuItem.Text = Resources.GetString(705147038);
		// 
		// compileAllMenuItem
		// 
		compileAllMenuItem.Image = ImageResources.CompileAll;
		compileAllMenuItem.Name = Resources.GetString(705138663);
		compileAllMenuItem.ShortcutKeys = Keys.F7 | Keys.Control;
		compileAllMenuItem.Size = new Size(180, 22);
		compileAllMenuItem.Text = Resources.GetString(705138634);
		// 
		// windowMenu
		// 
		windowMenu.DropDown = new ContextMenuStrip();
		windowMenu.DropDown.Items.AddRange(new ToolStripItem[] { closeAllMenuItem, windowSeparator });
		windowMenu.Name = Resources.GetString(705138646);
		windowMenu.Size = new Size(62, 20);
		windowMenu.Text = Resources.GetString(705134645);
		((ContextMenuStrip)windowMenu.DropDown).ImageScalingSize = new Size(ImageSizeAdjuster.ScaleX(16), ImageSizeAdjuster.ScaleY(16));
		((ContextMenuStrip)windowMenu.DropDown).ShowCheckMargin = false;
		((ContextMenuStrip)windowMenu.DropDown).ShowImageMargin = true;
		windowMenu.DropDownOpening += new EventHandler(dropDownOpening);
		// 
		// closeAllMenuItem
		// 
		closeAllMenuItem.Name = Resources.GetString(705134596);
		closeAllMenuItem.Size = new Size(114, 22);
		closeAllMenuItem.Text = Resources.GetString(705134692);
		closeAllMenuItem.Click += new EventHandler(CloseAllWindowsHandler);
		// 
		// windowSeparator
		// 
		windowSeparator.Name = Resources.GetString(705134709);
		windowSeparator.Size = new Size(111, 6);
		// 
		// toolsMenu
		// 
		toolsMenu.DropDownItems.AddRange(new ToolStripItem[] { optionsMenuItem });
		toolsMenu.Name = Resources.GetString(705134686);
		toolsMenu.Size = new Size(39, 20);
		toolsMenu.Text = Resources.GetString(705134754);
		// 
		// optionsMenuItem
		// 
		optionsMenuItem.Name = Resources.GetString(705134773);
		optionsMenuItem.Size = new Size(142, 22);
		optionsMenuItem.Text = Resources.GetString(705134738);
		optionsMenuItem.Click += new EventHandler(optionsMenuItem_Click);
		// 
		// helpMenu
		// 
		helpMenu.DropDownItems.AddRange(new ToolStripItem[] { gettingStartedMenuItem, aboutMenuItem });
		helpMenu.Name = Resources.GetString(705134847);
		helpMenu.Size = new Size(40, 20);
		helpMenu.Text = Resources.GetString(705134787);
		// 
		// gettingStartedMenuItem
		// 
		gettingStartedMenuItem.Name = Resources.GetString(705134807);
		gettingStartedMenuItem.Size = new Size(240, 22);
		gettingStartedMenuItem.Text = Resources.GetString(705134859);
		gettingStartedMenuItem.Click += new EventHandler(howToBeginToolStripMenuItem_Click);
		// 
		// aboutMenuItem
		// 
		aboutMenuItem.Image = ImageResources.About;
		aboutMenuItem.Name = Resources.GetString(705134953);
		aboutMenuItem.Size = new Size(240, 22);
		aboutMenuItem.Text = Resources.GetString(705134926);
		aboutMenuItem.Click += new EventHandler(aboutMenuItem_Click);
		// 
		// mainToolStrip
		// 
		mainToolStrip.ImageScalingSize = new Size(ImageSizeAdjuster.ScaleX(24), ImageSizeAdjuster.ScaleY(24));
		mainToolStrip.BackColor = SystemColors.Control;
		mainToolStrip.Items.AddRange(new ToolStripItem[] { newStudySplitButton, openButton, saveButton, toolSeparator1, cutButton, copyButton, pasteButton, deleteButton, toolSeparator2, undoButton, redoButton, findButton, toolSeparator3, compileModeComboBox, compileButton, compileAllButton, toolSeparator4, visualStudio2010Button, visualStudioExpressButton });
		mainToolStrip.Location = new Point(0, 24);
		mainToolStrip.Name = Resources.GetString(705135012);
		mainToolStrip.Size = new Size(785, 25);
		mainToolStrip.TabIndex = 1;
		mainToolStrip.Text = Resources.GetString(705135028);
		// 
		// newStudySplitButton
		// 
		newStudySplitButton.AutoToolTip = false;
		newStudySplitButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		newStudySplitButton.DropDownButtonWidth = ImageSizeAdjuster.ScaleX(12);
		newStudySplitButton.DropDownItems.AddRange(new ToolStripItem[] { newFunctionButtonItem, newIndicatorButtonItem, newSignalButtonItem });
		newStudySplitButton.Image = ImageResources.NewStudy;
		newStudySplitButton.ImageTransparentColor = Color.Black;
		newStudySplitButton.Name = Resources.GetString(705134980);
		newStudySplitButton.Size = new Size(36, 22);
		newStudySplitButton.Text = Resources.GetString(705134995);
		newStudySplitButton.ToolTipText = Resources.GetString(705134995);
		newStudySplitButton.Paint += new PaintEventHandler(newStudySplitButton_Paint);
		// 
		// newFunctionButtonItem
		// 
		newFunctionButtonItem.Name = Resources.GetString(705135075);
		newFunctionButtonItem.Size = new Size(153, 22);
		newFunctionButtonItem.Text = Resources.GetString(705136866);
		// 
		// newIndicatorButtonItem
		// 
		newIndicatorButtonItem.Name = Resources.GetString(705135041);
		newIndicatorButtonItem.Size = new Size(153, 22);
		newIndicatorButtonItem.Text = Resources.GetString(705136851);
		// 
		// newSignalButtonItem
		// 
		newSignalButtonItem.Name = Resources.GetString(705135136);
		newSignalButtonItem.Size = new Size(153, 22);
		newSignalButtonItem.Text = Resources.GetString(705136898);
		// 
		// openButton
		// 
		openButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		openButton.Image = ImageResources.Open;
		openButton.ImageTransparentColor = Color.Black;
		openButton.Name = Resources.GetString(705135108);
		openButton.Size = new Size(23, 22);
		openButton.Text = Resources.GetString(705135214);
		// 
		// saveButton
		// 
		saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		saveButton.Image = ImageResources.Save;
		saveButton.ImageTransparentColor = Color.Black;
		saveButton.Name = Resources.GetString(705135201);
		saveButton.Size = new Size(23, 22);
		saveButton.Text = Resources.GetString(705142884);
		// 
		// toolSeparator1
		// 
		toolSeparator1.Name = Resources.GetString(705135179);
		toolSeparator1.Size = new Size(6, 25);
		// 
		// cutButton
		// 
		cutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		cutButton.Image = ImageResources.Cut;
		cutButton.ImageTransparentColor = Color.Magenta;
		cutButton.Name = Resources.GetString(705135277);
		cutButton.Size = new Size(23, 22);
		cutButton.Text = Resources.GetString(705148035);
		// 
		// copyButton
		// 
		copyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		copyButton.Image = ImageResources.Copy;
		copyButton.ImageTransparentColor = Color.Magenta;
		copyButton.Name = Resources.GetString(705135286);
		copyButton.Size = new Size(23, 22);
		copyButton.Text = Resources.GetString(705147943);
		// 
		// pasteButton
		// 
		pasteButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		pasteButton.Image = ImageResources.Paste;
		pasteButton.ImageTransparentColor = Color.Magenta;
		pasteButton.Name = Resources.GetString(705135256);
		pasteButton.Size = new Size(23, 22);
		pasteButton.Text = Resources.GetString(705146213);
		// 
		// deleteButton
		// 
		deleteButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		deleteButton.Image = ImageResources.Delete;
		deleteButton.ImageTransparentColor = Color.Magenta;
		deleteButton.Name = Resources.GetString(705135331);
		deleteButton.Size = new Size(23, 22);
		deleteButton.Text = Resources.GetString(705148224);
		// 
		// toolSeparator2
		// 
		toolSeparator2.Name = Resources.GetString(705135303);
		toolSeparator2.Size = new Size(6, 25);
		// 
		// undoButton
		// 
		undoButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		undoButton.Image = ImageResources.Undo;
		undoButton.ImageTransparentColor = Color.Magenta;
		undoButton.Name = Resources.GetString(705135401);
		undoButton.Size = new Size(23, 22);
		undoButton.Text = Resources.GetString(705144345);
		// 
		// redoButton
		// 
		redoButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		redoButton.Image = ImageResources.Redo;
		redoButton.ImageTransparentColor = Color.Magenta;
		redoButton.Name = Resources.GetString(705135411);
		redoButton.Size = new Size(23, 22);
		redoButton.Text = Resources.GetString(705146709);
		// 
		// findButton
		// 
		findButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		findButton.Image = ImageResources.Find;
		findButton.ImageTransparentColor = Color.Magenta;
		findButton.Name = Resources.GetString(705135381);
		findButton.Size = new Size(23, 22);
		findButton.Text = Resources.GetString(705135487);
		// 
		// toolSeparator3
		// 
		toolSeparator3.Name = Resources.GetString(705135474);
		toolSeparator3.Size = new Size(6, 25);
		// 
		// compileModeComboBox
		// 
		compileModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
		compileModeComboBox.Items.AddRange(new object[] { Resources.GetString(705135444), Resources.GetString(705135528) });
		compileModeComboBox.Name = Resources.GetString(705135550);
		compileModeComboBox.Size = new Size(80, 25);
		compileModeComboBox.Sorted = true;
		compileModeComboBox.FlatStyle = FlatStyle.Standard;
		// 
		// compileButton
		// 
		compileButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		compileButton.Image = ImageResources.Compile;
		compileButton.ImageTransparentColor = Color.Magenta;
		compileButton.Name = Resources.GetString(705135489);
		compileButton.Size = new Size(23, 22);
		compileButton.Text = Resources.GetString(705147038);
		compileButton.ToolTipText = Resources.GetString(705135590);
		// 
		// compileAllButton
		// 
		compileAllButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		compileAllButton.Image = ImageResources.CompileAll;
		compileAllButton.ImageTransparentColor = Color.Magenta;
		compileAllButton.Name = Resources.GetString(705135556);
		compileAllButton.Size = new Size(23, 22);
		compileAllButton.Text = Resources.GetString(705135652);
		compileAllButton.ToolTipText = Resources.GetString(705135670);
		// 
		// toolSeparator4
		// 
		toolSeparator4.Name = Resources.GetString(705135632);
		toolSeparator4.Size = new Size(6, 25);
		// 
		// visualStudio2010Button
		// 
		visualStudio2010Button.DisplayStyle = ToolStripItemDisplayStyle.Image;
		visualStudio2010Button.Image = ImageResources.VisualStudio2010;
		visualStudio2010Button.ImageTransparentColor = Color.White;
		visualStudio2010Button.Name = Resources.GetString(705135738);
		visualStudio2010Button.Size = new Size(23, 22);
		visualStudio2010Button.Text = Resources.GetString(705135685);
		visualStudio2010Button.Click += new EventHandler(ViSual2010SutdioToolsClicked);
		// 
		// visualStudioExpressButton
		// 
		visualStudioExpressButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
		visualStudioExpressButton.Image = ImageResources.VisualStudioExpress;
		visualStudioExpressButton.ImageTransparentColor = Color.White;
		visualStudioExpressButton.Name = Resources.GetString(705135698);
		visualStudioExpressButton.Size = new Size(23, 22);
		visualStudioExpressButton.Text = Resources.GetString(705135801);
		visualStudioExpressButton.Click += new EventHandler(Viual2010Expr_Clicked);
		// 
		// statusStrip
		// 
		statusStrip.AutoSize = false;
		statusStrip.GripStyle = ToolStripGripStyle.Visible;
		statusStrip.Items.AddRange(new ToolStripItem[] { statusLabel, statusSpacerLabel, studyCountLabel, errorCountLabel, modifiedLabel, compiledLabel });
		statusStrip.Location = new Point(0, 466);
		statusStrip.Name = Resources.GetString(705135774);
		statusStrip.Size = new Size(785, 22);
		statusStrip.TabIndex = 2;
		statusStrip.Text = Resources.GetString(705135848);
		// 
		// statusLabel
		// 
		statusLabel.DisplayStyle = ToolStripItemDisplayStyle.Text;
		statusLabel.Name = Resources.GetString(705135866);
		statusLabel.Size = new Size(38, 17);
		statusLabel.Text = Resources.GetString(705135837);
		// 
		// statusSpacerLabel
		// 
		statusSpacerLabel.Name = Resources.GetString(705135825);
		statusSpacerLabel.Size = new Size(0, 17);
		// 
		// studyCountLabel
		// 
		studyCountLabel.Name = Resources.GetString(705135925);
		studyCountLabel.Size = new Size(610, 17);
		studyCountLabel.Spring = true;
		studyCountLabel.Text = Resources.GetString(705135873);
		studyCountLabel.TextAlign = ContentAlignment.MiddleRight;
		// 
		// errorCountLabel
		// 
		errorCountLabel.Name = Resources.GetString(705135894);
		errorCountLabel.Size = new Size(22, 17);
		errorCountLabel.Text = Resources.GetString(705135996);
		errorCountLabel.TextAlign = ContentAlignment.MiddleRight;
		// 
		// modifiedLabel
		// 
		modifiedLabel.AutoSize = false;
		modifiedLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		modifiedLabel.Name = Resources.GetString(705135990);
		modifiedLabel.Size = new Size(ImageSizeAdjuster.ScaleX(43), ImageSizeAdjuster.ScaleY(17));
		modifiedLabel.Text = Resources.GetString(705135960);
		// 
		// compiledLabel
		// 
		compiledLabel.AutoSize = false;
		compiledLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
		compiledLabel.Name = Resources.GetString(705136044);
		compiledLabel.Size = new Size(ImageSizeAdjuster.ScaleX(57), ImageSizeAdjuster.ScaleY(17));
		compiledLabel.Text = Resources.GetString(705136050);
		// 
		// dockPanel
		// 
		dockPanel.ActiveAutoHideContent = null;
		dockPanel.Dock = DockStyle.Fill;
		dockPanel.DockRightPortion = 0.75;
		dockPanel.DockTopPortion = 0.15;
		dockPanel.Location = new Point(0, 49);
		dockPanel.Name = Resources.GetString(705136001);
		dockPanel.Size = new Size(785, 417);
		dockPanel.TabIndex = 4;
		// 
		// MainForm
		// 
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(785, 488);
		Controls.Add(dockPanel);
		Controls.Add(statusStrip);
		Controls.Add(mainToolStrip);
		Controls.Add(mainMenu);
		Icon = TechStatistics.MainIcon;
		IsMdiContainer = true;
		MainMenuStrip = mainMenu;
		Name = Resources.GetString(705136104);
		Text = Resources.GetString(705136127);
		Activated += new EventHandler(EditorForm_Activated);
		FormClosing += new FormClosingEventHandler(EditorForm_FormClosing);
		FormClosed += new FormClosedEventHandler(EditorForm_FormClosed);
		Load += new EventHandler(EditorForm_Load);
		SizeChanged += new EventHandler(EditorForm_SizeChanged);
		mainMenu.ResumeLayout(false);
		mainMenu.PerformLayout();
		mainToolStrip.ResumeLayout(false);
		mainToolStrip.PerformLayout();
		statusStrip.ResumeLayout(false);
		statusStrip.PerformLayout();
		ResumeLayout(false);
		PerformLayout();
	}
}
