/*
 * Holds the current workspace and rebuilds everything tied to it whenever it is replaced. This
 * covers the command controller, the ten tool windows, the tree and grid views wired into the
 * hotkey commands, and the menu. SetWorkspace is the single path for this: it tears down the old
 * UI and workspace, installs the new one, then rebuilds and raises the workspace-loaded event. The
 * window's own position and state are kept apart from the workspace, in PortfolioGUISettings. They
 * are read in the constructor and written when the form closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DormeMex.commands;
using DormeMex.Common;
using DormeMex.controllers;
using DormeMex.views;
using DormeMex.windows;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;

namespace DormeMex
{
    /// <summary>
    /// The main window: the open workspace, its environment and commands, the menu, and the tool
    /// windows as MDI children (strategy tree, symbol list, data range, portfolio settings, ...). Creating,
    /// opening, saving and closing workspaces go through it (IWorkspaceManager).
    /// </summary>
    public class MainForm : Form, IUIEnvironment, IWorkspaceManager, IVerificator
    {
        /// <summary>
        /// Its items are cleared and rebuilt for each workspace, but the strip itself lives as long
        /// as the form.
        /// </summary>
        private readonly MenuStrip mainMenu = new MenuStrip();
        /// <summary>
        /// One item kept across workspaces: each BuildMenu puts it into the new File menu and
        /// UpdateRecentMenu refills it.
        /// </summary>
        private readonly ToolStripMenuItem recentMenu = new ToolStripMenuItem("Recent Portfolios");
        private Workspace workspace;
        private MainController controller;
        private MenuUpdatable mainMenuUpdatable;
        private DormeMex.views.TreeView treeView;
        private GridView gridView;
        /// <summary>
        /// Every tool window created by Add, so TearDownUI can dispose all of them.
        /// </summary>
        private readonly List<DockContentSpec> windows = new List<DockContentSpec>();

        public MainForm() : this(null) { }

        /// <param name="_path">A workspace file to open, or null for a new workspace.</param>
        public MainForm(string _path)
        {
            // The size is applied first; LoadLayout then overrides it when saved bounds exist.
            Font = Program.GlobalFont;
            Size = Properties.Settings.Default.MainFormSize;
            // layoutSettings is declared further down, but field initialisers run before the
            // constructor body, so it is already created here.
            LoadLayout();
            IsMdiContainer = true;
            MainMenuStrip = mainMenu;
            Controls.Add(mainMenu);
            // Reading Handle creates the window handle now. Environment has to exist before any
            // Workspace, because each Workspace is built with it.
            Environment = new PortfolioCommon.Environment(Handle);
            PortfolioManagerSite = new PortfolioEngine.PortfolioManagerSite();
            // A path that is null or names a missing file falls back to a new empty workspace,
            // with no message.
            if (_path != null && File.Exists(_path))
                SetWorkspace(new Workspace(BugSlayerClientNET.IDSGeneratorNet.nextCmdID(), Environment, this, _path));
            else
                SetWorkspace(new Workspace(Environment, this));
        }

        public PortfolioCommon.Environment Environment { get; private set; }
        /// <summary>Creates the portfolio managers of the workspaces.</summary>
        public PortfolioEngine.PortfolioManagerSite PortfolioManagerSite { get; private set; }
        /// <summary>
        /// Null only while no workspace is set.
        /// </summary>
        public IPortfolioManager PortfolioManager { get { return workspace == null ? null : workspace.PortfolioManager; } }
        /// <summary>
        /// Valid only after SetWorkspace has created controller; before that, reading it throws
        /// NullReferenceException.
        /// </summary>
        public ICommandsCollection Commands { get { return controller.Commands; } }
        internal Workspace Workspace { get { return workspace; } }

        public TreeWindow TreeWindow { get; private set; }
        public GridWindow GridWindow { get; private set; }
        public DataRangeWindow DataRangeWindow { get; private set; }
        public PortfolioSettingsWindow PortfolioSettingsWindow { get; private set; }
        public IWorkspaceManager WorkspaceManager { get { return this; } }
        public RTProgressWindow RTPorogressWindow { get; private set; }
        public ATOPT ATOPTWindow { get; private set; }
        public RTGraphForm RTGraphWindow { get; private set; }
        public GraphWnd GraphWnd { get; private set; }
        public RTGraphPropertiesWindow RTGraphPropertiesWindow { get; private set; }
        public StrategyDetails StrategyDetailsWindow { get; private set; }

        public event VerifyHandler Verifying;

        /// <summary>Runs every window's check; a failing one throws VerifyingException.</summary>
        public void Verify()
        {
            // The data range is checked before the subscribers. The first check that throws stops
            // the rest.
            DataRangeWindow.Verify();
            if (Verifying != null)
                Verifying();
        }

        /// <summary>
        /// Disposes the object if there is one and always leaves the reference null. Calling it
        /// again, or on null, does nothing.
        /// </summary>
        public static void ResetObject<T>(ref T _obj) where T : class, IDisposable
        {
            if (_obj != null)
                _obj.Dispose();
            _obj = null;
        }

        /// <summary>What the workspace file keeps: the portfolio and the tree's state.</summary>
        public WorkspaceData MakeWSPData()
        {
            // PortfolioManagerSite turns the live portfolio manager into its saved form. The other
            // parts are read from the workspace as they stand.
            return new WorkspaceData
            {
                PortfolioManager = PortfolioManagerSite.Save(PortfolioManager),
                Gui = workspace.TreeNodesStates,
                ATOPT = workspace.ATOPTState,
                StrategyDetailsState = workspace.StrategyDetailsState,
            };
        }

        /// <summary>Makes the workspace current: its commands, windows and menus replace the old ones.</summary>
        private void SetWorkspace(Workspace _workspace)
        {
            // The old views, windows, menu and commands are disposed before the workspace they
            // were built on.
            TearDownUI();
            ResetObject(ref workspace);
            // The workspace is set before the controller and UI are built, because Commands and
            // PortfolioManager, which BuildUI reads, come from them.
            workspace = _workspace;
            Environment.DataMediator.PortfolioManager = workspace.PortfolioManager;
            Environment.WspName = workspace.Name;
            // The controller is made anew for each workspace; Commands reads from it.
            controller = new MainController(this);
            BuildUI();
            Text = string.Format("{0} - {1}", workspace.Name, Properties.Resources.MainFormPortfolio_Backtester);
            // Raised last, when the windows and menu of the new workspace already exist.
            Environment.EventsGenerators.GetGenerator(EventsID.WSPLoadEvent).Generate(new WSPEventInfo(true));
        }

        private void BuildUI()
        {
            // The first four windows are shown at once; the other six are created hidden and shown
            // later through their commands.
            TreeWindow = Add(new TreeWindow(this), true);
            GridWindow = Add(new GridWindow(this), true);
            DataRangeWindow = Add(new DataRangeWindow(this), true);
            PortfolioSettingsWindow = Add(new PortfolioSettingsWindow(this), true);
            RTPorogressWindow = Add(new RTProgressWindow(this), false);
            ATOPTWindow = Add(new ATOPT(), false);
            RTGraphWindow = Add(new RTGraphForm(), false);
            GraphWnd = Add(new GraphWnd(this), false);
            RTGraphPropertiesWindow = Add(new RTGraphPropertiesWindow(), false);
            StrategyDetailsWindow = Add(new StrategyDetails(), false);

            // The views need TreeWindow and GridWindow, so they are built after the windows.
            treeView = new DormeMex.views.TreeView(TreeWindow.Tree, Environment, PortfolioManager, controller);
            gridView = new GridView(GridWindow.Grid, Environment, PortfolioManager, Commands);
            // The hotkey commands only get the views here; until this runs they have none. The
            // cast throws if Commands is not a UICommandsFactory.
            UICommandsFactory f = (UICommandsFactory)Commands;
            ((CopyByHotkeyCommand)f.GetCommand(UICommandID.CopyByHotkey)).GridView = gridView;
            ((CopyByHotkeyCommand)f.GetCommand(UICommandID.CopyByHotkey)).TreeView = treeView;
            ((PasteByHotkeyCommand)f.GetCommand(UICommandID.PasteByHotkey)).GridView = gridView;
            ((PasteByHotkeyCommand)f.GetCommand(UICommandID.PasteByHotkey)).TreeView = treeView;
            ((DeleteByHotkeyCommand)f.GetCommand(UICommandID.DeleteByHotkey)).GridView = gridView;
            ((DeleteByHotkeyCommand)f.GetCommand(UICommandID.DeleteByHotkey)).TreeView = treeView;
            ((GridSelectAllStrategySymbolsCommand)f.GetCommand(UICommandID.GridSelectAllStrategySymbols)).GridView = gridView;
            ((GoToFirstStrategyRowCommand)f.GetCommand(UICommandID.GoToFirstStrategyRow)).GridView = gridView;
            ((GoToEndStrategyRowCommand)f.GetCommand(UICommandID.GoToEndStrategyRow)).GridView = gridView;
            ((BeginRenameStrategyCommand)f.GetCommand(UICommandID.BeginRenameStrategy)).Editor = TreeWindow.Editor;
            // BuildMenu needs Commands and the recent list of the new workspace, both set by now.
            BuildMenu();
            // While the form is hidden, as during construction, OnShown does the tiling instead.
            if (Visible)
                LayoutMdi(MdiLayout.TileVertical);
        }

        /// <summary>
        /// Registers the window for TearDownUI and makes it an MDI child of this form.
        /// </summary>
        private T Add<T>(T _window, bool _visible) where T : DockContentSpec
        {
            windows.Add(_window);
            _window.MdiParent = this;
            if (_visible)
                _window.Show();
            return _window;
        }

        private void TearDownUI()
        {
            // ResetObject makes each step a no-op when that part was never built.
            ResetObject(ref mainMenuUpdatable);
            ResetObject(ref treeView);
            ResetObject(ref gridView);
            foreach (DockContentSpec w in windows)
                w.Dispose();
            windows.Clear();
            mainMenu.Items.Clear();
            // controller is null only on the first SetWorkspace, when there are no commands to
            // dispose.
            if (controller != null)
                ((UICommandsFactory)controller.Commands).Dispose();
        }

        private void BuildMenu()
        {
            // Mode.Original marks commands for editing and starting runs; running marks those that
            // act on a real-time or auto-trade run.
            const Mode all = Mode.CurrentMode_All, original = Mode.Original, running = Mode.RT | Mode.AT;
            // Must exist before the first Item call, which registers each item with it.
            mainMenuUpdatable = new MenuUpdatable(Environment, Commands, mainMenu, EUIElementType.eUIMenu);
            ToolStripMenuItem file = Menu("&File",
                Item("&New", UICommandID.NewPortfolio, original), Item("&Open...", UICommandID.LoadPortfolio, original),
                Item("&Save", UICommandID.SavePortfolio, all), Item("Save &As...", UICommandID.SavePortfolioAs, all),
                recentMenu, Item("E&xit", UICommandID.ExitApp, all));
            Menu("&View", Item("Strategies", UICommandID.ViewStrategyTree, all), Item("Symbol List", UICommandID.ViewSymbolList, all),
                Item("Data Range", UICommandID.ViewDataRange, all), Item("Portfolio Settings", UICommandID.ViewPortfolioSettings, all),
                Item("RT Progress", UICommandID.ViewRTProgress, running), Item("Performance Graph", UICommandID.ViewPortfolioGraph, running));
            Menu("&Strategy", Item("&Add Strategy", UICommandID.AddStrategy, original), Item("&Remove Strategy", UICommandID.RemoveStrategy, original),
                Item("Check All", UICommandID.CheckAllStrategies, original), Item("Uncheck All", UICommandID.UncheckAllStrategies, original),
                Item("Paste CSV", UICommandID.PasteAllCSV, original));
            Menu("&Run", Item("&Backtest", UICommandID.BackTest, original), Item("&Real-Time Backtest", UICommandID.RTBackTest, original),
                Item("&Auto Trade", UICommandID.AutoTrade, original), Item("&Finish", UICommandID.FinishRT, running));
            Menu("&Tools", Item("&Preferences...", UICommandID.Preferences, all), Item("Restart with Defaults", UICommandID.RestartWithDefault, all));
            Menu("&Help", Item("&About", UICommandID.HelpAbout, all));
            // Runs after the File menu holds recentMenu, so the refilled list shows there.
            UpdateRecentMenu();
        }

        /// <summary>
        /// An item of the modes its command serves; its state is read again each time the menu opens, as some
        /// commands (the clipboard's, the mode's) announce no change.
        /// </summary>
        private ToolStripMenuItem Item(string _text, UICommandID _id, Mode _modes)
        {
            // The item's enabled and visible state comes from mainMenuUpdatable, not from here.
            ToolStripMenuItem i = new ToolStripMenuItem(_text);
            mainMenuUpdatable.RegisterItemUpdateOnShow(i, _id, _modes);
            return i;
        }

        private ToolStripMenuItem Menu(string _text, params ToolStripItem[] _items)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(_text);
            m.DropDownItems.AddRange(_items);
            mainMenu.Items.Add(m);
            return m;
        }

        private void UpdateRecentMenu()
        {
            recentMenu.DropDownItems.Clear();
            foreach (string path in workspace.RecentList.Items)
            {
                string p = path;
                // Each click opens its own path under a fresh command id.
                recentMenu.DropDownItems.Add(p, null, (s, e) => OpenWorkspace(BugSlayerClientNET.IDSGeneratorNet.nextCmdID(), p));
            }
            // With no recent paths the submenu is disabled rather than left empty.
            recentMenu.Enabled = recentMenu.DropDownItems.Count > 0;
        }

        private void OpenWorkspace(int cmdID, string _path)
        {
            SetWorkspace(new Workspace(cmdID, Environment, this, _path));
        }

        #region IWorkspaceManager
        public bool SaveWorkspace(int cmdID)
        {
            // Only a successful save refreshes the title, the environment's name and the recent
            // list.
            bool saved = workspace.Save(cmdID);
            if (saved)
                AfterSave();
            return saved;
        }

        public bool SaveWorkspaceAs(int cmdID)
        {
            bool saved = workspace.SaveAs(cmdID);
            if (saved)
                AfterSave();
            return saved;
        }

        /// <summary>
        /// Save As may change the workspace's name, so every place that shows the name is updated.
        /// </summary>
        private void AfterSave()
        {
            Text = string.Format("{0} - {1}", workspace.Name, Properties.Resources.MainFormPortfolio_Backtester);
            Environment.WspName = workspace.Name;
            UpdateRecentMenu();
        }

        public void CreateWorkspace(int cmdID, WspCreateType _createType)
        {
            // Any other create type opens a file; a cancelled dialog leaves the current workspace
            // as it was.
            if (_createType == WspCreateType.New)
            {
                SetWorkspace(new Workspace(Environment, this));
                return;
            }
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = Strings.ResourceStr.SaveWSPDialogFilter })
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    OpenWorkspace(cmdID, dlg.FileName);
        }

        public void CloseWorkspace(int cmdID)
        {
            // Closing replaces the workspace with a new empty one, so the form still has a
            // workspace afterwards.
            SetWorkspace(new Workspace(Environment, this));
        }

        public void ExitApp(int cmdID)
        {
            Close();
        }

        /// <summary>Starts the program again with the default layout: the saved window settings are dropped.</summary>
        public void RestartWithDefaultApp()
        {
            // The saved window settings are reset before the restart.
            layoutSettings.Reset();
            Application.Restart();
        }
        #endregion

        /// <summary>Puts the window where the saved layout (PortfolioGUISettings) had it.</summary>
        private void LoadLayout()
        {
            Persist.PortfolioGUISettingsData gui = layoutSettings.GUISettings;
            // With no saved layout or an empty rectangle, the form keeps its default position and
            // size.
            if (gui == null || gui.mainFormRect.IsEmpty)
                return;
            // Without Manual, Windows positions the form itself and the saved Bounds are not
            // honoured.
            StartPosition = FormStartPosition.Manual;
            Bounds = gui.mainFormRect;
            // A window saved minimised comes back as Normal, so it does not start minimised.
            // Maximised is kept.
            WindowState = gui.windowState == FormWindowState.Minimized ? FormWindowState.Normal : gui.windowState;
        }

        private void SaveLayout()
        {
            layoutSettings.GUISettings = new Persist.PortfolioGUISettingsData
            {
                mainFormRect = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds,
                windowState = WindowState,
                gridControlWidth = GridWindow == null ? 0 : GridWindow.Width,
            };
            layoutSettings.Save();
        }

        private readonly Persist.PortfolioGUISettings layoutSettings = new Persist.PortfolioGUISettings();

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Tiles the windows that BuildUI showed while the form was still hidden.
            LayoutMdi(MdiLayout.TileVertical);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The UI goes first, then the workspace, then the environment they were both built
                // on.
                TearDownUI();
                ResetObject(ref workspace);
                Environment.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The size and layout are saved before TearDownUI, while GridWindow is still open for
            // its width to be read.
            Properties.Settings.Default.MainFormSize = Size;
            SaveLayout();
            TearDownUI();
            ResetObject(ref workspace);
            base.OnFormClosed(e);
        }
    }
}
