// The editor's window frame: the interfaces the main form offers its windows, the commands of
// menus and tool bar with their binders, the dock-window bases and the small dialogs.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Aga.Controls.Tree;
using PowerLanguage.Common;
using PowerLanguage.Editor.persist;
using WeifenLuo.WinFormsUI.Docking;

/// <summary>What the main form offers the tool windows.</summary>
internal interface HostContext
{
    void SyncDockMenus();
    void ShowStudyWindow(IStudy tech);
    void CloseStudies(List<IStudy> techs);
    IEditorManager GetStudyWorkspace();
    GUIData GetGuiData();
}

internal interface ICursorPosition
{
    void ShowCompileError(StudyID techID, CompileStudyError.ErrorPosition position);
}

internal interface IStatusIndicators
{
    void SetStudyCount(int value);
    void SetErrorCount(int value);
    void SetModifiedState(bool value);
    void SetCompiledState(bool value);
    void ClearIndicators();
}

internal interface IStudyCommands
{
    IStudy CreateStudy(string techName, StudyType type, StudyLanguage codeLanguage);
    void OpenStudy(StudyID techID);
    void CloseStudies(List<IStudy> techs);
    void CompileStudies();
    void CompileAllStudies();
}

internal interface IEditorMainForm : HostContext, ICursorPosition { }

internal interface IDockablePanel
{
    bool CheckNodePath(TreeNodeAdv node, string _new_label);
}

/// <summary>The study an editor window shows.</summary>
internal interface ActiveStudy
{
    IStudy GetStudy();
}

internal enum EditorCommand
{
    NewStudy, NewFunction, NewIndicator, NewSignal, OpenTechnique, SaveTechnique, SaveAsTechnique, CloseTechnique,
    FindAndReplace, ToggleBookMark, NextBookMark, PrevBookMark, ClearBookMark,
    Undo, Redo, Cut, Copy, Paste, Delete, SelectAll,
    Compile, CompileAll, Print, PrintPreview, PageSetup, Properties, Import, Export,
}

/// <summary>A window or form that carries out commands.</summary>
internal interface ICommandTarget
{
    bool CanExecute(EditorCommand command);
    void Execute(EditorCommand command);
}

internal enum FocusEventType { ACTIVE_STUDY }

/// <summary>Calls the handlers registered for a kind of focus change.</summary>
internal sealed class FocusChangeHandler
{
    private readonly Dictionary<FocusEventType, List<Action<object>>> handlers = new Dictionary<FocusEventType, List<Action<object>>>();

    public void Register(FocusEventType type, Action<object> handler)
    {
        List<Action<object>> list;
        if (!handlers.TryGetValue(type, out list)) handlers[type] = list = new List<Action<object>>();
        list.Add(handler);
    }

    public void Raise(FocusEventType type, object data)
    {
        List<Action<object>> list;
        if (handlers.TryGetValue(type, out list)) foreach (Action<object> h in list.ToArray()) h(data);
    }
}

/// <summary>Commands of the active document window, and focus changes.</summary>
internal interface IGuiManager : ICommandTarget
{
    FocusChangeHandler DocumentSelectionChanged();
}

/// <summary>Routes editing commands to the active document window.</summary>
internal sealed class GuiManager : IGuiManager
{
    private readonly FocusChangeHandler selectionChanged = new FocusChangeHandler();

    public ICommandTarget ActiveTarget { get; private set; }

    public FocusChangeHandler DocumentSelectionChanged() { return selectionChanged; }

    public void SetActive(ICommandTarget target)
    {
        if (ReferenceEquals(target, ActiveTarget)) return;
        ActiveTarget = target;
        selectionChanged.Raise(FocusEventType.ACTIVE_STUDY, target);
    }

    public bool CanExecute(EditorCommand command) { return ActiveTarget != null && ActiveTarget.CanExecute(command); }

    public void Execute(EditorCommand command) { if (CanExecute(command)) ActiveTarget.Execute(command); }
}

/// <summary>Commands the main form carries out itself (new, open, compile, import, export).</summary>
internal interface IMainFormGuiManager : ICommandTarget { }

internal sealed class GuiManagerProvider
{
    private readonly IMainFormGuiManager manager;
    public GuiManagerProvider(MainForm form) { manager = new MainFormCommands(form); }
    public IMainFormGuiManager GetGuiManager() { return manager; }
}

/// <summary>Binds menu items to commands: a click runs the command, opening the menu updates Enabled.</summary>
internal class MenuCommandBinder
{
    protected readonly IGuiManager documents;
    protected readonly IMainFormGuiManager main;
    protected readonly Dictionary<ToolStripItem, EditorCommand> bound = new Dictionary<ToolStripItem, EditorCommand>();

    public MenuCommandBinder(IGuiManager documents, IMainFormGuiManager main, MenuStrip menu) : this(documents, main)
    {
        foreach (ToolStripItem top in menu.Items)
        {
            ToolStripMenuItem item = top as ToolStripMenuItem;
            if (item != null) item.DropDownOpening += (s, e) => UpdateStates();
        }
    }

    protected MenuCommandBinder(IGuiManager documents, IMainFormGuiManager main)
    {
        this.documents = documents;
        this.main = main;
    }

    public void Bind(ToolStripItem item, EditorCommand command)
    {
        bound[item] = command;
        ToolStripSplitButton split = item as ToolStripSplitButton;
        if (split != null) split.ButtonClick += (s, e) => Run(command);
        else if (!(item is ToolStripMenuItem) || ((ToolStripMenuItem)item).DropDownItems.Count == 0) item.Click += (s, e) => Run(command);
    }

    private ICommandTarget TargetOf(EditorCommand command) { return main.CanExecute(command) ? (ICommandTarget)main : documents; }

    public void Run(EditorCommand command)
    {
        ICommandTarget target = TargetOf(command);
        if (target.CanExecute(command)) target.Execute(command);
    }

    public void UpdateStates()
    {
        foreach (KeyValuePair<ToolStripItem, EditorCommand> pair in bound) pair.Key.Enabled = TargetOf(pair.Value).CanExecute(pair.Value);
    }
}

/// <summary>Binds tool-bar buttons to commands; their states follow the application's idle time.</summary>
internal sealed class ToolbarCommandBinder : MenuCommandBinder
{
    public ToolbarCommandBinder(IGuiManager documents, IMainFormGuiManager main) : base(documents, main)
    {
        Application.Idle += (s, e) => UpdateStates();
    }
}

/// <summary>Base of the editor's dock windows.</summary>
internal class DockableWindow : DockContent
{
    protected readonly MainForm mainForm;

    /// <summary>Tool windows hide when closed, so the View menu can show them again.</summary>
    public DockableWindow() { HideOnClose = true; }

    public DockableWindow(MainForm mainForm) : this() { this.mainForm = mainForm; }
}

internal class ResourceHolderBase : DockableWindow { }

/// <summary>Initialises the name replacement used when study text is renamed (nothing to prepare here).</summary>
internal static class StringReplacer
{
    public static bool Initialized { get; private set; }
    public static void Initialize() { Initialized = true; }

    /// <summary>Renames a study in its own code.</summary>
    public static string ReplaceName(string text, string oldName, string newName) { return UiHelper.ReplaceDelimited(text, oldName, newName); }
}

/// <summary>Thrown when the user drops an action after a question.</summary>
internal class ExceptionDroppedByUser : ApplicationException { }

/// <summary>The language new studies are written in; the last one chosen in the study dialog.</summary>
internal static class LanguageSettings
{
    private static StudyLanguage s_default = StudyLanguage.CS;
    public static StudyLanguage GetDefaultLanguage() { return s_default; }
    public static void SetDefaultLanguage(StudyLanguage language) { s_default = language; }
}

/// <summary>Read-only text box of the output window.</summary>
internal sealed class LogTextBox : TextBox
{
    public void AppendLines(string[] lines)
    {
        foreach (string line in lines) AppendText(line + Environment.NewLine);
    }
}

/// <summary>Modal box shown while a compile runs; ForceClose may be called from any thread.</summary>
internal sealed class CompileProgressDialog : Form
{
    private bool closeRequested;

    public CompileProgressDialog()
    {
        Text = TechStatistics.EditorCompilingStatus;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        ControlBox = false;
        StartPosition = FormStartPosition.CenterParent;
        Size = new Size(ImageSizeAdjuster.ScaleX(300), ImageSizeAdjuster.ScaleY(90));
        Controls.Add(new ProgressBar { Style = ProgressBarStyle.Marquee, Dock = DockStyle.Fill });
        Shown += (s, e) => { if (closeRequested) Close(); };
    }

    public void ForceClose()
    {
        if (IsHandleCreated) BeginInvoke(new MethodInvoker(Close));
        else closeRequested = true;
    }
}

/// <summary>Edits the editor settings of each language (the font of the code view).</summary>
internal sealed class EditorOptionsDialog : Form
{
    public EditorOptionsDialog(EditorSettingsStorage[] settings)
    {
        Text = "Options";
        StartPosition = FormStartPosition.CenterParent;
        var grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObjects = settings };
        var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.Add(grid);
        Controls.Add(ok);
        AcceptButton = ok;
        FormClosed += (s, e) => { foreach (EditorSettingsStorage st in settings) { st.Save(); st.Apply(); } };
    }
}

/// <summary>Asks the name of the copy for Save As; the main form refuses empty, invalid or taken names.</summary>
internal sealed class SaveAsStudyDialog : Form
{
    private readonly TextBox name = new TextBox { Dock = DockStyle.Top };

    public SaveAsStudyDialog(MainForm form, StudyID source)
    {
        Text = source.Name;
        FormBorderStyle = FormBorderStyle.FixedDialog;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(ImageSizeAdjuster.ScaleX(300), ImageSizeAdjuster.ScaleY(50));
        name.Text = source.Name;
        var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
        ok.Click += (s, e) =>
        {
            try
            {
                form.NoOp(StudyName, source.Type);
                DialogResult = DialogResult.OK;
            }
            catch (ApplicationException)
            {
                // The main form has said why the name is refused.
            }
        };
        Controls.Add(name);
        Controls.Add(ok);
        AcceptButton = ok;
    }

    public string StudyName => name.Text.Trim();
}

internal sealed class AboutDialog : Form
{
    public AboutDialog()
    {
        Text = ProductPathInfo.ProductPathInfo.ProductName;
        Icon = TechStatistics.MainIcon;
        StartPosition = FormStartPosition.CenterParent;
        Controls.Add(new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter,
            Text = ProductPathInfo.ProductPathInfo.ProductName + Environment.NewLine + Application.ProductVersion });
    }
}

/// <summary>A window that can show help topics.</summary>
internal interface IHelpViewer
{
    void NavigateTo(string url);
    void ShowHelp(string namespaceFilter, HelpNavigator hlpNavigator, string keyword, string url);
    void ShowHelp(string namespaceFilter, HelpNavigator hlpNavigator, string keyword);
    void ShowHelpIndex(string url);
    void ShowPopup(Control parent, string text, Point location);
}
