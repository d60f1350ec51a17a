/*
 * Keeps one process-wide manager that finds running host processes exposing an order-monitor COM
 * connector, mirrors their strategies into a tree of instances, workspaces and strategies, and
 * polls subscribed strategies for info and orders. Subscribe starts TimerJob on a long-running
 * task. While subscribers exist, TimerJob reconnects containers, runs CheckAllStrategies on the
 * captured synchronization context to reconcile the tree and raise CollectionChanged, then
 * refreshes each subscribed strategy and reports it through StrategyFilled. Show opens or
 * reactivates views and counts them, and CheckParametersApp records owner process IDs and starts
 * JobFollow. JobFollow checks every five seconds and shuts the application down once no view,
 * followed process or other holder of the startup event remains.
 */
using ComAutomationWrappers;
using FTOProxy.Interface;
using FTOProxy.Model.MCData;
using Newtonsoft.Json;
using BrineLia;
using StrategyOrdersMonitor.Interop;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Security.AccessControl;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;

namespace FTOProxy.Model
{
    public class FTOManager : Notify, IDisposable, INotifyCollectionChanged
    {
        /// <summary>
        /// Pairs a connected container with the order-monitor connector taken from it, so both are
        /// released together; TimerJob keys these by the container's process ID.
        /// </summary>
        private class ContainerWrapperHelper : IDisposable
        {
            private IOrderMonitorDataSource _orderMonitor;
            public ContainerWrapper Container { get; private set; }
            public IOrderMonitorDataSource OrderMonitor
            {
                get { return _orderMonitor; }
                private set { _orderMonitor = value; }
            }

            public ContainerWrapperHelper(ContainerWrapper container, IOrderMonitorDataSource orderMonitor)
            {
                Container = container;
                OrderMonitor = orderMonitor;
            }

            /// <summary>
            /// Releases the COM reference to the connector and nulls the field before disposing the
            /// container; TimerJob calls this for every container still connected when its loop
            /// ends.
            /// </summary>
            public void Dispose()
            {
                COMUtils.ReleaseComRef(_orderMonitor);
                _orderMonitor = null;
                Container.Dispose();
            }
        }

        #region Private Variables
        /// <summary>
        /// Static lock guarding singleton creation, _followProcesses, _countOpenedWindows, removals
        /// from _openedWindows and the _isJobFollow flag.
        /// </summary>
        private static object _syncManager = new object();
        /// <summary>
        /// Static lock guarding only the _isJobTimer flag.
        /// </summary>
        private static object _syncSubscribers = new object();
        private System.Security.AccessControl.EventWaitHandleSecurity _EwhSecurity;
        private static FTOManager _ftoManager;
        /// <summary>
        /// Number of non-subscription views open or being created; JobFollow keeps the process
        /// alive while it is above zero.
        /// </summary>
        private int _countOpenedWindows;
        private bool _isMCStrategiesContains;
        /// <summary>
        /// Views shown by Show, searched to reactivate an existing strategy view instead of opening
        /// a second one; each view removes itself in its Closing handler.
        /// </summary>
        private List<Window> _openedWindows = new List<Window>();
        /// <summary>
        /// Set while a JobFollow loop runs; CheckParametersApp can poll it to wait for that loop to
        /// start.
        /// </summary>
        private bool _isJobFollow;
        /// <summary>
        /// Set while TimerJob's polling loop runs, so that later callers return at once.
        /// </summary>
        private bool _isJobTimer;
        #endregion

        #region Properties
        /// <summary>
        /// Captured in the constructor; TimerJob and SetStrategyInfo use Send to run tree changes
        /// and order appends synchronously on this context.
        /// </summary>
        private SynchronizationContext _syncContext { get; set; }
        /// <summary>
        /// Owner process IDs registered through CheckParametersApp; while any of them still runs,
        /// JobFollow does not shut down.
        /// </summary>
        private List<Int64> _followProcesses { get; set; }
        /// <summary>
        /// Raises change notification on every set, even when the value does not change;
        /// CheckAllStrategies sets it to true when it creates the first strategy node.
        /// </summary>
        public bool IsMCStrategiesContains
        {
            get { return _isMCStrategiesContains; }
            set
            {
                _isMCStrategiesContains = value;
                OnPropertyChanged(() => IsMCStrategiesContains);
            }
        }
        public FTOGlobalSettings GlobalSettings { get { return FTOGlobalSettings.Instance; } }
        /// <summary>
        /// Double-checked lock: the outer null test avoids locking once the manager exists, and the
        /// inner test stops two threads that both saw null from each building a manager.
        /// </summary>
        public static FTOManager Instance
        {
            get
            {
                if (_ftoManager == null)
                {
                    lock (_syncManager)
                    {
                        if (_ftoManager == null)
                            _ftoManager = new FTOManager();
                    }
                }
                return _ftoManager;
            }
        }
        /// <summary>
        /// Top level of the tree, one MCInstance per connected host process with the process ID as
        /// its ID; items are added and removed only in CheckAllStrategies.
        /// </summary>
        public ObservableCollection<MCInstance> Instances { get; private set; }
        /// <summary>
        /// Built lazily on first read with an allow rule granting the "Everyone" account full
        /// control, so the named event in CheckJobFollow carries that rule. Exceptions are
        /// swallowed, so the getter can return null or an object without the rule.
        /// </summary>
        private EventWaitHandleSecurity EwhSecurity
        {
            get
            {
                try
                {
                    if (_EwhSecurity == null)
                    {
                        _EwhSecurity = new EventWaitHandleSecurity();
                        System.Security.AccessControl.EventWaitHandleAccessRule rule = new EventWaitHandleAccessRule("Everyone", EventWaitHandleRights.FullControl, System.Security.AccessControl.AccessControlType.Allow);
                        _EwhSecurity.AddAccessRule(rule);
                    }
                }
                catch (Exception) { }
                return _EwhSecurity;
            }
        }
        /// <summary>
        /// Maps each subscriber to the strategy it follows; a null value means the subscriber wants
        /// the whole tree, which makes every TimerJob pass run CheckAllStrategies.
        /// </summary>
        private ConcurrentDictionary<ISubscriber, MCStrategy> _subscribers { get; set; }
        public event NotifyCollectionChangedEventHandler CollectionChanged;
        public event MCInstanceCollectionChanged InstancesCollectionChanged;
        public event ApplicationShutDown OnApplicationShutDown;

        private bool _isNotLicenseSupported;
        /// <summary>
        /// Notifies only on a real change; TimerJob sets it from whether a connector cast failed
        /// and whether any container connected.
        /// </summary>
        public bool IsNotLicenseSupported
        {
            get { return _isNotLicenseSupported; }
            set
            {
                if (_isNotLicenseSupported != value)
                {
                    _isNotLicenseSupported = value;
                    OnPropertyChanged(() => IsNotLicenseSupported);
                }
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Private, so Instance is the only way to build it. It subscribes to
        /// Application.Current.Exit, so a WPF Application must exist on first use; reading
        /// GlobalSettings forces the settings singleton to be created here.
        /// </summary>
        private FTOManager()
        {
            _syncContext = BaseViewModel.GetSynchronizationContext();
            _subscribers = new ConcurrentDictionary<ISubscriber, MCStrategy>();
            Instances = new ObservableCollection<MCInstance>();
            _followProcesses = new List<long>();
            Application.Current.Exit += new ExitEventHandler(Application_Exit);
            var tmpSettings = GlobalSettings;
        }
        #endregion

        #region Methods
        /// <summary>
        /// A second call with the same subscriber replaces its strategy. Every call starts a new
        /// long-running task for TimerJob, and that task returns at once if a loop is already
        /// polling.
        /// </summary>
        public void Subscribe(ISubscriber obj, MCStrategy strategy = null)
        {
            _subscribers.AddOrUpdate(obj, strategy, (keyVal, existVal) =>
                                                    {
                                                        return strategy;
                                                    });
            new Task(() =>
                     {
                         TimerJob();
                     }, TaskCreationOptions.LongRunning)
                .Start();
        }

        /// <summary>
        /// Removing the last subscriber makes TimerJob's loop condition false, so the loop ends
        /// after its current pass and sleep and disposes its containers.
        /// </summary>
        public void UnSubscribe(ISubscriber obj)
        {
            MCStrategy _strategy;
            _subscribers.TryRemove(obj, out _strategy);
        }

        /// <summary>
        /// Polling loop with one pass per GlobalSettings.CheckChangesTime. Each pass finds new
        /// containers, drops those whose process is gone, reconciles the tree when needed, then
        /// fetches info and orders for each distinct subscribed strategy and passes it to every
        /// subscriber. It runs on a background task, and UI-bound work goes through
        /// _syncContext.Send.
        /// </summary>
        public void TimerJob()
        {
            // Set by the container selection below when a connector cannot be cast, then read to
            // update IsNotLicenseSupported.
            bool isInvalidCastException = false;

            #region Check IsWork
            bool _isMethodWork = true;
            // Lets only one loop run at a time: the first caller sets _isJobTimer and proceeds,
            // and later callers return at once. _isJobTimer is cleared when this loop exits, so a
            // later Subscribe call starts a new one.
            lock (_syncSubscribers)
            {
                if (!_isJobTimer)
                {
                    _isJobTimer = true;
                    _isMethodWork = false;
                }
            }
            if (_isMethodWork)
                return;
            #endregion

            // Owned by this loop: maps process ID to connected helper and is kept across passes,
            // so existing connections are reused.
            var connectedContainers = new Dictionary<Int32, ContainerWrapperHelper>();
            while (_subscribers.Any())
            {
                #region Job

                // Snapshot of the distinct subscribed strategies, with null included when some
                // subscriber wants the whole tree; subscribers added during a pass are seen on the
                // next one.
                var strategies = _subscribers.Select(pair => pair.Value).Distinct().ToArray();
                var containerIds = connectedContainers.Keys.ToArray();
                int[] currentProcessIDs;
                isInvalidCastException = false;

                // Passes the IDs already connected and receives every current process ID in
                // currentProcessIDs. Each returned container is asked for the connector by its
                // key, and containers without an IOrderMonitorDataSource, or whose lookup throws,
                // are disposed and dropped.
                var currentContainers = ContainerWrapper.GetProductContainers(containerIds, out currentProcessIDs, "BraraVex")
                                                        //Avoid Exception if it is trial version
                                                        .Select(container =>
                                                                {
                                                                    try
                                                                    {
                                                                        if (container != null && container.Container != null)
                                                                        {
                                                                            object connector = container.Container["1116d137-104c-4c8c-a822-0f968b8e5d3b"];
                                                                            IOrderMonitorDataSource monitor = connector as IOrderMonitorDataSource;
                                                                            if (monitor != null)
                                                                                return new ContainerWrapperHelper(container, monitor);
                                                                        }
                                                                    }
                                                                    catch (InvalidCastException e)
                                                                    {
                                                                        // A failed cast is tracked apart from other
                                                                        // exceptions, because only it feeds
                                                                        // IsNotLicenseSupported.
                                                                        isInvalidCastException = true;
                                                                        Trace.TraceError(e.Message);
                                                                    }
                                                                    catch (Exception e)
                                                                    {
                                                                        Trace.TraceError(e.Message);
                                                                    }

                                                                    if (container != null)
                                                                        container.Dispose();
                                                                    return null;
                                                                })
                                                        .Where(container => container != null)
                                                        .ToArray();

                // Example: a cast failed and nothing connected this pass, so the flag becomes
                // true; a cast failed but another container connected, so it becomes false.
                // Without a cast failure the flag is only ever cleared, once some container
                // connects.
                if (isInvalidCastException)
                    IsNotLicenseSupported = !currentContainers.Any();
                else if (IsNotLicenseSupported && currentContainers.Any())
                    IsNotLicenseSupported = false;

                bool anyChanges = false;
                // Uses the IDs from before this pass's additions: a previously connected process
                // missing from currentProcessIDs is dropped, and that forces a full reconcile
                // below.
                foreach (var id in containerIds)
                {
                    if (!currentProcessIDs.Contains(id))
                    {
                        connectedContainers.Remove(id);
                        anyChanges = true;
                    }
                }

                // Tree strategies marked for deletion; if any exist, they also force a full
                // reconcile so the host is told to remove them.
                var strategiesMon = TreeBase.GetFlatList(Instances).OfType<MCStrategy>().Where(s => s.CanDelete).ToArray();

                // New connections are keyed by process ID; Dictionary.Add throws on a key that is
                // already present.
                foreach (var container in currentContainers)
                    connectedContainers.Add(container.Container.ProcessID, container);
                containerIds = connectedContainers.Keys.ToArray();
                // Snapshot of subscribers, used both by CheckAllStrategies and for StrategyFilled
                // in this pass.
                var connectors = _subscribers.Keys.ToArray();

                // A full reconcile runs when some subscriber wants the whole tree, a container
                // disappeared or a strategy awaits deletion; otherwise only the subscribed
                // strategies are refreshed.
                if (strategies.Contains(null) || anyChanges || strategiesMon.Any())
                {
                    //Check all strategies
                    Dictionary<ContainerHelper, JS_Strategy[]> containersInfo = new Dictionary<ContainerHelper, JS_Strategy[]>();
                    foreach (var id in containerIds)
                    {
                        try
                        {
                            var container = connectedContainers[id];
                            // Deletable strategies are matched to this container through their
                            // top-level MCInstance, whose ID is the process ID, and are removed in
                            // the host before its list is read.
                            var deleted = strategiesMon.Where(s => (s.FirstParent as MCInstance).ID == id).ToArray();
                            if (deleted.Any())
                            {
                                foreach (var del in deleted)
                                {
                                    container.OrderMonitor.RemoveStrategy(del.ID);
                                }
                            }

                            // If this JSON cannot be parsed, the container is skipped for this
                            // pass but stays connected; since it is then missing from
                            // containersInfo, CheckAllStrategies treats its instance as removed.
                            string strategiesInfoJson = container.OrderMonitor.GetStrategies();
                            JS_Strategy[] strategiesInfo = null;

                            try
                            {
                                strategiesInfo = JSStructsConverter.DeserializeObject<JS_Strategy[]>(strategiesInfoJson);
                            }
                            catch (Exception e)
                            {
                                Trace.TraceError(string.Format("DeserializeObject_Strategies: {0}\nData: {1}", e.Message, strategiesInfoJson));
                                continue;
                            }
                            containersInfo.Add(new ContainerHelper(container.Container.ProcessID, container.Container.WindowTitle),
                                               strategiesInfo);
                        }
                        catch (Exception e)
                        {
                            // Any other failure while talking to this container disconnects it
                            // from the loop's dictionary.
                            connectedContainers.Remove(id);
                            Trace.TraceInformation(string.Format("Process id: {0} not found. {1}", id, e.Message));
                        }
                    }

                    // Send blocks until the reconcile has finished on the synchronization context,
                    // so the refresh below works on the updated tree.
                    _syncContext.Send(state =>
                    {
                        CheckAllStrategies(containersInfo, connectors);
                    }, null);

                    // Re-read after the reconcile, so subscriptions changed in the meantime are
                    // used for the refresh below.
                    strategies = _subscribers.Select(pair => pair.Value).Distinct().ToArray();
                }

                #region ForeCast

                var forecastingSWStrategies = new Dictionary<MCStrategy, string[]>();
                foreach (var strategy in strategies)
                {
                    if (strategy != null)
                    {
                        // The strategy's top-level MCInstance gives the process ID of the
                        // container to query.
                        var instance = strategy.FirstParentCast<MCInstance>();
                        if (instance != null)
                        {
                            if (connectedContainers.ContainsKey(instance.ID))
                            {
                                var container = connectedContainers[instance.ID];
                                string strategiesInfoJson = "";

                                try
                                {
                                    // A reply with no non-whitespace character marks the strategy
                                    // read-only and skips info and orders.
                                    strategiesInfoJson = container.OrderMonitor.GetStrategyInfo(strategy.ID);
                                    strategy.IsReadOnly = !strategiesInfoJson.Trim().Any();
                                    if (!strategy.IsReadOnly)
                                    {
                                        JS_StrategyInfo strategyInfo = null;

                                        try
                                        {
                                            strategyInfo = JSStructsConverter.DeserializeObject<JS_StrategyInfo>(strategiesInfoJson);
                                        }
                                        catch (Exception e)
                                        {
                                            Trace.TraceError(string.Format("DeserializeObject_StrategyInfo: {0}\nData: {1}", e.Message, strategiesInfoJson));
                                            // continue moves to the next strategy, which also
                                            // skips StrategyFilled for this one.
                                            continue;
                                        }

                                        // SetStrategyInfo returns the host's on/off flag, so a
                                        // strategy that is switched off becomes read-only.
                                        strategy.IsReadOnly = !SetStrategyInfo(strategy, strategyInfo);
                                        // Orders are fetched while the strategy is on and once
                                        // more after it turns off. Trace: on gives a fetch and
                                        // IsFullData false; the first off pass fetches and sets
                                        // IsFullData true; later off passes skip the fetch until
                                        // the strategy is on again.
                                        if (!strategy.IsReadOnly || !strategy.IsFullData)
                                        {
                                            strategy.IsFullData = strategy.IsReadOnly;
                                            string jsonGO = "";
                                            string jsonWO = "";
                                            string jsonFO = "";

                                            // Fills the generated, working and finalized order
                                            // JSON strings for this strategy ID, passing
                                            // CountFinalizedOrders along.
                                            container.OrderMonitor.GetStrategyOrders(strategy.ID,
                                                                                     strategy.CountFinalizedOrders, out jsonGO, out jsonWO,
                                                                                     out jsonFO);

                                            // The three lists are parsed and appended on the
                                            // synchronization context, each on its own, so a blank
                                            // or bad string skips only that list.
                                            _syncContext.Send(state =>
                                            {
                                                #region Generate Orders
                                                if (!string.IsNullOrWhiteSpace(jsonGO))
                                                {
                                                    JS_Order[] generated = null;
                                                    try
                                                    {
                                                        generated = JSStructsConverter.DeserializeObject<JS_Order[]>(jsonGO);
                                                        strategy.AppendGeneratedOrders(generated);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Trace.TraceError(string.Format("AppendGeneratedOrders: {0}\nData: {1}", e.Message, jsonGO));
                                                    }
                                                }
                                                #endregion

                                                #region Active Orders
                                                if (!string.IsNullOrWhiteSpace(jsonWO))
                                                {
                                                    JS_Order[] active = null;
                                                    try
                                                    {
                                                        active = JSStructsConverter.DeserializeObject<JS_Order[]>(jsonWO);
                                                        strategy.AppendActiveOrders(active);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Trace.TraceError(string.Format("AppendActiveOrders: {0}\nData: {1}", e.Message, jsonWO));
                                                    }
                                                }
                                                #endregion

                                                #region Finalized Orders
                                                if (!string.IsNullOrWhiteSpace(jsonFO))
                                                {
                                                    JS_Order[] finalized = null;
                                                    try
                                                    {
                                                        finalized = JSStructsConverter.DeserializeObject<JS_Order[]>(jsonFO);
                                                        strategy.AppendFinalizedOrders(finalized);
                                                    }
                                                    catch (Exception e)
                                                    {
                                                        Trace.TraceError(string.Format("AppendFinalizedOrders: {0}\nData: {1}", e.Message, jsonFO));
                                                    }
                                                }
                                                #endregion
                                            }, null);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                    // Any failure while querying the host marks only this strategy
                                    // read-only, and the loop goes on.
                                    strategy.IsReadOnly = true;
                                }
                            }
                            else
                                (instance).FlatThis.Cast<MCBaseData>().ForEach(bd => bd.IsReadOnly = true);
                        }
                        // Every subscriber is told about every refreshed strategy, not only the
                        // one it subscribed to, including strategies just marked read-only.
                        foreach (var connector in connectors)
                            connector.StrategyFilled(strategy);
                    }
                }
                // Sleeps between passes; the subscriber check runs again after waking.
                Thread.Sleep(GlobalSettings.CheckChangesTime);

                #endregion

                #endregion
            }

            // Releases the connectors and containers still held once no subscriber is left.
            foreach (var wrap in connectedContainers)
                wrap.Value.Dispose();

            lock (_syncSubscribers)
            {
                _isJobTimer = false;
            }
            // A subscriber added while the loop was ending would otherwise be left unpolled.
            if (_subscribers.Any())
                TimerJob();
        }

        /// <summary>
        /// Reconciles the tree with the strategy lists reported per container. It drops instances
        /// whose process did not report, moves or renames workspaces whose strategies changed
        /// workspace, adds new workspaces and strategies, and removes empty workspaces. Changes are
        /// batched in mData (moved), rData (removed) and lData (added) and raised as
        /// CollectionChanged events; TimerJob runs this on the synchronization context.
        /// </summary>
        private void CheckAllStrategies(Dictionary<ContainerHelper, JS_Strategy[]> containersInfo, ISubscriber[] subscribers)
        {
            List<ITreeBase> lData = new List<ITreeBase>(), rData = new List<ITreeBase>(), mData = new List<ITreeBase>();

            // A null argument is handled as an empty one, which removes every instance.
            if (containersInfo == null)
                containersInfo = new Dictionary<ContainerHelper, JS_Strategy[]>();
            // For each instance whose process did not report, subscribers first get StrategyRemove
            // with all of its strategies, and only then is the instance detached and emptied.
            var removedInstances = Instances.Where(inst => !containersInfo.Keys.Any(key => key.ID == inst.ID)).ToArray();
            removedInstances.ForEach(inst =>
                                     {
                                         var strategies = inst.FlatThis.OfType<MCStrategy>().ToArray();
                                         subscribers.ForEach(s => s.StrategyRemove(strategies));
                                         Instances.Remove(inst);
                                         inst.ClearChildren();
                                     });
            if (removedInstances.Any())
                rData.AddRange(removedInstances);
            foreach (var info in containersInfo)
            {
                // SingleOrDefault throws if two instances share an ID; instances are added here
                // only after this lookup finds none.
                var instance = Instances.SingleOrDefault(inst => inst.ID == info.Key.ID);
                if (instance == null)
                {
                    instance = new MCInstance(info.Key.ID, info.Key.TitleName);
                    Instances.Add(instance);
                    lData.Add(instance);
                }
                // An instance is writable whenever its process reported this pass.
                instance.IsReadOnly = false;

                if (instance.HasChildren)
                {
                    var workspaces = instance.Children.Cast<MCWorkspace>().ToArray();
                    #region Delete_WSP
                    // Decides for each existing workspace whether it stays, loses strategies or
                    // moved; each return below leaves only this workspace's lambda, not the
                    // method.
                    workspaces.ForEach(workspace =>
                    {
                        var strategiesInfo = info.Value.Where(st => workspace.Name.Equals(st.Info.Wsp)).ToArray();

                        var emptyWorkspace = !strategiesInfo.Any();

                        if (workspace.HasChildren)
                        {
                            var strategies = workspace.Children.Cast<MCStrategy>().ToArray();
                            // Reported entries for strategies now in this workspace whose reported
                            // workspace name differs, meaning they moved elsewhere.
                            var strategiesInfoMoved = info.Value.Where(si => strategies.Any(s => s.ID == si.StrategyId && !si.Info.Wsp.Equals(workspace.Name))).ToArray();
                            // Strategies marked for deletion leave the tree here; TimerJob already
                            // removed them in the host before this call.
                            var strategiesDeleted = strategies.Where(s => s.CanDelete).ToArray();
                            if (strategiesDeleted.Any())
                            {
                                subscribers.ForEach(s => s.StrategyRemove(strategiesDeleted));
                                foreach (var strategy in strategiesDeleted)
                                {
                                    workspace.RemoveChild(strategy);
                                }
                                rData.AddRange(strategiesDeleted);
                            }

                            // The workspace is still reported and nothing moved, so local
                            // strategies no longer reported are marked read-only rather than
                            // removed.
                            if (!emptyWorkspace && !strategiesInfoMoved.Any())
                            {
                                strategies.
                                    Where(mcst => !strategiesInfo.Any(st => st.StrategyId == mcst.ID)).ToArray()
                                    .ForEach(inst => inst.IsReadOnly = true);
                                return;
                            }

                            // Example: workspace "A" holds strategies 1 and 2, both are reported
                            // under "B", and no "B" exists, so "A" is renamed to "B". If only 1
                            // moved, or "B" already exists, 1 moves into "B" (created if needed)
                            // and 2 becomes read-only. Only the first moved entry's workspace name
                            // is used.
                            if (strategiesInfoMoved.Any())
                            {
                                var newWSPName = strategiesInfoMoved.First().Info.Wsp;
                                var notAllMoved = !strategies.All(s => strategiesInfoMoved.Any(si => si.StrategyId == s.ID));
                                var newWorkspace = workspaces.SingleOrDefault(w => w.Name.Equals(newWSPName));
                                if (notAllMoved || newWorkspace != null)
                                {
                                    if (newWorkspace == null)
                                    {
                                        newWorkspace = new MCWorkspace(newWSPName);
                                        instance.AddChild(newWorkspace);
                                        lData.Add(newWorkspace);
                                    }
                                    foreach (var strategy in strategies)
                                    {
                                        if (strategiesInfoMoved.Any(si => si.StrategyId == strategy.ID))
                                        {
                                            strategy.Move(newWorkspace);
                                            mData.Add(strategy);
                                        }
                                        else if (!strategy.IsReadOnly)
                                            strategy.IsReadOnly = true;
                                    }
                                    return;
                                }
                                workspace.Name = newWSPName;
                                return;
                            }
                            else strategies.
                                    ForEach(inst => inst.IsReadOnly = true);
                        }
                    });
                    #endregion
                }

                // The instance title is refreshed from the reported window title on every pass.
                instance.Name = info.Key.TitleName;

                // Makes sure each reported strategy has a workspace node and a strategy node; new
                // nodes go into lData. A strategy's read-only state follows the host's on/off flag
                // through SetStrategyInfo.
                foreach (var strategy in info.Value)
                {
                    MCWorkspace workspace = null;
                    if (instance.HasChildren)
                        workspace = instance.Children.Cast<MCWorkspace>().SingleOrDefault(ws => ws.Name.Equals(strategy.Info.Wsp));
                    if (workspace == null)
                    {
                        workspace = new MCWorkspace(strategy.Info.Wsp);
                        instance.AddChild(workspace);
                        lData.Add(workspace);
                    }

                    MCStrategy mcStrategy = null;
                    if (workspace.HasChildren)
                    {
                        mcStrategy = workspace.Children.Cast<MCStrategy>().SingleOrDefault(st => st.ID == strategy.StrategyId);
                    }
                    if (mcStrategy == null)
                    {
                        mcStrategy = new MCStrategy(strategy.StrategyId);
                        workspace.AddChild(mcStrategy);
                        lData.Add(mcStrategy);
                        if (!IsMCStrategiesContains)
                        {
                            IsMCStrategiesContains = true;
                        }
                    }
                    mcStrategy.IsReadOnly = !SetStrategyInfo(mcStrategy, strategy.Info);
                }
                // Workspaces left without strategies are removed, and the others are read-only
                // exactly when all their strategies are.
                if (instance.HasChildren)
                {
                    var workspaces = instance.Children.Cast<MCWorkspace>().ToArray();
                    foreach (var ws in workspaces)
                    {
                        if (!ws.HasChildren)
                        {
                            instance.RemoveChild(ws);
                            rData.Add(ws);
                        }
                        else
                            ws.IsReadOnly = ws.Children.Cast<MCStrategy>().All(s => s.IsReadOnly);
                    }
                }
            }
            // Events are raised in Move, Remove, Add order, each only when its batch is non-empty;
            // InstancesCollectionChanged fires once if any batch is non-empty.
            if (lData.Any() || mData.Any() || rData.Any())
            {
                if (mData.Any() && CollectionChanged != null)
                    CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Move, mData));
                if (rData.Any() && CollectionChanged != null)
                    CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, rData));
                if (lData.Any() && CollectionChanged != null)
                    CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, lData));
                if (InstancesCollectionChanged != null)
                    InstancesCollectionChanged();
            }
        }

        /// <summary>
        /// Copies the host info into the node and returns the performance on/off flag. It returns
        /// false when either argument or Performance is null, and callers turn that into read-only.
        /// </summary>
        private bool SetStrategyInfo(MCStrategy mcStrategy, JS_StrategyInfo jsStrategyInfo)
        {
            if (mcStrategy != null && jsStrategyInfo != null && jsStrategyInfo.Performance != null)
            {
                #region Set Strategy Info

                mcStrategy.Instrument = jsStrategyInfo.Instrument;
                mcStrategy.Resolution = jsStrategyInfo.Resolution;
                mcStrategy.DataSource = jsStrategyInfo.Datafeed;
                mcStrategy.Name = jsStrategyInfo.Strategy;
                mcStrategy.Exchange = jsStrategyInfo.Exchange;
                mcStrategy.Profile = jsStrategyInfo.Profile;
                mcStrategy.Inputs = jsStrategyInfo.Inputs;
                mcStrategy.Mode = jsStrategyInfo.Performance.CalcMode;
                mcStrategy.AvgPositionPrice = jsStrategyInfo.Performance.AvgPositionPrice;
                mcStrategy.Equity = jsStrategyInfo.Performance.Equity;
                mcStrategy.MarketPosition = jsStrategyInfo.Performance.MarketPosition;
                mcStrategy.NetProfit = jsStrategyInfo.Performance.NetProfit;
                mcStrategy.OpenPl = jsStrategyInfo.Performance.OpenPl;
                mcStrategy.Currency = jsStrategyInfo.Performance.Currency;
                mcStrategy.PriceScaleCode = jsStrategyInfo.PriceScaleCode;
                mcStrategy.StrategyStartTime = jsStrategyInfo.Performance.StrategyStartTime;
                mcStrategy.StrategyStopTime = jsStrategyInfo.Performance.StrategyStopTime;
                // A changed StartTime resets the strategy; Reset runs through _syncContext because
                // TimerJob also calls this method from its background thread.
                if (mcStrategy.StartTime != jsStrategyInfo.StartTime)
                {
                    mcStrategy.StartTime = jsStrategyInfo.StartTime;
                    _syncContext.Send(_ => mcStrategy.Reset(), null);
                }
                return jsStrategyInfo.Performance.IsOn;

                #endregion
            }
            return false;
        }

        /// <summary>
        /// Registers a positive owner process ID once and starts JobFollow. With isAwaitFollow set,
        /// the caller polls every 100 ms until a JobFollow loop has set _isJobFollow.
        /// </summary>
        public void CheckParametersApp(ShowParameters parameters, bool isAwaitFollow)
        {
            #region Отправляем прошедший запрос на показ окна
            if (parameters.OwnerProcessId > 0)
            {
                lock (_syncManager)
                {
                    if (!_followProcesses.Contains(parameters.OwnerProcessId))
                        _followProcesses.Add(parameters.OwnerProcessId);
                }
            }
            new Task(JobFollow).Start();
            if (isAwaitFollow)
                while (!_isJobFollow)
                    Thread.Sleep(100);
            #endregion
        }

        /// <summary>
        /// Stops following the owner process, so JobFollow can shut down once nothing else keeps it
        /// alive.
        /// </summary>
        public void UnCheckParametersApp(ShowParameters parameters)
        {
            #region Убираем
            if (parameters.OwnerProcessId > 0)
            {
                lock (_syncManager)
                {
                    if (_followProcesses.Contains(parameters.OwnerProcessId))
                        _followProcesses.Remove(parameters.OwnerProcessId);
                }
            }
            #endregion
        }

        /// <summary>
        /// Counts a non-subscription view before anything else, so the JobFollow started by
        /// CheckParametersApp sees it and does not shut down meanwhile. Subscription requests open
        /// no view and wait for JobFollow only when they carry an owner process.
        /// </summary>
        public void Show(ShowParameters parameters, IFTOCallBack callback)
        {
            if (parameters.ViewType != EnumsType.ETypeView.Subscribtion)
                lock (_syncManager)
                {
                    _countOpenedWindows++;
                }

            CheckParametersApp(parameters, parameters.ViewType != EnumsType.ETypeView.Subscribtion || parameters.OwnerProcessId > 0);
            if (parameters.ViewType != EnumsType.ETypeView.Subscribtion)
            {
                bool showNewView = true;
                // For a strategy view with positive strategy and process IDs, an open view for the
                // same pair is brought to the front instead of opening a new one.
                if (parameters.ShowType == EnumsType.ETypeShow.Strategy && parameters.StrategyProcessId > 0 && parameters.StrategyId > 0)
                {
                    var v = _openedWindows.OfType<View.FTOView>()
                                             .FirstOrDefault(w => w.VMContext != null && w.VMContext.ViewStrategy != null &&
                                                                   w.VMContext.ViewStrategy.ID == parameters.StrategyId &&
                                                                   w.VMContext.ViewStrategy.Instance != null &&
                                                                   w.VMContext.ViewStrategy.Instance.ID == parameters.StrategyProcessId);
                    if (v != null)
                    {
                        showNewView = false;
                        if (v.WindowState == WindowState.Minimized)
                        {
                            v.WindowState = WindowState.Normal;
                        }
                        // Topmost is toggled around Activate to bring the window in front of other
                        // windows.
                        v.Topmost = true;
                        v.Activate();
                        v.Topmost = false;
                    }
                }
                View.FTOView view = null;
                if (showNewView)
                {
                    try
                    {
                        view = new View.FTOView(parameters, callback);
                    }
                    catch (Exception e)
                    {
                        Trace.TraceError("Error Create FTOView: {0}", e.Message);
                    }
                }
                // Ping runs on its own thread so a slow callback does not block here; on failure
                // the shared callback variable is set to null, which later checks in this method
                // may see.
                if (callback != null)
                    new Thread(() =>
                    {
                        try
                        {
                            callback.Ping();
                        }
                        catch (Exception)
                        {
                            callback = null;
                        }
                    }).Start();
                if (view != null)
                {
                    // The helper is created before showing so a dialog can be given its native
                    // owner window handle.
                    WindowInteropHelper helper = new WindowInteropHelper(view);
                    // Closing removes the view and decrements the count under the lock, matching
                    // the increment at the start of Show.
                    view.Closing += (sender, e) =>
                    {
                        lock (_syncManager)
                        {
                            _openedWindows.Remove(sender as Window);
                            _countOpenedWindows--;
                        }
                    };
                    if (parameters.ViewType == EnumsType.ETypeView.Dialog && parameters.Owner > 0)
                    {
                        helper.Owner = new IntPtr(parameters.Owner);
                        view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        view.ShowInTaskbar = false;
                    }
                    else
                        view.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                    view.Topmost = true;
                    _openedWindows.Add(view);
                    view.Show();
                    // The native handle of the shown window is passed to the callback as a 64-bit
                    // integer.
                    IntPtr handle = helper.Handle == IntPtr.Zero ? helper.EnsureHandle() : helper.Handle;
                    if (callback != null)
                    {
                        new Thread(() =>
                        {
                            try
                            {
                                callback.Showed(handle.ToInt64());
                            }
                            catch (Exception) { callback = null; }
                        }).Start();
                    }
                    view.Topmost = false;
                    return;
                }
                // No view was shown, either because one was reactivated or because creation
                // failed, so the count added at the start is undone.
                lock (_syncManager)
                {
                    _countOpenedWindows--;
                }
            }
        }

        /// <summary>
        /// Only one loop runs at a time, chosen by the flag under _syncManager. It checks every
        /// five seconds; once CheckJobFollow returns false it clears the flag and shuts the
        /// application down.
        /// </summary>
        private void JobFollow()
        {
            bool _isMethodWork = true;
            #region Check IsWork
            lock (_syncManager)
            {
                if (!_isJobFollow)
                {
                    _isJobFollow = true;
                    _isMethodWork = false;
                }
            }
            if (_isMethodWork)
                return;
            #endregion

            do
            {
                // The assignment sets _isMethodWork to true when nothing keeps the process alive,
                // and that ends the loop.
                if (_isMethodWork = !CheckJobFollow())
                {
                    lock (_syncManager)
                        _isJobFollow = false;
                }
                else
                    Thread.Sleep(5000);
            } while (!_isMethodWork);
            ShutDown();
        }

        /// <summary>
        /// Returns true while any view is open, any followed process still runs, or the named event
        /// already existed. Followed processes that have exited are removed along the way.
        /// </summary>
        private bool CheckJobFollow()
        {
            long[] currIds = null;
            int windows = 0;
            lock (_syncManager)
            {
                currIds = _followProcesses.ToArray();
                windows = _countOpenedWindows;
            }

            bool isFollow = false;
            if (currIds.Length > 0)
            {
                #region Check Following Processes
                var processes = Process.GetProcesses();
                foreach (var id in currIds)
                {
                    if (!processes.Any(p => p.Id == id))
                        lock (_syncManager)
                            _followProcesses.Remove(id);
                    else
                        isFollow = true;
                }
                #endregion
            }

            bool isNew;
            // The "Global\" prefix puts the event in the machine-wide namespace; isNew is false
            // when another handle to the same event is already open.
            EventWaitHandle waitHandleManager = new EventWaitHandle(false, EventResetMode.ManualReset, string.Format("Global\\startup{0}", "8869ed2d-4766-4b93-afa5-e732e235d061"),
                                                                    out isNew, EwhSecurity);
            waitHandleManager.Set();
            waitHandleManager.Dispose();

            // Example: no windows, no live followed process and a newly created event give false,
            // so JobFollow shuts down.
            return windows > 0 || isFollow || !isNew;
        }

        /// <summary>
        /// Disposes the global settings, then raises OnApplicationShutDown, or kills the current
        /// process when nothing handles that event.
        /// </summary>
        private void ShutDown()
        {
            this.Dispose();
            GlobalSettings.Dispose();
            if (OnApplicationShutDown != null)
                OnApplicationShutDown();
            else
                Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Registered in the constructor; disposes the global settings when the WPF application
        /// exits.
        /// </summary>
        private void Application_Exit(object sender, ExitEventArgs e)
        {
            this.Dispose();
            GlobalSettings.Dispose();
        }
        #endregion

        #region IDisposable impliment
        public void Dispose()
        {
        }
        #endregion
    }
}
