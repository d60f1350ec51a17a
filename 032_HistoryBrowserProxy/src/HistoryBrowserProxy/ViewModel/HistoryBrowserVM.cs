/*
 * View model of the history browser window. It holds the current HBLogEnviroment and hands it to
 * three child view models (text logs, events, orders). A ShowType value, mirrored by four bool
 * properties, picks the visible page. Logs are opened through the HBLogManager singleton, and
 * failures are reported through OnErrors. Initialize may start a thread that pings a callback
 * every five seconds until Dispose clears the shared flag or a ping fails. Dispose then detaches
 * the environment, disposes the children and calls the callback's Closed off the calling thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model_COM;
using Microsoft.Win32;
using BrineLia;
using VisualLibrary.SimplesNET;

namespace HistoryBrowserProxy.ViewModel
{
    public  class HistoryBrowserVM : BaseViewModel
    {
        /// <summary>
        /// Prefixes the environment's title when one is loaded, otherwise shows only the resource
        /// text.
        /// </summary>
        public string Title
        {
            get
            {
                if (LogEnviroment != null)
                    return $"{LogEnviroment.Title} - {Properties.Resources.HistoryBrowser}";

                return Properties.Resources.HistoryBrowser;
            }
        }

        private HBLogEnviroment _logEnviroment;
        public HBLogEnviroment LogEnviroment
        {
            get { return _logEnviroment; }
            // Private: only SetHBEnviroment replaces the environment, so event subscriptions stay
            // paired with it.
            private set
            {
                _logEnviroment = value;
                OnPropertyChanged(() => LogEnviroment);
            }
        }
                        
        /// <summary>
        /// Both GlobalSettings and LogManager return process-wide singletons, so all instances of
        /// this class share them.
        /// </summary>
        public HBGlobalSettings GlobalSettings
        {
            get
            {
                return HBGlobalSettings.Instance;
            }
        }

        public IHBCallBack CallBack { get; private set; }

        public HBLogManager LogManager
        {
            get
            {
                return HBLogManager.Instance;
            }
        }
       
        private TypeShow _showType;
        public TypeShow ShowType
        {
            get { return _showType; }
            // Every assignment, even of the same value, re-raises change notifications for
            // ShowType and all four IsView properties.
            set
            {
                _showType = value;
                OnChangeShowType();
            }
        }

        private TextLogsVM _textLogs;
        public TextLogsVM TextLogs
        {
            get { return _textLogs; }
            set
            {
                _textLogs = value;
                OnPropertyChanged(() => TextLogs);
            }
        }

        private HistoryOrderVM _orderLogs;
        public HistoryOrderVM OrderLogs
        {
            get { return _orderLogs; }
            set
            {
                _orderLogs = value;
                OnPropertyChanged(() => OrderLogs);
            }
        }

        private HistoryEventsVM _eventsLogs;
        public HistoryEventsVM EventsLogs
        {
            get { return _eventsLogs; }
            set
            {
                _eventsLogs = value;
                OnPropertyChanged(() => EventsLogs);
            }
        }

        private IEnumerable<string> _lRecentLogsView;
        public IEnumerable<string> LRecentLogsView
        {
            get { return _lRecentLogsView; }
            set
            {
                _lRecentLogsView = value;
                OnPropertyChanged(() => LRecentLogsView);
            }
        }

        /// <summary>
        /// These four properties act like a radio group: a setter only reacts to true, so setting
        /// one to false never changes the page.
        /// </summary>
        public bool IsViewRecentLogs
        {
            get { return ShowType == TypeShow.Main; }
            set { if (value) ShowType = TypeShow.Main; }
        }

        public bool IsViewTextLogs
        {
            get { return ShowType == TypeShow.TextLogs; }
            set { if (value) ShowType = TypeShow.TextLogs; }
        }

        public bool IsViewEvents
        {
            get { return ShowType == TypeShow.Events; }
            set { if (value) ShowType = TypeShow.Events; }
        }

        public bool IsViewOrderID
        {
            get { return ShowType == TypeShow.OrderID; }
            set { if (value) ShowType = TypeShow.OrderID; }
        }

        /// <summary>
        /// Recomputed on every read; true when any module in the environment is marked damaged or
        /// has a bad time, and false when no environment is loaded.
        /// </summary>
        public bool IsProblemOfData
        {
            get
            {
                ILogsModuleExt[] damageMods = LogEnviroment != null
                                        ? LogEnviroment.GetFlatListLogsModule().Where(m => m.IsDamage || m.IsBadTime).ToArray()
                                        : new LogsModule[0];

                return damageMods.Any();
            }
        }

        /// <summary>
        /// For each problem module, writes its path followed by one line per problem; the result is
        /// trimmed, so no problems gives "".
        /// </summary>
        public string ProblemOfDataDesc
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                ILogsModuleExt[] damageMods = LogEnviroment != null
                                        ? LogEnviroment.GetFlatListLogsModule().Where(m => m.IsDamage || m.IsBadTime).ToArray()
                                        : new LogsModule[0];
                foreach (ILogsModuleExt m in damageMods)
                {
                    sb.AppendLine(m.LogsPath);
                    if (m.IsDamage) sb.AppendLine($"Damage data time \"{m.DamageTime}\" of line \"{m.DamageLine}\"");
                    if (m.IsBadTime) sb.AppendLine($"Bad data time of line \"{m.BadTimeLine}\"");
                }

                return sb.ToString().Trim();
            }
        }

        /// <summary>
        /// Receives user-facing error text; may be left null, and every caller checks it before
        /// invoking.
        /// </summary>
        public Action<string> OnErrors { get; set; }
      
        private bool _isViewLoading;
        public bool IsViewLoading 
        {
            get { return _isViewLoading; }
            set 
            {
                _isViewLoading = value;
                OnPropertyChanged(() => IsViewLoading);
            }
        }

        private bool _isViewLoadingChanged;
        public bool IsViewLoadingChanged 
        {
            get { return _isViewLoadingChanged; }
            set
            {
                _isViewLoadingChanged = value;
                OnPropertyChanged(() => IsViewLoadingChanged);
            }
        }

        /// <summary>
        /// Guards the ping loop; it is read and written only under the static _syncCallBack lock.
        /// </summary>
        private bool _isJobCallBack;
        private int thisIdx;
        private static object _syncCallBack = new object();
        /// <summary>
        /// Static counter of constructed instances; each instance keeps its own number in thisIdx.
        /// </summary>
        private static int countEx = 0;
        /// <summary>
        /// Null until Initialize runs, so the order-page handler does nothing before then; after
        /// Initialize it always has a value because the argument is non-nullable.
        /// </summary>
        private Nullable<ShowParameters> _parameters;
        /// <summary>
        /// Makes the order-page selection in OrderLogs_PropertyChanged happen only once per
        /// instance.
        /// </summary>
        private bool isFirstInit = false;

        /// <summary>
        /// Children start with no environment; subscribing to the shared recent-logs list keeps
        /// LRecentLogsView current, and the OrderLogs subscription drives the selection requested
        /// by Initialize.
        /// </summary>
        public HistoryBrowserVM() : base(null)
        {         
            _textLogs = new TextLogsVM(null);
            _orderLogs = new HistoryOrderVM(null);
            _eventsLogs = new HistoryEventsVM(null);
            countEx++;
            thisIdx = countEx;

            GlobalSettings.LRecentLogs.CollectionChanged += LRecentLogs_CollectionChanged;
            LRecentLogsView = GlobalSettings.LRecentLogs;
            OrderLogs.PropertyChanged += OrderLogs_PropertyChanged;

            EnviromentDataTypes = System.Enum.GetValues(typeof(TypeEnviromentData)).Cast<TypeEnviromentData>().ToArray();
            OnPropertyChanged(() => EnviromentDataTypes);
        }
              
        /// <summary>
        /// When the parameters ask for the order page and the environment is already initialized,
        /// filled and changed, its changes are filled before it is attached. A non-null callback
        /// starts the ping thread.
        /// </summary>
        public void Initialize(HBLogEnviroment env, IHBCallBack callBack, ShowParameters parameters)
        {
            _parameters = parameters;

            if (_parameters.HasValue)
            {
                if (_parameters.Value.ShowType == TypeShow.OrderID)
                {
                    if (env != null && env.IsInitialized && env.IsFilled && env.HasChanged)
                    {
                        env.FillChanged();                        
                    }
                }
            }

            SetHBEnviroment(env);
            CallBack = callBack;
            if (CallBack != null)
            {
                new Thread(() => JobCallBack()).Start();
            }            
        }

        /// <summary>
        /// Only one loop runs at a time: a thread that finds the flag already set exits at once.
        /// Each pass pings, sleeps 5000 ms and re-reads the flag, so Dispose stops the loop within
        /// about five seconds. A failed ping clears CallBack and ends the loop.
        /// </summary>
        private void JobCallBack()
        {
            bool isRunning = false;
            lock (_syncCallBack)
            {
                if (!_isJobCallBack) isRunning = _isJobCallBack = true;
            }

            while (isRunning)
            {
                if (CallBack == null) return;
                
                try
                {
                    CallBack.Ping();
                }
                catch (Exception ex)
                {
                    this.CallBack = null;
                    return;
                }

                Thread.Sleep(5000);

                lock (_syncCallBack)
                {
                    isRunning = _isJobCallBack;
                }
            }
        }

        private void OnChangeShowType()
        {
            OnPropertyChanged(() => ShowType);
            OnPropertyChanged(() => IsViewRecentLogs);
            OnPropertyChanged(() => IsViewTextLogs);
            OnPropertyChanged(() => IsViewEvents);
            OnPropertyChanged(() => IsViewOrderID);
        }

        /// <summary>
        /// Unhooks and unsubscribes the old environment before the swap so it no longer raises
        /// events here. A new environment opens the text page and gets a synthetic IsInitialized
        /// notification, so the loading flags reflect its current state at once. That handler can
        /// reentrantly call SetHBEnviroment(null), which is why the children below get the
        /// LogEnviroment property rather than env.
        /// </summary>
        public void SetHBEnviroment(HBLogEnviroment env)
        {
            if (LogEnviroment != null)
            {
                LogEnviroment.PropertyChanged -= LogEnviroment_PropertyChanged;
                LogEnviroment.UnSubscribe(true);
            }

            LogEnviroment = env;

            if (LogEnviroment != null)
            {
                ShowType = TypeShow.TextLogs;
                LogEnviroment.PropertyChanged += LogEnviroment_PropertyChanged;
                LogEnviroment_PropertyChanged(LogEnviroment, new PropertyChangedEventArgs(Notify.GetPropertyName(() => LogEnviroment.IsInitialized)));
            }
            else
            {
                ShowType = TypeShow.Main;
                IsViewLoading = false;
                IsViewLoadingChanged = false;
            }

            TextLogs.SetHBEnviroment(LogEnviroment);
            EventsLogs.SetHBEnviroment(LogEnviroment);
            OrderLogs.SetHBEnviroment(LogEnviroment);

            OnPropertyChanged(() => Title);            
            OnPropertyChanged(() => IsProblemOfData);
            OnPropertyChanged(() => ProblemOfDataDesc);
        }
                                     
        /// <summary>
        /// Blank paths are ignored; the manager either returns an environment to attach or leaves
        /// it null and supplies the error text passed to OnErrors.
        /// </summary>
        public void OpenLogs(string logPath, TypeEnviromentData enviromentDataType)
        {
            if (string.IsNullOrWhiteSpace(logPath)) return;

            HBLogEnviroment env = null;
            string info = string.Empty;
            LogManager.SubscribeEnviroment(logPath, enviromentDataType, out env, out info);

            if (env != null)
            {
                SetHBEnviroment(env);
            }
            else
            {
                if (OnErrors != null) OnErrors(info);
            }
        }

        /// <summary>
        /// Each command getter builds a new BaseCommand; cancelling simply detaches the current
        /// environment.
        /// </summary>
        public ICommand CancelLoadingCommand
        {
            get
            {
                return new BaseCommand(() => SetHBEnviroment(null));
            }
        }

        public ICommand OpenLogsFileCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    OpenFileDialog dialog = new OpenFileDialog();
                    // The command parameter, when it is a Window, owns the dialog; only a
                    // confirmed choice opens the file with the currently selected data type.
                    dialog.Filter = "Text File (*.txt)|*.txt|ZIP Arhive (*.zip)|*.zip";
                    dialog.ValidateNames = false;
                    dialog.CheckFileExists = false;
                    dialog.CheckPathExists = true;
                    
                    bool? isOK = dialog.ShowDialog(x as Window);
                    if(isOK.HasValue && isOK.Value)
                    {
                        string filePath = dialog.FileName;
                        OpenLogs(filePath, SelectedEnviromentDataType);
                    }
                });
            }
        }

        public ICommand OpenLogsFolderCommand
        {
            get
            {
                return new BaseCommand((x) =>
                    {
                        string path = "";
                        if (VLFileHelper.GetPathDialog(ref path, x as Window))
                        {
                            OpenLogs(path, SelectedEnviromentDataType);
                        }
                    });
            }
        }

        /// <summary>
        /// Accepts either a path string or an object array {path, kind}. The kind text "Codes" or
        /// "All" selects that type, and any other string selects Sessions. A missing or non-string
        /// kind keeps SelectedEnviromentDataType; {path, "All"} opens path as All.
        /// </summary>
        public ICommand OpenLogsCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    if (x is string)
                    {
                        OpenLogs((string)x, SelectedEnviromentDataType);
                    }
                    else
                    {
                        object[] arr = x as object[];
                        if (arr != null)
                        {
                            string path = arr.Length > 0 ? arr[0] as string : null;
                            TypeEnviromentData pathType = SelectedEnviromentDataType;
                            if (arr.Length > 1 && arr[1] is string)
                            {
                                if (System.Object.Equals(arr[1], "Codes")) { pathType = TypeEnviromentData.Codes; }
                                else if (System.Object.Equals(arr[1], "All")) { pathType = TypeEnviromentData.All; }
                                else { pathType = TypeEnviromentData.Sessions; }
                            }

                            if (!string.IsNullOrWhiteSpace(path)) OpenLogs(path, pathType);
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Starts the folder dialog at the current temp path and stores a new one only when the
        /// dialog reports success.
        /// </summary>
        public ICommand OpenTempPathCommand
        {
            get
            {
                return new BaseCommand((x) =>
                {
                    string path = GlobalSettings.TempPath;
                    if (VLFileHelper.GetPathDialog(ref path, x as Window))
                    {
                        GlobalSettings.TempPath = path;
                    }
                });
            }
        }
      
        /// <summary>
        /// Reacts only to IsInitialized and IsFilled. Neither set shows loading; filled but not
        /// initialized shows the changed-loading state; initialized clears both. Once both are true
        /// and IsDataAny is explicitly false, pending changes are filled, or else an error is
        /// reported and the environment is detached. Otherwise the problem properties are
        /// refreshed.
        /// </summary>
        private void LogEnviroment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HBLogEnviroment env = sender as HBLogEnviroment;
            if (env != null)
            {
                if (e.PropertyName == Notify.GetPropertyName(()=> env.IsInitialized) ||
                    e.PropertyName == Notify.GetPropertyName(()=> env.IsFilled))
                {
                    IsViewLoading = !env.IsInitialized && !env.IsFilled;
                    IsViewLoadingChanged = !IsViewLoading && !env.IsInitialized;
                    
                    if (env.IsInitialized && env.IsFilled)
                    {
                        if (env.IsDataAny.HasValue && env.IsDataAny.Value == false)
                        {
                            if (env.CheckIsHasChanged())
                            {
                                env.FillChanged();
                            }
                            else
                            {
                                if (OnErrors != null) OnErrors($"No data in loadable path \"{env.LogsPath}\"");

                                SetHBEnviroment(null);
                            }
                        }
                        else
                        {
                            OnPropertyChanged(() => IsProblemOfData);
                            OnPropertyChanged(() => ProblemOfDataDesc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One-shot handler for the order page requested by Initialize. When the order document is
        /// first created, it switches the page and selects the first actual order with a broker id
        /// equal to OrderID, ignoring case. If none matches, the selection is left unchanged.
        /// </summary>
        private void OrderLogs_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            HistoryOrderVM objVM = sender as HistoryOrderVM;
            if (objVM != null)
            {
                if (_parameters.HasValue && !isFirstInit && _parameters.Value.ShowType == TypeShow.OrderID)
                {
                    if (e.PropertyName == Notify.GetPropertyName(() => objVM.IsDocumentCreated))
                    {
                        if (objVM.IsDocumentCreated)
                        {
                            isFirstInit = true;
                            ShowType = _parameters.Value.ShowType;
                            if (!string.IsNullOrWhiteSpace(_parameters.Value.OrderID))
                            {
                                var fnd = OrderLogs.ActualOrders.Where(o => o.BrokersId.Any(b => string.Equals(b.Item1, _parameters.Value.OrderID, StringComparison.InvariantCultureIgnoreCase))).FirstOrDefault();
                                if (fnd != null)
                                {
                                    OrderLogs.SelectedActualOrder = OrderLogs.ActualOrders.IndexOf(fnd);
                                }
                            }
                        }
                    }
                }
            }
        }

        private void LRecentLogs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Going through null before the same list reference raises two notifications, so bound
            // views re-read the collection rather than keep a reference that looks unchanged.
            LRecentLogsView = null;
            LRecentLogsView = GlobalSettings.LRecentLogs;
        }

        /// <summary>
        /// Filled once in the constructor with every value of TypeEnviromentData in declaration
        /// order.
        /// </summary>
        public TypeEnviromentData[] EnviromentDataTypes
        {
            get; private set;
        }

        private TypeEnviromentData _selectedEnviromentDataType;
        public TypeEnviromentData SelectedEnviromentDataType
        {
            get { return _selectedEnviromentDataType; }
            set
            {
                _selectedEnviromentDataType = value;
                OnPropertyChanged(() => SelectedEnviromentDataType);
            }
        }

        public override void Dispose()
        {
            Dispose(0L);
        }

        /// <summary>
        /// Detaches the environment, clears the ping flag so the loop ends after its current sleep,
        /// and disposes the children. Closed(handle) runs on a new thread, so a slow or failing
        /// callback cannot block disposal; a failure just clears CallBack.
        /// </summary>
        public void Dispose(long handle)
        {
            SetHBEnviroment(null);

            lock (_syncCallBack)
            {
                _isJobCallBack = false;
            }
            TextLogs.Dispose();
            OrderLogs.Dispose();
            EventsLogs.Dispose();

            if (CallBack != null)
            {
                new Thread(new ThreadStart(() =>
                    {
                        try
                        {
                            CallBack.Closed(handle);
                        }
                        catch (Exception ex)
                        {
                            CallBack = null;
                        }
                    })).Start();
            }
        }
    }
}
