/*
 * Backs a window that shows strategy order data from the shared FTOManager. It tracks which
 * strategy is in view, raises change notifications for bound properties, supplies commands, colors
 * grid cells through ICustomDataGridView and exports selected strategies to an Excel workbook.
 * Initialize wires it up: it starts a thread that pings the optional callback, subscribes to the
 * manager and to global settings, loads cell colors and checks whether Excel is available. Manager
 * collection changes re-run the show-parameter check and refresh Data and its flags, and Dispose
 * undoes the subscriptions and stops the ping loop. DataExport waits on a background thread for
 * per-strategy snapshots, copies the selected tree and writes one worksheet per checked table
 * through late-bound Excel and ADODB COM objects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Windows;
using System.Windows.Input;

using BrineLia;
using BrineLia.SimplesWinForms;
using FTOProxy.Model;
using FTOProxy.Interface;
using Microsoft.Win32;
using System.IO;
using FTOProxy.View;

using StrategyOrdersMonitor.Interop;
using FTOProxy.EnumsType;
using FTOProxy.Helper;
using FTOProxy.Model.Settings;
using FTOProxy.Model.MCData;
using System.Windows.Interop;

using System.Reflection;
using BugSlayerClientNET;
using Newtonsoft.Json;

namespace FTOProxy.ViewModel
{
    public class FTOVM : BaseViewModel, ISubscriber, ICustomDataGridView
    {
        /// <summary>
        /// Static, so every FTOVM shares this one lock; it guards _isJobCallBack between the ping
        /// thread and Dispose.
        /// </summary>
        private static readonly Object _syncCallBack = new object();
        
        /// <summary>
        /// True while the ping loop in JobCallBack should keep running; the first JobCallBack sets
        /// it and Dispose clears it, both under _syncCallBack.
        /// </summary>
        private bool _isJobCallBack;

        /// <summary>
        /// Parameters given at start; when they name a strategy, CheckConditionShowParams tries to
        /// bring that strategy into view.
        /// </summary>
        private ShowParameters? _parameters = null;

        /// <summary>
        /// Becomes true once CheckConditionShowParams has finished its one-time job, so later
        /// collection changes skip the search.
        /// </summary>
        private bool _isConditionParameters = false;

        public FTOManager Manager
        {
            get { return FTOManager.Instance; }
        }

        public FTOGlobalSettings GlobalSettings
        {
            get { return FTOGlobalSettings.Instance; }
        }

        public IEnumerable<MCBaseData> Data
        {
            // Flattens the manager's tree and keeps only MCBaseData items. It is rebuilt on every
            // read, so callers that index into it, such as the Previous and Next commands, first
            // take a snapshot with ToArray.
            get { return Manager.Instances.GetFlatList().OfType<MCBaseData>(); }
        }

        public string Title
        {
            get
            {
                // Builds text such as "Instrument Resolution DataSource Name - " followed by the
                // product title from resources; with no strategy in view only the product title is
                // left. The name part switches to the aggregated name-and-inputs text when the
                // global setting asks for it, and GlobalSettings_PropertyChanged re-raises Title
                // when that setting changes.
                StringBuilder sb = new StringBuilder();

                if (ViewStrategy != null)
                {
                    sb.Append(ViewStrategy.Instrument).Append(" ");
                    sb.Append(ViewStrategy.Resolution).Append(" ");
                    sb.Append(ViewStrategy.DataSource).Append(" ");

                    if(GlobalSettings.IsStrategyNameInputsAggregate)
                        sb.Append(ViewStrategy.AggregatedNameAndInputs);
                    else
                        sb.Append(ViewStrategy.Name);

                    sb.Append(" - ");
                }

                sb.Append(string.Format(Properties.Resources.Title, ProductPathInfo.ProductPathInfo.ProductName));

                return sb.ToString().Trim();
            }
        }

        /// <summary>
        /// Set by Initialize; it is reset to null whenever a Ping or Closed call throws, which also
        /// ends the ping loop.
        /// </summary>
        public IFTOCallBack CallBack { get; private set; }

        /// <summary>
        /// Default Action-cell brushes, blue for buy and red for sell; Initialize replaces each one
        /// only if its resource color string parses.
        /// </summary>
        private Brush _cellColor_Buy = Color.FromArgb(255, 0, 0, 255).ToBrush();
        private Brush _cellColor_Sell = Color.FromArgb(255, 255, 0, 0).ToBrush();

        private MCStrategy _viewStrategy;
        public MCStrategy ViewStrategy 
        {
            get { return _viewStrategy; }
            set
            {
                // The handler moves from the old strategy to the new one, so only the strategy in
                // view can drop itself through CanDelete.
                if (_viewStrategy != null)
                    _viewStrategy.PropertyChanged -= _viewStrategy_PropertyChanged;

                // A strategy already marked OverDelete or CanDelete is never shown; asking for it
                // leaves nothing in view.
                if (value != null && (value.OverDelete || value.CanDelete))
                    _viewStrategy = null;
                else
                    _viewStrategy = value;

                if (_viewStrategy != null)
                    _viewStrategy.PropertyChanged += _viewStrategy_PropertyChanged;

                // The manager is told about the new strategy even when it is null, the same value
                // Initialize passes at start.
                Manager.Subscribe(this, _viewStrategy);

                // Title, navigation and the last-strategy flag all depend on ViewStrategy, so each
                // one is re-raised here.
                OnPropertyChanged(() => ViewStrategy);
                OnPropertyChanged(() => IsViewStrategy);
                OnPropertyChanged(() => IsEnableNextPreviousStrategy);
                OnPropertyChanged(() => Title);
                OnPropertyChanged(() => IsAvaibleLastViewStrategy);
            }
        }
        /// <summary>
        /// When the strategy in view sets CanDelete to true, it is dropped from view; the setter
        /// then unhooks this handler from it.
        /// </summary>
        void _viewStrategy_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var s = sender as MCStrategy;
            if (s != null && e.PropertyName.Equals(Notify.GetPropertyName(() => s.CanDelete)))
            {
                if (s.CanDelete)
                    ViewStrategy = null;
            }
        }

        public bool IsViewStrategy
        {
            get { return ViewStrategy != null; }
        }

        public bool IsViewInstances
        {
            get { return Manager.Instances.Any(); }
        }

        public bool IsEnableNextPreviousStrategy
        {
            get
            {
                // Navigation needs at least two strategies and one of them in view; with a single
                // strategy both navigation commands stay disabled.
                var strategies = Data.OfType<MCStrategy>().ToArray();
                return strategies.Length > 1 && IsViewStrategy;
            }
        }

        /// <summary>
        /// Raised with null event args before and after Manager_InstancesCollectionChanged
        /// refreshes Data, so a view can prepare for the rebind and then finish it.
        /// </summary>
        public event EventHandler PreChangeCollection;
        public event EventHandler PostChangeCollection;

        private MCStrategy _lastViewStrategy;
        public MCStrategy LastViewStrategy
        {
            get { return _lastViewStrategy; }
            set
            {
                // Only IsAvaibleLastViewStrategy is re-raised here; LastViewStrategy itself sends
                // no change notice.
                _lastViewStrategy = value;

                OnPropertyChanged(() => IsAvaibleLastViewStrategy);
            }
        }

        public bool IsAvaibleLastViewStrategy
        {
            // True only when nothing is in view and a previous strategy is kept;
            // SetLastEnviromentCommand uses it as its can-execute test.
            get { return ViewStrategy == null && LastViewStrategy != null; }
        }

        /// <summary>
        /// Set by Initialize when both the Excel and the ADODB COM ProgIDs resolve, which are the
        /// two classes that DataExport creates.
        /// </summary>
        private bool _isExcelInstalled;
        public bool IsExcelInstalled
        {
            get { return _isExcelInstalled; }
            set
            {
                _isExcelInstalled = value;

                OnPropertyChanged(() => IsExcelInstalled);
            }
        }

        /// <summary>
        /// Within this class, only CheckConditionShowParams sets it, after it selects the requested
        /// strategy.
        /// </summary>
        private bool _isAnySelected;
        public bool IsAnySelected
        {
            get { return _isAnySelected; }
            set
            {
                _isAnySelected = value;

                OnPropertyChanged(() => IsAnySelected);
            }
        }

        /// <summary>
        /// A private copy of the global export settings. Initialize takes it, the settings dialog
        /// receives it by ref, and DataExport copies it again before the background job starts.
        /// </summary>
        private ExportTables _exportTablesSettings;
        public ExportTables ExportTablesSettings
        {
            get { return _exportTablesSettings; }
        }

        /// <summary>
        /// True from the moment the export thread is created until its finally block ends.
        /// </summary>
        private bool _isExportJob;
        public bool IsExportJob
        {
            get { return _isExportJob; }
            private set
            {
                _isExportJob = value;

                OnPropertyChanged(() => IsExportJob);
            }
        }

        /// <summary>
        /// Reset to 1 at each export start and replaced on the export thread once the real total is
        /// known.
        /// </summary>
        private int _exportProgressMaximum = 1;
        public int ExportProgressMaximum
        {
            get { return _exportProgressMaximum; }
            private set
            {
                _exportProgressMaximum = value;

                OnPropertyChanged(() => ExportProgressMaximum);
            }
        }
        private int _exportProgressValue;
        public int ExportProgressValue
        {
            get { return _exportProgressValue; }
            private set
            {
                _exportProgressValue = value;

                OnPropertyChanged(() => ExportProgressValue);
            }
        }

        /// <summary>
        /// True while the export waits for strategy snapshots. It is cleared once the progress
        /// total is known, on cancel or failure, and again in the export's finally block.
        /// </summary>
        private bool _isAwaitSnapShot;
        public bool IsAwaitSnapShot
        {
            get { return _isAwaitSnapShot; }
            private set
            {
                _isAwaitSnapShot = value;

                OnPropertyChanged(() => IsAwaitSnapShot);
            }
        }

        /// <summary>
        /// Column names shown dimmed in the headers of the generated and active order grids; see
        /// GetCellStyle.
        /// </summary>
        private readonly string[] _notUseColumnInTableGeneratedAndActive =
            new []{ ETypeOrderColumn.FinalizedTime.ToString(),
                    ETypeOrderColumn.FillPrice.ToString(),
                    ETypeOrderColumn.FilledQuantity.ToString()};

        public FTOVM(ShowParameters parameters, IFTOCallBack callBack)
            : base(null)
        {
            Initialize(parameters, callBack);
        }

        public void Initialize(ShowParameters parameters, IFTOCallBack callBack)
        {
            _parameters = parameters;

            CallBack = callBack;

            // The ping thread starts only when a callback is given. It is a foreground thread, so
            // it runs until Dispose clears the flag or a ping fails.
            if (CallBack != null)
            {
                new Thread(JobCallBack).Start();
            }

            // Subscribes with no strategy first; the ViewStrategy setter subscribes again with the
            // chosen one.
            Manager.Subscribe(this, null);
            Manager.InstancesCollectionChanged += Manager_InstancesCollectionChanged;

            // Both colors start as black only to fill the ref parameters; when a parse fails, the
            // field keeps its default brush.
            System.Windows.Media.Color buy, sell;
            buy = System.Windows.Media.Colors.Black;
            sell = System.Windows.Media.Colors.Black;

            if (ColorHelper.GetColorByStringArray(Properties.Resources.CellColor_Buy.Split(';'), ref buy))
            {
                _cellColor_Buy = buy.ToDrawingBrush();
            }

            if (ColorHelper.GetColorByStringArray(Properties.Resources.CellColor_Sell.Split(';'), ref sell))
            {
                _cellColor_Sell = sell.ToDrawingBrush();
            }

            // Tries at once to show the strategy named in the parameters; if the manager does not
            // hold it yet, the check repeats on each collection change.
            CheckConditionShowParams();

            GlobalSettings.PropertyChanged += GlobalSettings_PropertyChanged;
            // Excel export counts as available only when both COM classes are registered;
            // GetTypeFromProgID returns null for an unknown ProgID.
            var excelType = System.Type.GetTypeFromProgID("Excel.Application");
            var adoDbType = System.Type.GetTypeFromProgID("ADODB.Recordset");
            IsExcelInstalled = excelType != null && adoDbType != null;

            _exportTablesSettings = GlobalSettings.ExportTablesSettings.Copy();
        }

        /// <summary>
        /// Uses a double-checked lock: only the thread that turns _isJobCallBack from false to true
        /// runs the loop, so a second start on the same object gives a thread that exits at once.
        /// The loop pings every 5 seconds and rereads the flag under the lock after each sleep, so
        /// Dispose stops it within about one interval. A Ping that throws nulls CallBack and ends
        /// the loop.
        /// </summary>
        private void JobCallBack()
        {
            bool isJobCallBack = false;
            if (!_isJobCallBack)
            {
                lock (_syncCallBack)
                {
                    if (!_isJobCallBack)
                        isJobCallBack = _isJobCallBack = true;
                }
            }

            while (isJobCallBack)
            {
                if (CallBack == null)
                    break;

                try { CallBack.Ping(); }
                catch (Exception) { CallBack = null; break; }

                Thread.Sleep(5000);

                // The local copy lets the loop condition be tested without holding the lock, while
                // the shared flag is only read inside it.
                lock (_syncCallBack)
                {
                    isJobCallBack = _isJobCallBack;
                }
            }
        }

        /// <summary>
        /// Called for a strategy that is being removed; both references are cleared, so neither the
        /// view nor the last-view command keeps a removed strategy.
        /// </summary>
        public void StrategyRemove(MCStrategy strategy)
        {
            if (LastViewStrategy == strategy)                
                LastViewStrategy = null;

            if (ViewStrategy == strategy)
                ViewStrategy = null;
        }
        /// <summary>
        /// Array form of the same rule; the null checks skip Contains when nothing is held.
        /// </summary>
        public void StrategyRemove(MCStrategy[] strategies)
        {
            if (LastViewStrategy != null && strategies.Contains(LastViewStrategy))
                LastViewStrategy = null;

            if (ViewStrategy != null && strategies.Contains(ViewStrategy))
                ViewStrategy = null;
        }

        public void StrategyFilled(MCStrategy strategy)
        {

        }

        /// <summary>
        /// Runs its search until it succeeds once. When the parameters ask for a strategy view with
        /// positive process and strategy IDs, it looks for the strategy whose ID matches and whose
        /// instance ID matches the process ID. For example, StrategyId 7 with process 3 matches
        /// strategy 7 of instance 3, not strategy 7 of another instance. If found, the strategy is
        /// put in view and selected. If not, the method returns without setting the flag, so the
        /// next collection change retries. Any other parameters mark the check done at once.
        /// </summary>
        public void CheckConditionShowParams()
        {
            if (!_isConditionParameters)
            {
                if (_parameters != null &&
                    _parameters.Value.ShowType == ETypeShow.Strategy && _parameters.Value.StrategyProcessId > 0 && _parameters.Value.StrategyId > 0)
                {
                    // SingleOrDefault throws if more than one item matches both IDs.
                    MCBaseData s = Data.SingleOrDefault(
                                        _ =>
                                        {
                                            MCStrategy s2 = _ as MCStrategy;
                                            if (s2 != null && s2.ID == _parameters.Value.StrategyId)
                                            {
                                                MCInstance m = s2.Instance;
                                                if (m != null && m.ID == _parameters.Value.StrategyProcessId)
                                                    return true;
                                            }

                                            return false;
                                        });

                    if (s != null)
                    {
                        // The setter can still refuse a strategy marked for deletion, hence the
                        // null check after it.
                        ViewStrategy = s as MCStrategy;

                        if (ViewStrategy != null)
                        {
                            ViewStrategy.IsSelected = true;
                            IsAnySelected = true;
                        }
                    }
                    else
                    {
                        return;
                    }
                }

                _isConditionParameters = true;
            }
        }

        private void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            FTOGlobalSettings settings = sender as FTOGlobalSettings;
            // Only the aggregate-name setting affects the title, so other setting changes are
            // ignored; the property name is compared case-insensitively.
            if(settings != null && e.PropertyName.Equals(Notify.GetPropertyName(()=> settings.IsStrategyNameInputsAggregate), StringComparison.InvariantCultureIgnoreCase))
                OnPropertyChanged(()=> Title);
        }

        /// <summary>
        /// Opens the settings dialog modally over owner and returns true only when the user
        /// confirms. A selectedTab of 1 preselects the details page and 2 the data export page; any
        /// other value leaves the dialog's default page. On confirm the dialog model saves;
        /// otherwise RevertSettings is called.
        /// </summary>
        private bool ShowSettings(object owner, int selectedTab)
        {
            SettingsView window = new SettingsView();
            window.SetWindowOwner(owner, true);
            // The export settings field is passed by ref, so the dialog model can read or replace
            // this object's copy.
            var settings = new SettingsVM(ref _exportTablesSettings);
            window.DataContext = settings;

            switch (selectedTab)
            {
                case 1:
                    settings.SelectedSettings = settings.Settings.SingleOrDefault(_ => _ is DetailsSettingsVM);
                    break;
                case 2:
                    settings.SelectedSettings = settings.Settings.SingleOrDefault(_ => _ is DataExportSettingsVM);
                    break;
            }           

            bool? result = window.ShowDialog();
            if (result.HasValue && result.Value)
            {
                settings.SaveSettings();
                return true;
            }
            else
            {
                settings.RevertSettings();
                return false;
            }
        }

        /// <summary>
        /// Undoes Initialize: it unhooks the settings and manager events, stops the ping loop and
        /// unsubscribes from the manager. The Closed notice goes out on its own thread so a slow
        /// remote callback cannot hold up disposal; if that call throws, CallBack is nulled.
        /// </summary>
        public void Dispose(Int64 handle)
        {
            GlobalSettings.PropertyChanged -= GlobalSettings_PropertyChanged;
            Manager.InstancesCollectionChanged -= Manager_InstancesCollectionChanged;
            lock(_syncCallBack)
            {
                _isJobCallBack = false;
            }

            if (CallBack != null)
            {
                new Thread(() => { try { CallBack.Closed(handle); } catch (Exception) { CallBack = null; } }).Start();
            }

            Manager.UnSubscribe(this);
        }

        /// <summary>
        /// Disposal without arguments reports handle 0 to the callback.
        /// </summary>
        public override void Dispose()
        {
            Dispose(0);
        }

        /// <summary>
        /// The order matters. PreChangeCollection lets listeners prepare, then the pending
        /// show-parameter check gets a chance to find its strategy in the new tree, then Data and
        /// its flags are re-raised, and PostChangeCollection closes the update.
        /// </summary>
        void Manager_InstancesCollectionChanged()
        {
            if (PreChangeCollection != null)
                PreChangeCollection(this, null);

            CheckConditionShowParams();

            OnPropertyChanged(() => Data);
            OnPropertyChanged(() => IsViewInstances);
            OnPropertyChanged(() => IsEnableNextPreviousStrategy);

            if (PostChangeCollection != null)
                PostChangeCollection(this, null);

        }

        /// <summary>
        /// Builds a detached copy of the instance, workspace and strategy tree, so the export can
        /// read it while the live tree changes. Instances are found through their strategies, so an
        /// instance with no strategy is not copied in either mode. With isOnlySelected, only
        /// selected strategies and the workspaces holding them are kept. For example, an instance
        /// with workspace A holding one selected strategy and workspace B holding none is copied
        /// with A only.
        /// </summary>
        public static MCInstance[] GetCopyTree(IEnumerable<MCBaseData> data, bool isOnlySelected)
        {
            MCInstance[] sources = _getCopyTree_1(data, isOnlySelected);
            List<MCInstance> instances = _getCopyTree_2(isOnlySelected, sources);

            return instances.ToArray();
        }

        /// <summary>
        /// Distinct keeps one entry per instance even when several of its strategies match.
        /// </summary>
        private static MCInstance[] _getCopyTree_1(IEnumerable<MCBaseData> data, bool isOnlySelected)
        {
            MCInstance[] sources = null;
            if (isOnlySelected)
            {
                sources = data.GetFlatList().OfType<MCStrategy>()
                    .Where(s => s.IsSelected).Select(s => s.Instance)
                    .Distinct().ToArray();
            }
            else
            {
                sources = data.GetFlatList().OfType<MCStrategy>()
                    .Select(s => s.Instance)
                    .Distinct().ToArray();
            }

            return sources;
        }        

        private static List<MCInstance> _getCopyTree_2(bool isOnlySelected, MCInstance[] sources)
        {
            List<MCInstance> instances = new List<MCInstance>();
            foreach (MCInstance i in sources)
            {
                MCWorkspace[] works = null;
                if (isOnlySelected)
                {
                    // In selected mode a child is copied only if it is a workspace and its own
                    // strategy children include a selected one.
                    works = i.Children.Where(ch => ch.Children.OfType<MCStrategy>().Any(s => s.IsSelected)).OfType<MCWorkspace>().ToArray();
                }
                else
                {
                    works = i.Children.OfType<MCWorkspace>().ToArray();
                }

                // The copied nodes are filled only with the filtered workspaces and strategies
                // through AddChild, so the copy holds nothing the filters dropped.
                var inst = i.CopyWithoutTree() as MCInstance;

                foreach (MCWorkspace w in works)
                {
                    MCStrategy[] strats = null;
                    if (isOnlySelected)
                    {
                        strats = w.Children.OfType<MCStrategy>().Where(s => s.IsSelected).ToArray();
                    }
                    else
                    {
                        strats = w.Children.OfType<MCStrategy>().ToArray();
                    }


                    var work = w.CopyWithoutTree();

                    foreach (MCStrategy s in strats)
                    {
                        work.AddChild(s.CopyWithoutTree(), true);
                    }

                    inst.AddChild(work, true);
                }

                instances.Add(inst);
            }
            return instances;
        }

        /// <summary>
        /// Runs on the UI thread up to the start of a background thread. It creates one
        /// ExportSubscriber per selected strategy, shows the export settings if the global flag
        /// asks for them, asks for a target .xls path and deletes any existing file there. Every
        /// exit before the thread starts disposes the subscribers and clears IsAwaitSnapShot; once
        /// the thread runs, its finally block does that instead.
        /// </summary>
        public void DataExport(Window owner)
        {
            ExportProgressValue = 0;
            ExportProgressMaximum = 1;
            IsAwaitSnapShot = true;
            // One subscriber per selected strategy; the export thread later waits until each one
            // reports IsStrategyFilled.
            var eSubscriber = (from MCStrategy s in Manager.Instances.GetFlatList().OfType<MCStrategy>()
                               where s.IsSelected
                               select new ExportSubscriber(s)).ToArray();

            // Starts as true, so the settings step counts as confirmed when the global flag says
            // not to show it.
            bool? isOpenSettings = true;
            if (GlobalSettings.IsShowExportSettings)
            {
                isOpenSettings = ShowSettings(owner, 2);
            }

            ExportTables settings = null;
            if (isOpenSettings.Value)
            {
                // Confirming the dialog turns the flag off, so later exports go straight to the
                // file dialog.
                if (GlobalSettings.IsShowExportSettings)
                    GlobalSettings.IsShowExportSettings = false;

                // The background thread works on this copy, so later edits to the settings do not
                // change a running export.
                settings = ExportTablesSettings.Copy();
            }
            else
            {
                eSubscriber.ForEach(s => s.Dispose());
                eSubscriber = null;
                IsAwaitSnapShot = false;

                return;
            }

            // The default file name carries the current local time, formatted as yyyyMMdd-HHmmss.
            SaveFileDialog dialog = new SaveFileDialog()
            {
                InitialDirectory = GlobalSettings.ExportPath,
                FileName = string.Format("Export Strategies Data {0}", DateTime.Now.ToString("yyyyMMdd-HHmmss")),
                Filter = ".xls|*.xls",
            };

            bool? isSure = dialog.ShowDialog(owner);
            if (isSure.HasValue && isSure.Value)
            {
                string path = dialog.FileName;

                try
                {
                    // An existing file is deleted up front. If that fails, an error is shown and
                    // the export stops.
                    if (File.Exists(path)) File.Delete(path);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(owner, ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);

                    eSubscriber.ForEach(s => s.Dispose());
                    eSubscriber = null;
                    IsAwaitSnapShot = false;

                    return;
                }

                IsExportJob = true;

                BSClientNET.Activate();

                Trace.TraceInformation("Create Export Task");
                Thread thread = new Thread(() =>
                    {
                        Trace.TraceInformation("Wait create snapshot");
                        // Polls every 200 ms until each subscriber reports its strategy filled;
                        // with no selected strategies the array is empty and the wait ends at
                        // once.
                        while (eSubscriber.Any(s => !s.IsStrategyFilled))
                        {
                            Thread.Sleep(200);
                        }
                        Trace.TraceInformation("Snapshot completed");

                        // The export reads a copy of only the selected part of the tree, so the
                        // strategies used below are copies, not the live objects.
                        var instances = GetCopyTree(Manager.Instances, true);
                        // Stores the chosen folder as the next InitialDirectory for the save
                        // dialog.
                        GlobalSettings.ExportPath = Path.GetDirectoryName(path);

                        // Excel and ADODB are used through dynamic late binding, so no interop
                        // types are needed at compile time; Type.Missing fills the optional COM
                        // arguments.
                        object missing = Type.Missing;
                        dynamic xl = null;
                        dynamic wb = null;
                        try
                        {
                            Trace.TraceInformation("Create Excel app");

                            Type excelType = System.Type.GetTypeFromProgID("Excel.Application");
                            xl = Activator.CreateInstance(excelType);
                            xl.Visible = false;

                            wb = xl.Workbooks.Add(missing);

                            // A deferred query, so each Any, Count, Sum and foreach below reads
                            // the IsChecked flags of settings.Tables again.
                            var tables = from t in settings.Tables where t.IsChecked select t;
                            if (tables.Any())
                            {
                                var strategies = instances.GetFlatList().OfType<MCStrategy>().ToArray();

                                // The total mirrors the increments below: 1 after opening each
                                // recordset, 1 more for a header row if shown, 1 per exported row
                                // and 1 after each sheet, plus 2 for the save and the cleanup. For
                                // example, two tables with headers holding 5 open positions and 10
                                // generated orders give 2 + 2*3 + 5 + 10 = 23.
                                ExportProgressMaximum = 2 + (settings.IsShowHeaders ? (tables.Count() * 3) : (tables.Count() * 2)) +
                                    tables.Sum(t =>
                                        {
                                            switch (t.TypeTableExport)
                                            {
                                                case ETypeTableExport.OpenPositions:
                                                    return strategies.Length;
                                                case ETypeTableExport.GeneratedOrders:
                                                    return strategies.Sum(s => s.GeneratedOrders.Count);
                                                case ETypeTableExport.ActiveOrders:
                                                    return strategies.Sum(s => s.ActiveOrders.Count);
                                                case ETypeTableExport.CanceledOrders:
                                                    return strategies.Sum(s => s.FinalizedOrders.Where(o => o.StateType == FTO_OrderStatus.FTOS_Cancelled).Count());
                                                case ETypeTableExport.FilledOrders:
                                                    return strategies.Sum(s => s.FinalizedOrders.Where(o => o.StateType == FTO_OrderStatus.FTOS_Filled
                                                                                                                            || o.StateType == FTO_OrderStatus.FTOS_Rejected).Count());
                                                default:
                                                    return 0;
                                            }
                                        });

                                // The snapshots are in and the total is known, so the waiting
                                // state ends before the sheets are written.
                                IsAwaitSnapShot = false;
                                foreach (var table in tables)
                                {
                                    Trace.TraceInformation("Start export table: {0}", table.Name);

                                    // Each new sheet is added after the current last one, which
                                    // keeps the tables in order behind the workbook's initial
                                    // sheets.
                                    dynamic worksheet = wb.Worksheets.Add(missing, wb.Worksheets[wb.Worksheets.Count], missing, missing);
                                    worksheet.Name = table.Name;

                                    // An in-memory ADODB recordset per table holds the rows; a
                                    // second one holds the header row when headers are shown. Both
                                    // are pasted into the sheet with CopyFromRecordset.
                                    dynamic rs = Activator.CreateInstance(Type.GetTypeFromProgID("ADODB.Recordset"));
                                    dynamic rsHeaders = settings.IsShowHeaders ? Activator.CreateInstance(Type.GetTypeFromProgID("ADODB.Recordset")) : null;

                                    for (int i = 0; i < table.Columns.Count; i++)
                                    {
                                        rs.Fields.Append((table.Columns[i].TypeExport != ETypeExport.Empty) ? table.Columns[i].Name : string.Format("table.Columns[i].Name_{0}", i),
                                            Utils.GetTypeADODB(table.Columns[i].TypeExport), Utils.GetTypeSizeADODB(table.Columns[i].TypeExport));

                                        if (settings.IsShowHeaders)
                                            rsHeaders.Fields.Append(((table.Columns[i].TypeExport != ETypeExport.Empty) ? table.Columns[i].Name : string.Format("table.Columns[i].Name_{0}", i)), 200, 700);
                                    }

                                    rs.Open(Missing.Value, Missing.Value, -1, -1, 0);
                                    var indexRow = 1;
                                    ExportProgressValue += 1;

                                    // The header recordset is written to row 1 and released at
                                    // once; indexRow then moves to row 2 so the data starts below
                                    // it.
                                    if (settings.IsShowHeaders)
                                    {
                                        rsHeaders.Open(Missing.Value, Missing.Value, -1, -1, 0);
                                        rsHeaders.AddNew();
                                        for (int i = 0; i < table.Columns.Count; i++)
                                        {
                                            rsHeaders.Fields[i].Value = table.Columns[i].Name;
                                        }
                                        worksheet.Cells[indexRow, 1].CopyFromRecordset(rsHeaders);
                                        rsHeaders.Close();
                                        COMUtils.ReleaseComRef(rsHeaders);

                                        indexRow += 1;
                                        ExportProgressValue += 1;
                                    }

                                    // Fill the table
                                    Trace.TraceInformation("Fill table: {0}", table.Name);

                                    // Open positions write their rows directly inside the switch;
                                    // the order tables only pick and sort their orders here and
                                    // write them after the switch.
                                    IEnumerable<MCOrder> orders = null;
                                    switch (table.TypeTableExport)
                                    {
                                        case ETypeTableExport.OpenPositions:
                                            foreach (var strategy in GetOrderedOpenPositions(table, strategies))
                                            {
                                                rs.AddNew(missing, missing);
                                                for (int i = 0; i < table.Columns.Count; i++)
                                                {
                                                    rs.Fields[i].Value = GetOpenPositionValue(table.Columns[i], strategy, false);
                                                }
                                                ExportProgressValue += 1;
                                            }
                                            break;
                                        case ETypeTableExport.GeneratedOrders:
                                            orders = GetOrderedOrders(table, strategies.SelectMany(s => s.GeneratedOrders));
                                            break;
                                        case ETypeTableExport.ActiveOrders:
                                            orders = GetOrderedOrders(table, strategies.SelectMany(s => s.ActiveOrders));
                                            break;
                                        case ETypeTableExport.CanceledOrders:
                                            orders = GetOrderedOrders(table, strategies.SelectMany(s => s.FinalizedOrders.Where(o => o.StateType == FTO_OrderStatus.FTOS_Cancelled)));
                                            break;
                                        // The filled table also takes rejected orders, matching
                                        // the row count used for ExportProgressMaximum.
                                        case ETypeTableExport.FilledOrders:
                                            orders = GetOrderedOrders(table, strategies.SelectMany(s => s.FinalizedOrders.Where(o => o.StateType == FTO_OrderStatus.FTOS_Filled
                                                                                                                                        || o.StateType == FTO_OrderStatus.FTOS_Rejected)));
                                            break;

                                    }

                                    Trace.TraceInformation("Export data table: {0}", table.Name);
                                    if (orders != null)
                                    {
                                        foreach (var order in orders)
                                        {
                                            rs.AddNew();
                                            for (int i = 0; i < table.Columns.Count; i++)
                                            {
                                                rs.Fields[i].Value = GetOrderValue(table.Columns[i], order, false);
                                            }
                                            ExportProgressValue += 1;
                                        }
                                    }

                                    // An empty recordset is not pasted, so a table without rows
                                    // keeps only its header.
                                    if (rs.RecordCount > 0)
                                        worksheet.Cells[indexRow, 1].CopyFromRecordset(rs);

                                    rs.Close();
                                    COMUtils.ReleaseComRef(rs);
                                    try
                                    {
                                        // AutoFilter needs the header row, so it is set only when
                                        // headers are shown; a COM failure here is logged and
                                        // skipped.
                                        if(settings.IsShowHeaders && settings.IsShowFilters)
                                            worksheet.Cells.AutoFilter(1, missing, 1, missing, missing);
                                    }
                                    catch (Exception)
                                    {
                                        Trace.TraceInformation("AutoFilter not support");
                                        // Skip autofilter
                                    }

                                    try
                                    {
                                        // Autofit runs on each exported column, and Excel counts
                                        // columns from 1; failures are logged and ignored.
                                        for (int i = 0; i < table.Columns.Count; i++)
                                        {
                                            worksheet.Columns[i + 1].AutoFit();
                                        }
                                    }
                                    catch (Exception)
                                    {
                                        Trace.TraceInformation("AutoFit not support");
                                        // Skip autofit
                                    }
                                    COMUtils.ReleaseComRef(worksheet);
                                    ExportProgressValue += 1;
                                }

                                // A new workbook already holds its own sheets at the front, so
                                // deleting sheet 1 until only the table count remains leaves only
                                // the exported sheets. For example, 3 initial sheets plus 2 tables
                                // give 5, and three deletions leave 2. The first remaining sheet
                                // is then activated.
                                if (wb.Worksheets.Count > 1)
                                {
                                    Trace.TraceInformation("Remove empty sheets");
                                    try
                                    {
                                        while (wb.Worksheets.Count > tables.Count())
                                        {
                                            wb.Worksheets[1].Delete();
                                        }

                                        wb.Worksheets[1].Activate();
                                    }
                                    catch (Exception)
                                    {
                                        Trace.TraceInformation("Delete sheet not support");
                                    }
                                }
                            }

                            Trace.TraceInformation("Save file \"{0}\"", path);
                            try
                            {
                                // -4143 saves in the legacy workbook format, which matches the
                                // .xls filter in the save dialog. A failed save is logged, the
                                // workbook is closed unsaved, the user is told and the path is
                                // cleared so that nothing is opened below.
                                wb.SaveAs(path, -4143, missing, missing, missing, missing, 2, missing, missing, missing, missing, missing);
                                wb.Close();
                            }
                            catch (Exception ex)
                            {
                                Trace.TraceInformation("Save fail: {0}", ex.Message);
                                path = null;
                                try { wb.Close(false); }
                                catch (Exception) { }
                                MessageBox.Show(ex.Message, Title, MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                            ExportProgressValue += 1;
                        }
                        catch (Exception ex)
                        {
                            // Any other failure, including Excel failing to start, is only traced;
                            // clearing path stops the file from being opened below.
                            Trace.TraceError(ex.Message);
                            path = null;
                        }
                        finally
                        {
                            // COM references are released even after a failure; an error while
                            // releasing them is traced so the rest of the cleanup still runs.
                            try
                            {
                                COMUtils.ReleaseComRef(wb);
                                wb = null;
                                COMUtils.ReleaseComRef(xl);
                                xl = null;
                            }
                            catch(Exception ex)
                            {
                                Trace.TraceError(ex.Message);
                            }
                            ExportProgressValue += 1;
                            
                            try
                            {
                                // Opens the saved workbook with the shell's default handler for
                                // .xls; path is null when the save or the export failed.
                                if (!string.IsNullOrWhiteSpace(path))
                                    new Process { StartInfo = new ProcessStartInfo(path) }.Start();
                            }
                            catch (Exception ex)
                            {
                                Trace.TraceError(ex.Message);
                            }

                            // This cleanup mirrors the early exits: the subscribers are disposed
                            // and both busy flags are cleared.
                            eSubscriber.ForEach(_ => _.Dispose());
                            eSubscriber = null;
                            IsAwaitSnapShot = false;
                            IsExportJob = false;
                        }
                    });
                // A background thread, so an unfinished export does not keep the process alive at
                // exit.
                thread.IsBackground = true;
                Trace.TraceInformation("Start Export Task");
                thread.Start();
            }
            else
            {
                eSubscriber.ForEach(s => s.Dispose());
                IsAwaitSnapShot = false;
                eSubscriber = null;
            }            
        }

        /// <summary>
        /// Applies one full sort per sorting column, in column order, and materializes each pass
        /// with ToArray. Because LINQ ordering is stable, the last sorting column becomes the
        /// primary key and earlier ones break its ties. For example, sorting by Symbol and then by
        /// Qty groups the orders by Qty, with symbols in order within each Qty. With no sorting
        /// columns, the input sequence is returned unchanged.
        /// </summary>
        private static IEnumerable<MCOrder> GetOrderedOrders(ExportTable table, IEnumerable<MCOrder> orders) 
        {
            var cols = table.Columns.Where(c => !c.TypeSorting.Equals(ETypeSorting.None));
            
            foreach (var col in cols)
            {
                if (col.TypeSorting == ETypeSorting.Ascending)
                    orders = orders.OrderBy(o => GetOrderValue(col, o, true)).ToArray();
                else
                    orders = orders.OrderByDescending(o => GetOrderValue(col, o, true)).ToArray();
            }

            return orders;
        }

        /// <summary>
        /// Maps an export column type to the matching order value, both for cells and for sort
        /// keys. A null stop price, limit price, quantity, filled quantity or fill price becomes 0
        /// or 0.0, and a null generated or fill time becomes new DateTime(), that is
        /// DateTime.MinValue. Column types without a case here, such as the position ones, yield
        /// null. Workspace is null when the strategy's parent is not an MCWorkspace.
        /// </summary>
        private static object GetOrderValue(ExportColumn column, MCOrder order, bool isDefault)
        {
            object result = null;
            switch (column.TypeExport)
            {
                case ETypeExport.Symbol:
                    result = order.StrategyInfo.Instrument;
                    break;
                case ETypeExport.SeriesResolution:
                    result = order.StrategyInfo.Resolution;
                    break;
                case ETypeExport.StopPrice:
                    result = order.OrderOriginalSource.StopPrice;
                    if(result == null) result = 0.0;
                    break;
                case ETypeExport.LimitPrice:
                    result = order.OrderOriginalSource.LimitPrice;
                    if (result == null) result = 0.0;
                    break;
                case ETypeExport.Action:
                    result = order.Action;
                    break;
                case ETypeExport.OrderType:
                    result = order.Type;
                    break;
                case ETypeExport.ActionType:
                    result = order.ActionType;
                    break;
                case ETypeExport.Instruction:
                    result = order.Instruction;
                    break;
                case ETypeExport.Qty:
                    result = order.OrderOriginalSource.Quantity;
                    if (result == null) result = 0;
                    break;
                case ETypeExport.Generated:
                    result = order.GeneratedDateTime;
                    if (result == null) result = new DateTime();
                    break;
                case ETypeExport.Name:
                    result = order.Name;
                    break;
                case ETypeExport.State:
                    result = order.State;
                    break;
                case ETypeExport.Category:
                    result = order.Category;
                    break;
                case ETypeExport.Strategy:
                    result = order.StrategyInfo.AggregatedNameAndInputs;
                    break;
                case ETypeExport.Workspace:
                    result = order.StrategyInfo.Parent is MCWorkspace ? (order.StrategyInfo.Parent as MCWorkspace).Name : null;
                    break;
                case ETypeExport.QtyFilled:
                    result = order.OrderOriginalSource.FilledQuantity;
                    if (result == null) result = 0;
                    break;
                case ETypeExport.AvgFillPrice:
                    result = order.OrderOriginalSource.FillPrice;
                    if (result == null) result = 0.0;
                    break;
                case ETypeExport.FillTime:
                    result = order.FinalizedDateTime;
                    if (result == null) result = new DateTime();
                    break;
            }
            return result;
        }

        /// <summary>
        /// Uses the same sorting scheme as GetOrderedOrders, applied to strategies with keys from
        /// GetOpenPositionValue.
        /// </summary>
        private static IEnumerable<MCStrategy> GetOrderedOpenPositions(ExportTable table, IEnumerable<MCStrategy> strategies)
        {
            var cols = table.Columns.Where(c => !c.TypeSorting.Equals(ETypeSorting.None));

            foreach (var col in cols)
            {
                if (col.TypeSorting == ETypeSorting.Ascending)
                    strategies = strategies.OrderBy(o => GetOpenPositionValue(col, o, true)).ToArray();
                else
                    strategies = strategies.OrderByDescending(o => GetOpenPositionValue(col, o, true)).ToArray();
            }

            return strategies;
        }

        /// <summary>
        /// Maps a column type to a strategy value for the open-positions table. Unmapped types give
        /// null, and unlike GetOrderValue no nulls are replaced here. EntryTime exports the text
        /// form StrategyStartTimeStr.
        /// </summary>
        private static object GetOpenPositionValue(ExportColumn column, MCStrategy strategy, bool isDefault)
        {
            object result = null;
            switch (column.TypeExport)
            {
                case ETypeExport.Symbol:
                    result = strategy.Instrument;
                    break;
                case ETypeExport.SeriesResolution:
                    result = strategy.Resolution;
                    break;
                case ETypeExport.PositionDirection:
                    result = strategy.PositionDirection;
                    break;
                case ETypeExport.PositionSize:
                    result = strategy.PositionSize;
                    break;
                case ETypeExport.EntryPrice:
                    result = strategy.AvgPositionPrice;
                    break;
                case ETypeExport.EntryTime:
                    result = strategy.StrategyStartTimeStr;
                    break;
                case ETypeExport.Profit:
                    result = strategy.NetProfit;
                    break;
                case ETypeExport.Strategy:
                    result = strategy.AggregatedNameAndInputs;
                    break;
                case ETypeExport.Workspace:
                    result = strategy.Parent is MCWorkspace ? (strategy.Parent as MCWorkspace).Name : null;
                    break;
            }
            return result;
        }

        #region Commands

        /// <summary>
        /// Each read builds a new command object. The parameter is cast to MCStrategy, so any other
        /// value, or null, clears the view.
        /// </summary>
        public ICommand SetEnviromentCommand
        {
            get
            {
                return new BaseCommand(
                    _ =>
                    {
                        ViewStrategy = _ as MCStrategy;
                    }
                    );
            }
        }

        /// <summary>
        /// Brings back the kept strategy; the command is enabled only while
        /// IsAvaibleLastViewStrategy holds.
        /// </summary>
        public ICommand SetLastEnviromentCommand
        {
            get
            {
                return new BaseCommand(
                    _ =>
                    {
                        if (LastViewStrategy != null)
                        {
                            ViewStrategy = LastViewStrategy;
                        }
                    },
                    () => IsAvaibleLastViewStrategy);
            }
        }

        /// <summary>
        /// Opens the settings on the details page when a strategy is in view and on the default
        /// page otherwise; the command parameter serves as the dialog owner.
        /// </summary>
        public ICommand ShowSettingsCommand
        {
            get
            {
                return new BaseCommand(
                    (_) =>
                    {
                        ShowSettings(_, IsViewStrategy ? 1 : 0);
                    }
                );
            }
        }

        /// <summary>
        /// The command parameter is taken as the owner window; a parameter that is not a Window
        /// becomes null.
        /// </summary>
        public ICommand DataExportCommand
        {
            get
            {
                return new BaseCommand(
                    (_) =>
                    {
                        DataExport(_ as Window);
                    }
                );
            }
        }

        /// <summary>
        /// Steps back through a fresh snapshot of the strategies and wraps around. For example,
        /// with 3 strategies and the first in view, i is -1 and becomes 2, the last one.
        /// </summary>
        public ICommand PreviousStrategyCommand
        {
            get
            {
                return new BaseCommand(
                    () =>
                    {
                        if (IsViewStrategy)
                        {
                            var strategies = Data.OfType<MCStrategy>().ToArray();
                            if (strategies.Length > 1)
                            {
                                int i = strategies.IndexOf(ViewStrategy) - 1;
                                if (i < 0) i = strategies.Length - 1;
                                ViewStrategy = strategies[i];                                
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Forward version of the same step. For example, with 3 strategies and the last one (index
        /// 2) in view, i becomes 3 and wraps to 0.
        /// </summary>
        public ICommand NextStrategyCommand
        {
            get
            {
                return new BaseCommand(
                    () =>
                    {
                        if (IsViewStrategy)
                        {
                            var strategies = Data.OfType<MCStrategy>().ToArray();
                            if (strategies.Length > 1)
                            {
                                int i = strategies.IndexOf(ViewStrategy) + 1;
                                if (i >= strategies.Length) i = 0;
                                ViewStrategy = strategies[i];
                            }
                        }
                    }
                );
            }
        }

        /// <summary>
        /// Opens the purchase URL from resources without its query string: the text from the first
        /// '?' on is cut, so "page?x=1" becomes "page". A '?' at position 0 stays, since n must be
        /// above 0. The link opens through the shell.
        /// </summary>
        public ICommand LinkStrategyPackCommand
        {
            get
            {
                return new BaseCommand(
                    () =>
                    {
                        Process process = new Process();
                        string url = Properties.Resources.urlPurchase;
                        int n = url.IndexOf('?');

                        if (n > 0)
                        {
                            url = url.Substring(0, n);
                        }

                        process.StartInfo = new System.Diagnostics.ProcessStartInfo(url);
                        process.Start();
                    }
                );
            }
        }

        #endregion Commands

        #region ICustomDataGridView Members

        /// <summary>
        /// Starts from the defaults and changes them in three cases. For a data cell in the Action
        /// column, the back brush is the buy brush when the value text matches the buy resource
        /// name, compared case-insensitively, and the sell brush otherwise, with white text. Other
        /// data cells that are neither selected nor templated get zebra rows: even rows light gray
        /// (245, 245, 245), odd rows white, with black text. Header cells, with a row index of -1
        /// but a valid column, get a blue-gray text color.
        /// </summary>
        public void GetCellStyle(
            CustomDataGridView sender,
            System.Drawing.Rectangle cellBounds,
            string columnName,
            object value,
            int colIndex,
            int rowIndex,
            bool isSelected,
            out Color foreColor,
            out Brush backBrush,
            out Font font,
            Color defaultForeColor,
            Brush defaultBackBrush,
            Font defaultFont,
            BrineLia.SimplesWinForms.ETypeTextSize typeTextSize,
            bool isTemplateApplied)
        {
            backBrush = defaultBackBrush;
            foreColor = defaultForeColor;
            font = defaultFont;

            if (rowIndex > -1 && colIndex > -1)
            {
                if (columnName.Equals(ETypeOrderColumn.Action.ToString(), StringComparison.InvariantCultureIgnoreCase))
                {
                    if (value.ToString().Equals(FTO_BuySell.FTBS_Buy.ToResourceName(), StringComparison.InvariantCultureIgnoreCase))
                        backBrush = _cellColor_Buy;
                    else
                        backBrush = _cellColor_Sell;

                    foreColor = System.Drawing.Color.White;
                    return;
                }
                else if (!isSelected && !isTemplateApplied)
                {
                    if (rowIndex % 2 == 0)
                        backBrush = Color.FromArgb(255, 245, 245, 245).ToBrush();
                    else
                        backBrush = Color.White.ToBrush();

                    foreColor = System.Drawing.Color.Black;
                    return;
                }
            }
            else if (colIndex > -1)
            {
                foreColor = Color.FromArgb(255, 76, 96, 145);
                    // sender is cast to a WinForms Control to read its Name; in the generated and
                    // active order grids, the finalized time, fill price and filled quantity
                    // headers get a paler color.
                    switch (((System.Windows.Forms.Control)sender).Name)
                    {
                        case "GeneratedOrdersGrid":
                        case "ActiveOrdersGrid":
                            if (_notUseColumnInTableGeneratedAndActive.Any(_ => _.Equals(columnName, StringComparison.InvariantCultureIgnoreCase)))
                                foreColor = Color.FromArgb(255, 155, 170, 205);
                            break;
                    }
            }
        }

        /// <summary>
        /// Rows keep the default brush; all styling happens per cell in GetCellStyle.
        /// </summary>
        public Brush GetRowBackBrush(
            CustomDataGridView sender,
            int rowIndex,
            bool isSelected,
            Brush defaultBrush,
            bool isTemplateApplied)
        {
            return defaultBrush;
        }

        /// <summary>
        /// Builds one Pen per side from the default brush and width, so borders look as the grid
        /// would draw them by default; each call creates a new set of pens.
        /// </summary>
        public BrineLia.SimplesWinForms.Thickness<Pen> GetBorderLine(
            CustomDataGridView sender,
            string columnName,
            int colIndex,
            int rowIndex,
            bool isSelected,
            BrineLia.SimplesWinForms.Thickness<Brush> defaultBrush,
            BrineLia.SimplesWinForms.Thickness<float> defaultWidth,
            bool isTemplateApplied)
        {
            return new BrineLia.SimplesWinForms.Thickness<Pen>(new Pen(defaultBrush.Top, defaultWidth.Top),
                    new Pen(defaultBrush.Left, defaultWidth.Left),
                    new Pen(defaultBrush.Right, defaultWidth.Right),
                    new Pen(defaultBrush.Bottom, defaultWidth.Bottom));
        }

        #endregion ICustomDataGridView Members

    }
}
