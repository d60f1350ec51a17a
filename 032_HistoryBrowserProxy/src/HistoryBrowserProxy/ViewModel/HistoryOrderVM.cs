/*
 * Shows the history of one broker order, built from session logs. When the log environment reports
 * that it is both initialized and filled, CreateOrderDocument gathers the log modules that have
 * map codes, lists every broker order with the newest session first, and then restores or resets
 * the selection. Changing SelectedActualOrder rebuilds the history on a background task. That task
 * collects records across related orders in other sessions, turns them into ListEvents, and checks
 * _lastSelectedOrder as it goes, so a newer selection cancels it. A command opens a settings
 * window that loads records near a chosen time on its own thread.
 */
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.HistoryOrder;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.View;
using BrineLia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace HistoryBrowserProxy.ViewModel
{
    public class HistoryOrderVM : BaseViewModel
    {
        #region Proxy VM

        /// <summary>
        /// Replaced as a whole and never edited in place. It is empty when no order is selected.
        /// The background build assigns it and raises its notification only if the run was not
        /// cancelled.
        /// </summary>
        public IEnumerable<ITimeEvent> ListEvents { get; private set; }

        public HBGlobalSettings GlobalSettings
        {
            get { return HBGlobalSettings.Instance; }
        }

        public HBLogEnviroment LogEnviroment
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// Sorted with the newest session first. SelectedActualOrder is an index into this array,
        /// so the array must be replaced before that index is set.
        /// </summary>
        public SessionOrder[] ActualOrders
        {
            get
            {
                return _actualOrders;
            }
            private set
            {
                _actualOrders = value;
                OnPropertyChanged(() => ActualOrders);
            }
        }

        /// <summary>
        /// Starts as an empty array rather than null, so Count and ElementAt in the selection
        /// setter work before the first document is built.
        /// </summary>
        private SessionOrder[] _actualOrders = new SessionOrder[0];

        public int SelectedActualOrder
        {
            get
            {
                return _selectedActualOrder;
            }
            set
            {
                SessionOrder tmpOrder = null;

                // With three orders, an index of 3 or -1 leaves tmpOrder null.
                if (value >= 0 && ActualOrders.Count() > value)
                {
                    tmpOrder = ActualOrders.ElementAt(value);
                }

                _selectedActualOrder = value;

                OnPropertyChanged(() => SelectedActualOrder);


                // History is rebuilt only when the selected order actually changes, so setting the
                // same index again does not start another background job. An index out of range
                // gives a null order, and moving to null from a real order starts nothing, because
                // GetOrderHistory clears the events and loading state and returns early.
                if (!SessionOrder.Equals(_lastSelectedOrder, tmpOrder, true))
                {
                    _lastSelectedOrder = tmpOrder;

                    GetOrderHistory();
                }
            }
        }
        /// <summary>
        /// -1 means nothing is selected, which matches the null order that such an index gives.
        /// </summary>
        private int _selectedActualOrder = -1;

        /// <summary>
        /// The order whose history is shown or being built. The background task compares its own
        /// captured order against this field to learn that it has been superseded.
        /// </summary>
        private SessionOrder _lastSelectedOrder = null;

        #region Acccessors

        /// <summary>
        /// Modules that have map codes, taken in CreateOrderDocument. The settings command falls
        /// back to them when there are no related orders.
        /// </summary>
        private ILogsModuleExt[] _modules
        {
            get;
            set;
        }

        public bool IsViewAllObjects
        {
            get
            {
                return _isViewAllObjects;
            }
            set
            {
                _isViewAllObjects = value;
                OnPropertyChanged(() => IsViewAllObjects);
            }
        }
        private bool _isViewAllObjects;

        public bool IsRelationsColorRandom
        {
            get
            {
                return _isRelationsColorRandom;
            }
            set
            {
                _isRelationsColorRandom = value;
                OnPropertyChanged(() => IsRelationsColorRandom);
            }
        }
        private bool _isRelationsColorRandom;

        public double PaddingGraph
        {
            get
            {
                return _paddingGraph;
            }
            set
            {
                _paddingGraph = value;
                OnPropertyChanged(() => PaddingGraph);
            }
        }

        private double _paddingGraph = 50;

        public bool IsDocumentCreated
        {
            get
            {
                return _isDocumentCreated;
            }
            private set
            {
                _isDocumentCreated = value;
                OnPropertyChanged(() => IsDocumentCreated);
            }
        }
        bool _isDocumentCreated;

        public string StatusBar
        {
            get
            {
                return _statusBar;
            }
            set
            {
                _statusBar = value;
                OnPropertyChanged(() => StatusBar);
            }
        }
        private string _statusBar;

        /// <summary>
        /// Records from the last build that finished without being cancelled. It stays null until
        /// such a build completes. The settings command passes it on unless Shift is held.
        /// </summary>
        private List<RecordData> _orderData
        {
            get;
            set;
        }

        public bool IsLoading
        {
            get
            {
                return _isLoading;
            }
            set
            {
                _isLoading = value;
                OnPropertyChanged(() => IsLoading);
            }
        }
        private bool _isLoading;
        #endregion

        #region Constructor

        /// <summary>
        /// If env is already initialized and filled, the document is built right away, because
        /// SetHBEnviroment runs the change handler once by hand.
        /// </summary>
        public HistoryOrderVM(HBLogEnviroment env)
            : base(null)
        {
            SetHBEnviroment(env);
        }

        #endregion

        #region function

        private void GetOrderHistory()
        {
            // Captured once, so the task keeps working on this order. Comparing it with the field
            // later shows whether the selection has moved on.
            SessionOrder order = _lastSelectedOrder;

            if (order == null)
            {
                ListEvents = new ITimeEvent[0];
                OnPropertyChanged(() => ListEvents);
                IsLoading = false;
                return;
            }

            // Index 0 is the newest session, so higher indexes reach older sessions.
            var relatedOrders = order.GetRelatedOrders(ActualOrders).OrderByDescending(s => s.Session.SessionDate).ToArray();

            IsLoading = true;

            // Everything inside runs on a pool thread, including the property setters it calls.
            new Task(() =>
            {
                Func<bool> isCancelled = () => !SessionOrder.Equals(_lastSelectedOrder, order, true);

                System.DateTime start = System.DateTime.Now;
                List<RecordData> data = new List<RecordData>();

                // Walks from the selected order towards older sessions. Each batch goes in front
                // of the collected data, so records stay oldest first. It stops once the data
                // holds one of the four place-order commands, or after the oldest related order.
                // Example: with related orders [A, B, C] and B selected, B is read first, and C is
                // inserted before it only if B's records had no place command.
                int relatedOrderIndex = relatedOrders.IndexOf(order);
                do
                {
                    data.InsertRange(0, LogsViewCombinator.GetOrderHistoryData(relatedOrders[relatedOrderIndex].Session.GetFlatListLogsModule().ToArray(), relatedOrders[relatedOrderIndex].MCOrderId, isCancelled));

                    if (isCancelled())
                    {
                        break;
                    }

                    if (data.Any(o => o.Data is eltavio.PlaceSimpleCmd ||
                            o.Data is eltavio.CPlaceOrderCmd ||
                            o.Data is eltavio.OrderEmulatorPlaceRealOrderCmd ||
                            o.Data is eltavio.CPlaceOrdersActionCmd))
                    {
                        break;
                    }

                    relatedOrderIndex++;
                } while (relatedOrderIndex < relatedOrders.Length);

                // Then walks towards newer sessions, starting just above the selected order and
                // appending their records. It stops when any collected record is an order status
                // accepted by HBUtility.IsCancelJobFromStatus, or after index 0. The test covers
                // all the data, so a cancel status found by the first loop skips this loop.
                relatedOrderIndex = relatedOrders.IndexOf(order) - 1;
                while (relatedOrderIndex >= 0 && !data.Any(r => (r.Data as eltavio.ATPOrderStatus) is eltavio.ATPOrderStatus && HBUtility.IsCancelJobFromStatus((r.Data as eltavio.ATPOrderStatus).status)))
                {
                    data.AddRange(LogsViewCombinator.GetOrderHistoryData(relatedOrders[relatedOrderIndex].Session.GetFlatListLogsModule().ToArray(), relatedOrders[relatedOrderIndex].MCOrderId, isCancelled));

                    if (isCancelled())
                    {
                        break;
                    }

                    relatedOrderIndex--;
                }

                if (!isCancelled())
                {
                    string dInfo = "";
                    // dInfo is used only in debug mode, where it is copied to the clipboard.
                    ListEvents = LogsViewCombinator.GetOrderHistory(data, true, out dInfo, isCancelled);

                    if (GlobalSettings.IsDebug)
                    {
                        // Send runs the clipboard write synchronously on the captured
                        // synchronization context instead of on the pool thread.
                        syncContext.Send((__) => ClipboardUtils.SetTextToClipboard(dInfo), null);
                    }
                }

                if (!isCancelled())
                {
                    System.DateTime end = System.DateTime.Now;

                    // The elapsed time runs from the start of the task, so it covers both
                    // collecting the records and building the events.
                    StatusBar = "Построено за " + (end - start).TotalMilliseconds + " миллисекунд";

                    OnPropertyChanged(() => ListEvents);
                    _orderData = data;
                    // IsLoading is cleared only by a run that was not cancelled; the run started
                    // for the newer selection, or the switch to no order, clears it.
                    IsLoading = false;
                }
            }).Start();
        }

        public void CreateOrderDocument()
        {
            // Only modules with map codes take part. With no environment both the module list and
            // the order list end up empty.
            _modules = (LogEnviroment != null) ? LogEnviroment.GetFlatListLogsModule().Where(m => m.MapCodes != null).ToArray()
                                               : new LogsModule[]{ };

            // LINQ ordering is stable, so the later descending sort on SessionDate keeps the
            // ActualBrokerID order among orders from the same session.
            ActualOrders = LogsViewCombinator.GetAllBrokerOrders(_modules, null).OrderBy(o => o.ActualBrokerID).OrderByDescending(o => o.Session.SessionDate).ToArray();

            if (ActualOrders.Any())
            {
                if (_lastSelectedOrder != null)
                {
                    // The non-strict comparison finds the equivalent order in the rebuilt list.
                    // More than one match would make SingleOrDefault throw.
                    var tmpOrder = ActualOrders.SingleOrDefault(o => SessionOrder.Equals(o, _lastSelectedOrder, false));
                    if (tmpOrder != null)
                    {
                        // The field is set before the index, so the setter sees no change and
                        // starts no build. The explicit GetOrderHistory call then rebuilds once,
                        // against the instance from the new array.
                        _lastSelectedOrder = tmpOrder;
                        SelectedActualOrder = ActualOrders.IndexOf(tmpOrder);
                        GetOrderHistory();
                        
                    }
                    else
                    {
                        // The previous order is gone, so the newest one is selected. It differs
                        // from the stored order, so the setter starts its build.
                        SelectedActualOrder = 0;
                    }
                }
                else
                {
                    SelectedActualOrder = 0;
                }
            }
            else
            {
                // Index -1 gives a null order. If an order was selected before, the setter clears
                // ListEvents and IsLoading.
                SelectedActualOrder = -1;
            }

            // Set even when no orders were found, so the view knows the build has run.
            IsDocumentCreated = true;
        }

        public void SetHBEnviroment(HBLogEnviroment env)
        {
            // Cleared first, so the document counts as stale until CreateOrderDocument finishes
            // for the new environment.
            IsDocumentCreated = false;

            if (LogEnviroment != null)
            {
                // Detaching keeps later changes in the old environment from rebuilding the orders
                // of this view model.
                LogEnviroment.PropertyChanged -= LogEnviroment_PropertyChanged;
            }

            LogEnviroment = env;

            if (LogEnviroment != null)
            {
                OnPropertyChanged(() => LogEnviroment);
                LogEnviroment.PropertyChanged += LogEnviroment_PropertyChanged;
                // Calling the handler by hand covers an environment that was already initialized
                // and filled before subscribing, since it would not raise those changes again.
                LogEnviroment_PropertyChanged(LogEnviroment, new PropertyChangedEventArgs(Notify.GetPropertyName(() => LogEnviroment.IsInitialized)));
            }
        }

        #endregion

        #region Gen test tree

        /// <summary>
        /// Builds a random two-level test tree. Random.Next(1, rMax) gives between 1 and rMax-1
        /// roots; for example, rMax of 5 gives 1 to 4. rMax must be at least 1, or Next throws.
        /// </summary>
        private IEnumerable<ITimeEvent> getGenericTreeData(int rMax)
        {
            List<ITimeEvent> result = new List<ITimeEvent>();
            Random r = new Random();

            int currentCount = r.Next(1, rMax);
            for (int i = 0; i < currentCount; i++)
            {
                result.Add(new TimeEventGeneric("Create Instance", "Inst" + i, (RecordData)null));
            }

            foreach (var item in result)
            {
                currentCount = r.Next(1, rMax);
                GenericTreeData(item, currentCount, "Instance UI event", r);
            }

            return result;
        }

        private void GenericTreeData(ITimeEvent parent, int count, string constName, Random r)
        {
            // The marked index falls in 0..count-2, or is 0 when count is 1. The child at that
            // index gets an extra "Order Event" beneath it.
            int OrderIndex = r.Next(0, count - 1);

            for (int i = 0; i < count; i++)
            {
                // The child is not stored here. The only link to it is the parent passed to its
                // constructor.
                TimeEventGeneric timeInstance = new TimeEventGeneric(constName + "_" + i, parent.InstanceName, parent, null);

                if (i == OrderIndex)
                {
                    new TimeEventGeneric("Order Event", "Brokerage", timeInstance, null);
                }
            }
        }

        #endregion

        private void LogEnviroment_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var env = sender as HBLogEnviroment;
            if (env != null)
            {
                // Reacts to either flag but builds only when both are true. Any later change to
                // either flag while both stay true rebuilds the document again.
                if (e.PropertyName == Notify.GetPropertyName(() => env.IsInitialized) ||
                    e.PropertyName == Notify.GetPropertyName(() => env.IsFilled))
                {
                    if (env.IsInitialized && env.IsFilled)
                    {
                        CreateOrderDocument();
                    }
                }
            }
        }

        #region command

        public ICommand ShowSettingsFromTimeCommand
        {
            get
            {
                // Each read of the property creates a new command object.
                return new BaseCommand((x) =>
                {
                    DateTime? time;

                    // The parameter is expected to be an object array holding at most one
                    // IRecordView and one UIElement; more than one of either makes SingleOrDefault
                    // throw. Without a record view, time stays null.
                    object[] datas = x as object[];
                    UIElement relative = null;
                    time = null;
                    if (datas != null)
                    {
                        IRecordView rView = datas.SingleOrDefault(r => r is IRecordView) as IRecordView;

                        relative = datas.SingleOrDefault(r => r is UIElement) as UIElement;
                        if (rView != null)
                        {
                            time = rView.RData.RecTime;
                        }
                    }
                    SessionOrder order = _lastSelectedOrder;
                    SessionOrder[] relatedOrders = (order != null) ? order.GetRelatedOrders(ActualOrders).OrderByDescending(s => s.Session.SessionDate).ToArray()
                                                                   : new SessionOrder[] { };

                    SettingsFromTimeView settingsFromTime = new SettingsFromTimeView();
                    UIHelper.SetWindowOwner(settingsFromTime, relative, true);

                    SettingsFromTimeVM context = settingsFromTime.DataContextVM;
                    context.IsLoading = true;

                    // Holding Shift when the command runs widens the query: order id 0, a null
                    // broker id and no earlier order data, so the settings are not narrowed to the
                    // selected order.
                    bool isShift = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

                    // Loading runs on its own thread, so the dialog can open and show its loading
                    // state in the meantime. ShowDialog below returns only after the window
                    // closes.
                    new Thread(() =>
                    {
                        // time is passed by reference and may be replaced by the call; Init falls
                        // back to DateTime.MinValue if it stays null. When there are related
                        // orders, their sessions' modules are searched; otherwise the modules kept
                        // by CreateOrderDocument are used.
                        List<RecordData> items = LogsViewCombinator.GetSettingsForTimeData((relatedOrders.Any()) ? relatedOrders.SelectMany(s => s.Session.GetFlatListLogsModule()).ToArray() : _modules, ref time, (isShift) ? 0 : order != null ? order.MCOrderId : 0, (isShift) ? null : order != null ? order.ActualBrokerID : null, (isShift) ? null : _orderData, null);
                        context.Init(time ?? DateTime.MinValue, items, isShift ? null : order != null ? order.ActualBrokerID : "");

                        context.IsLoading = false;
                    }).Start();

                    settingsFromTime.ShowDialog();
                }, null);
            }
        }

        #endregion

        #region Destructior

        public override void Dispose()
        {

        }

        #endregion
    }
}
