/*
 * Shows the history of one order in a WPF view. The constructor reads order details from a COM
 * host callback into a two-column Grid, then starts a background thread that runs JobOrder.
 * JobOrder polls a history service through HBClient for the state of the log directory and copies
 * its read progress into bindable properties. When the logs have been reloaded, it fetches the
 * order's records, turns them into ListEvents and rebuilds the detail grid. The _isJob flag,
 * guarded by _syncJob, is shared by JobOrder, IsBreak and Dispose, and Dispose clears it to stop
 * the loop. ShowSettingsFromTimeCommand opens a modal dialog and fills it from the same service on
 * a second thread, reusing the records JobOrder last fetched.
 */
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.DataContractObjects;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model_COM;
using HistoryBrowserProxy.View;
using torlelio.interop;
using BrineLia;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Threading;

namespace HistoryBrowserProxy.ViewModel
{
    /// <summary>
    /// ConcurrencyMode.Multiple lets WCF dispatch calls on this callback object concurrently
    /// instead of one at a time; the object is passed as the callback to the HBClient requests in
    /// JobOrder.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class MCHistoryOrderVM : BaseViewModel, IHBCallBack
    {
        #region Интеграция

        /// <summary>
        /// COM host of the view; it supplies the order details read in FillOPTInfo and receives the
        /// result sent by WPFHostPResult. Dispose releases it and sets it to null, after which both
        /// of those skip it.
        /// </summary>
        private IWPFControlCallback WPFHostCallback;
        private string _brokerOrderID;
        /// <summary>
        /// Filled from host info index 22; stays 0 when there is no host or that read fails.
        /// </summary>
        private int _mcOrderID;

        private HBGlobalSettings HBGSettings { get { return HBGlobalSettings.Instance; } }

        /// <summary>
        /// WPFHostCallback must be assigned before FillOPTInfo runs, because FillOPTInfo builds an
        /// empty grid when it is null. The polling thread is started last, after _orderTime and
        /// _mcOrderID are set, because ShowParameters reads both.
        /// </summary>
        public MCHistoryOrderVM(string brokerOrderID, ref IWPFControlCallback wPFHostCallback)
            : base(null)
        {
            BrokerOrderID = brokerOrderID;
            WPFHostCallback = wPFHostCallback;

            DateTime? orderTime;
            int mcOrderID;
            FillOPTInfo(out orderTime, out mcOrderID);

            this._orderTime = orderTime;
            this._mcOrderID = mcOrderID;

            // Exceptions from the polling thread are only traced; they end that thread without
            // reaching the caller.
            new Thread(() => { try { JobOrder(); } catch (Exception ex) { Trace.TraceError(ex.ToString()); } }).Start();
        }
        public string BrokerOrderID
        {
            get { return _brokerOrderID; }
            set
            {
                _brokerOrderID = value;
                this.OnPropertyChanged(() => BrokerOrderID);
            }
        }

        public int MCOrderID
        {
            get { return _mcOrderID; }
            set
            {
                _mcOrderID = value;
                this.OnPropertyChanged(() => MCOrderID);
            }
        }

        private bool _isViewLoading;
        public bool IsViewLoading
        {
            get { return _isViewLoading; }
            set
            {
                _isViewLoading = value;

                this.OnPropertyChanged(() => IsViewLoading);
                this.OnPropertyChanged(() => IsViewLoadingIndeterminate);
            }
        }

        private bool _isViewSubLoading;
        public bool IsViewSubLoading
        {
            get { return _isViewSubLoading; }
            set
            {
                _isViewSubLoading = value;

                this.OnPropertyChanged(() => IsViewSubLoading);
                this.OnPropertyChanged(() => IsViewLoadingIndeterminate);
            }
        }

        private bool _isViewLoadingChanged;
        public bool IsViewLoadingChanged
        {
            get { return _isViewLoadingChanged; }
            set
            {
                _isViewLoadingChanged = value;

                this.OnPropertyChanged(() => IsViewLoadingChanged);
                this.OnPropertyChanged(() => IsViewLoadingIndeterminate);
            }
        }

        /// <summary>
        /// True while a reload or the first event build is in progress but the full loading state
        /// is off. For example, IsViewLoadingChanged = true with IsViewLoading = false, once
        /// ListEvents already exists.
        /// </summary>
        public bool IsViewLoadingIndeterminate { get { return (IsViewSubLoading || IsViewLoadingChanged) && !IsViewLoading; } }

        /// <summary>
        /// Starts at 1, so DirProc shows 0% rather than 100% before the first state arrives;
        /// CountFiles starts the same way.
        /// </summary>
        private int _countDirs = 1;
        public int CountDirs
        {
            get { return _countDirs; }
            set
            {
                _countDirs = value;

                this.OnPropertyChanged(() => CountDirs);
                this.OnPropertyChanged(() => CountMain);
            }
        }

        private int _idxDir;
        /// <summary>
        /// Also raises DirProc and IdxMain, because both are computed from it; IdxFile does the
        /// same for FileProc.
        /// </summary>
        public int IdxDir
        {
            get { return _idxDir; }
            set
            {
                _idxDir = value;

                this.OnPropertyChanged(() => IdxDir);
                this.OnPropertyChanged(() => DirProc);

                this.OnPropertyChanged(() => IdxMain);
            }
        }

        private string _dirRead = "";
        public string DirRead
        {
            get { return _dirRead; }
            set { _dirRead = value; this.OnPropertyChanged(() => DirRead); }
        }

        private int _countFiles = 1;
        public int CountFiles
        {
            get { return _countFiles; }
            set
            {
                _countFiles = value;

                this.OnPropertyChanged(() => CountFiles);
                this.OnPropertyChanged(() => CountMain);
            }
        }

        private int _idxFile;
        public int IdxFile
        {
            get { return _idxFile; }
            set
            {
                _idxFile = value;

                this.OnPropertyChanged(() => IdxFile);
                this.OnPropertyChanged(() => FileProc);

                this.OnPropertyChanged(() => IdxMain);
            }
        }

        /// <summary>
        /// Combined progress over directories and files; e.g. 2 of 4 directories and 3 of 10 files
        /// give IdxMain 5 out of CountMain 14.
        /// </summary>
        public int CountMain { get { return _countDirs + _countFiles; } }
        public int IdxMain { get { return _idxDir + _idxFile; } }

        private string _fileRead = "";
        public string FileRead
        {
            get { return _fileRead; }
            set { _fileRead = value; this.OnPropertyChanged(() => FileRead); }
        }

        /// <summary>
        /// Percentage rounded to two decimals: IdxDir 1 of CountDirs 3 gives "33.33%". A count of 0
        /// or less gives "100%" instead of dividing by zero.
        /// </summary>
        public string DirProc { get { return string.Format("{0}%", CountDirs > 0 ? Math.Round((double)IdxDir / (double)CountDirs * 100D, 2) : 100D); } }
        public string FileProc { get { return string.Format("{0}%", CountFiles > 0 ? Math.Round((double)IdxFile / (double)CountFiles * 100D, 2) : 100D); } }

        /// <summary>
        /// Set only inside the syncContext call in JobOrder; it is null until the first set of
        /// records is built, which is what the loading flags test for.
        /// </summary>
        public IEnumerable<ITimeEvent> ListEvents { get; private set; }

        /// <summary>
        /// Replaced by a new Grid on each FillOPTInfo call rather than updated in place.
        /// </summary>
        public System.Windows.Controls.Grid OPTInfo { get; set; }

        /// <summary>
        /// Builds a label/value Grid from host info indices 0 to 21, adding a row only for values
        /// whose text is not empty or whitespace, so rows follow the shown values rather than the
        /// indices. Index 0 also supplies orderTime and index 22 supplies the order id. Because it
        /// creates WPF elements, it runs on the constructor's thread and, in JobOrder, through
        /// syncContext.
        /// </summary>
        private void FillOPTInfo(out DateTime? orderTime, out int mcBrokerID)
        {
            Grid content = new Grid();
            content.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });
            content.ColumnDefinitions.Add(new ColumnDefinition()
            {
                Width = GridLength.Auto
            });

            // Defaults returned when there is no host or the reads below fail.
            orderTime = null;
            mcBrokerID = 0;

            if (WPFHostCallback != null)
            {
                // Each index is read in its own try block, so a failed read or cast is traced and
                // the loop goes on with the next index.
                for (uint i = 0; i < 22; i++)
                    try
                    {
                        dynamic param = WPFHostCallback.GetAdditionalInfo(i);
                        if ((param != null) && !string.IsNullOrWhiteSpace(param.ToString()))
                        {
                            content.RowDefinitions.Add(new RowDefinition()
                            {
                                Height = GridLength.Auto
                            });

                            // Rows after the first get a 5-unit top gap; the value cell below also
                            // keeps a 5-unit left gap from the label.
                            var line1 = new TextBlock()
                            {
                                Margin = content.RowDefinitions.Count > 1 ? new Thickness(0, 5, 0, 0) : new Thickness(0, 0, 0, 0),
                                VerticalAlignment = VerticalAlignment.Center,
                                HorizontalAlignment = HorizontalAlignment.Left
                            };

                            Grid.SetColumn(line1, 0);
                            // The row just added is the last one, so Count - 1 places both cells
                            // on it.
                            Grid.SetRow(line1, content.RowDefinitions.Count - 1);
                            content.Children.Add(line1);

                            var line2 = new TextBlock()
                            {
                                Margin = content.RowDefinitions.Count > 1 ? new Thickness(5, 5, 0, 0) : new Thickness(5, 0, 0, 0),
                                VerticalAlignment = VerticalAlignment.Center,
                                HorizontalAlignment = HorizontalAlignment.Left
                            };

                            Grid.SetColumn(line2, 1);
                            Grid.SetRow(line2, content.RowDefinitions.Count - 1);
                            content.Children.Add(line2);

                            switch (i)
                            {
                                // Indices 0 and 1 must hold DateTime values, shown as short date,
                                // long time and milliseconds after a dot, e.g. ".123" for 123 ms.
                                // Only index 0 is kept as orderTime.
                                case 0: line1.Text = Properties.Resources.Generated;
                                    orderTime = (DateTime)param;
                                    line2.Text = string.Format("{0} {1}.{2}", ((DateTime)param).ToShortDateString(), ((DateTime)param).ToLongTimeString(), ((DateTime)param).ToString("fff")); break;
                                case 1: line1.Text = Properties.Resources.Filled_Canceled;
                                    line2.Text = string.Format("{0} {1}.{2}", ((DateTime)param).ToShortDateString(), ((DateTime)param).ToLongTimeString(), ((DateTime)param).ToString("fff")); break;
                                case 2: line1.Text = Properties.Resources.Instrument;
                                    line2.Text = string.Format("{0}", param); break; //Инструмент
                                case 3: line1.Text = Properties.Resources.Resolution;
                                    line2.Text = string.Format("{0}", param); break;
                                case 4: line1.Text = Properties.Resources.Order_Name;
                                    line2.Text = string.Format("{0}", param); break;
                                case 5: line1.Text = Properties.Resources.Type;
                                    line2.Text = string.Format("{0}", param); break;
                                case 6: line1.Text = Properties.Resources.Category;
                                    line2.Text = string.Format("{0}", param); break;
                                case 7: line1.Text = Properties.Resources.Action;
                                    line2.Text = string.Format("{0}", param); break;
                                case 8: line1.Text = Properties.Resources.Quantity;
                                    line2.Text = string.Format("{0}", param); break;
                                case 9: line1.Text = Properties.Resources.Qty_Filled;
                                    line2.Text = string.Format("{0}", param); break;
                                case 10: line1.Text = Properties.Resources.Qty_Left;
                                    line2.Text = string.Format("{0}", param); break;
                                case 11: line1.Text = Properties.Resources.State;
                                    line2.Text = string.Format("{0}", param); break;
                                case 12: line1.Text = Properties.Resources.Stop;
                                    line2.Text = string.Format("{0}", param); break;
                                case 13: line1.Text = Properties.Resources.Limit;
                                    line2.Text = string.Format("{0}", param); break;
                                case 14: line1.Text = Properties.Resources.Filled;
                                    line2.Text = string.Format("{0}", param); break;
                                case 15: line1.Text = Properties.Resources.TIF;
                                    line2.Text = string.Format("{0}", param); break;
                                case 16: line1.Text = Properties.Resources.Profile;
                                    line2.Text = string.Format("{0}", param); break; //Профиль
                                case 17: line1.Text = Properties.Resources.Account;
                                    line2.Text = string.Format("{0}", param); break; //Счет
                                case 18: line1.Text = Properties.Resources.Broker_Order_ID;
                                    line2.Text = string.Format("{0}", param); break; //BrokerID
                                case 19: line1.Text = Properties.Resources.OCO_ID;
                                    line2.Text = string.Format("{0}", param); break;
                                case 20: line1.Text = Properties.Resources.Strategy_Name;
                                    line2.Text = string.Format("{0}", param); break;
                                case 21: line1.Text = Properties.Resources.Workspace;
                                    line2.Text = string.Format("{0}", param);

                                    break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.ToString());
                    }
                try
                {
                    // Index 22 is read outside the display loop and must unbox to int; otherwise
                    // the error is traced and the id stays 0.
                    mcBrokerID = (int)WPFHostCallback.GetAdditionalInfo(22);
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.ToString());
                }
            }

            OPTInfo = content;
            this.OnPropertyChanged(() => OPTInfo);
        }

        #endregion

        #region Настройки проверки обновления

        /// <summary>
        /// Order time from host index 0; ShowParameters passes its ticks, or 0 when it is absent.
        /// </summary>
        private DateTime? _orderTime;
        /// <summary>
        /// Records last fetched by JobOrder; ShowSettingsFromTimeCommand passes them to
        /// GetSettingsForTimeData unless Shift is held.
        /// </summary>
        private SerializeRecordData[] _records;

        /// <summary>
        /// Builds a fresh request on each call, so it carries the current BrokerOrderID, MCOrderID
        /// and _orderTime; OwnerProcessId is this process's id.
        /// </summary>
        private ShowParameters ShowParameters(TypeCall callType = TypeCall.Default)
        {
            return new ShowParameters()
            {
                OrderID = BrokerOrderID,
                MCOrderID = MCOrderID,
                OwnerProcessId = Process.GetCurrentProcess().Id,
                ViewType = TypeView.Subscribtion,
                LogsPath = ProductPathInfo.ProductPathInfo.ProductLogPath,
                CallType = callType,
                EnviromentDataType = TypeEnviromentData.Codes,
                SettingsTimeTicks = _orderTime.HasValue ? _orderTime.Value.Ticks : 0,
            };
        }

        /// <summary>
        /// Cancelled, filled and rejected statuses end polling in JobOrder; every other status
        /// keeps it going.
        /// </summary>
        private bool IsCancelJobFromStatus(CSGeneratorEnums.MTPA_OrdrsStatus status)
        {
            switch (status)
            {
                case CSGeneratorEnums.MTPA_OrdrsStatus.eMTPA_OS_Cancelled:
                case CSGeneratorEnums.MTPA_OrdrsStatus.eMTPA_OS_Filled:
                case CSGeneratorEnums.MTPA_OrdrsStatus.eMTPA_OS_Rejected:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Guards _isJob, which JobOrder sets when it takes over polling and Dispose clears.
        /// </summary>
        private object _syncJob = new object();
        private bool _isJob;
        /// <summary>
        /// Polling loop run on its own thread. Each pass sleeps 200 ms; once checkChanges has
        /// passed, it asks LogsState for the log state. It fetches records only when the logs are
        /// loaded and LastTimeLoaded differs from the last value seen. While the logs are missing
        /// or still loading, checkChanges is not moved, so the state is asked again on the next
        /// pass.
        /// </summary>
        private void JobOrder()
        {
            // The unlocked check is only a shortcut; the locked check below decides, so two
            // concurrent calls cannot both start the loop.
            if (_isJob)
                return;

            lock (_syncJob) if (!_isJob) _isJob = true;
                else return;

            bool IsJob = true;

            // Delay in milliseconds before the next check after a fetch, or after a cycle that
            // found no change.
            int deltaTime = HBGSettings.CheckChangesTime;
            // MinValue makes the first loaded state with a real LastTimeLoaded count as new and
            // trigger a fetch.
            DateTime last = DateTime.MinValue;
            // The first request uses FillChanged; later requests follow the Default, HasChanges,
            // FillChanged cycle in the else branch below.
            TypeCall typeCall = TypeCall.FillChanged;
            // MinValue makes the first pass check at once.
            DateTime checkChanges = DateTime.MinValue;
            // Record count of the last built list; a later fetch with the same count is not
            // rebuilt.
            int changesOld = 0;

            DateTime beginBuild = DateTime.Now;

            bool IsAlive = true;

            using (HBClient client = new HBClient())
            {
                while (IsJob && IsAlive != false)
                {
                    //Проверка изменений в лог директории
                    if (checkChanges < DateTime.Now)
                    {
                        var state = client.LogsState(ShowParameters(typeCall), this);
                        if (state.IsExist)
                        {
                            IsViewLoadingChanged = !state.IsLoaded;
                            // The full loading state shows only while nothing has been displayed
                            // yet; once ListEvents exists, a reload shows as indeterminate
                            // instead.
                            IsViewLoading = IsViewLoadingChanged && ListEvents == null;

                            DirRead = state.DirRead;
                            IdxDir = state.IdxDir;
                            CountDirs = state.CountDirs;

                            FileRead = state.FileRead;
                            IdxFile = state.IdxFile;
                            CountFiles = state.CountFiles;

                            if (!IsViewLoadingChanged)
                            {
                                bool subLoading = ListEvents == null;
                                if (IsViewSubLoading != subLoading) IsViewSubLoading = subLoading;

                                if (last != state.LastTimeLoaded)
                                {
                                    last = state.LastTimeLoaded;
                                    // A new load restarts the check cycle at Default.
                                    typeCall = TypeCall.Default;

                                    beginBuild = DateTime.Now;

                                    // Always requested with TypeCall.Default, regardless of the
                                    // typeCall used for the state check.
                                    _records = client.GetHistoryOrderEvents(ShowParameters(), this);

                                    Trace.TraceInformation("History OrderID=\"{0}\" Query TotalSeconds: {1}", BrokerOrderID, (DateTime.Now - beginBuild).TotalSeconds);

                                    beginBuild = DateTime.Now;
                                    if (_records != null)
                                    {
                                        // Rebuilds only on the first fetch or when the record
                                        // count changes; e.g. 40 records after 40 leaves
                                        // ListEvents untouched, while 41 rebuilds it.
                                        if (ListEvents == null || changesOld != _records.Count())
                                        {
                                            changesOld = _records.Count();

                                            var list = _records.Select(s => RecordData.GetRecordData(s)).ToList();

                                            // A terminal status in any record stops the loop after
                                            // this pass, but the current records are still built
                                            // and shown.
                                            if (list.Any(r => r.Data is eltavio.ATPOrderStatus &&
                                                IsCancelJobFromStatus((r.Data as eltavio.ATPOrderStatus).status)))
                                            {
                                                IsJob = false;
                                            }

                                            string OCID = "";

                                            var events = LogsViewCombinator.GetOrderHistory(
                                                                    list,
                                                                    false, out OCID);

                                            Trace.TraceInformation("History OrderID=\"{0}\" Build Data TotalSeconds: {1}", BrokerOrderID, (DateTime.Now - beginBuild).TotalSeconds);

                                            // The order details are rebuilt and ListEvents
                                            // replaced together through syncContext. FillOPTInfo
                                            // writes _orderTime and _mcOrderID directly, so no
                                            // MCOrderID change is raised here.
                                            syncContext.Send((_) =>
                                            {
                                                FillOPTInfo(out _orderTime, out _mcOrderID);

                                                ListEvents = events.ToArray();
                                                IsViewSubLoading = false;
                                                this.OnPropertyChanged(() => ListEvents);
                                            }, null);
                                        }
                                    }

                                    // The next check waits deltaTime, e.g. 1000 ms after this
                                    // fetch when CheckChangesTime is 1000.
                                    checkChanges = DateTime.Now.AddMilliseconds(deltaTime);
                                }
                                else
                                    if (typeCall == TypeCall.Default) typeCall = TypeCall.HasChanges;
                                    else
                                        if ((typeCall == TypeCall.HasChanges) && state.IsHasChanged) typeCall = TypeCall.FillChanged;
                                        else
                                        {
                                            // With no new load, Default moves to HasChanges, and
                                            // HasChanges with IsHasChanged moves to FillChanged;
                                            // both are checked again on the next 200 ms pass. Any
                                            // other case, such as HasChanges without a change or
                                            // FillChanged, lands here, resets to Default and waits
                                            // deltaTime.
                                            typeCall = TypeCall.Default;
                                            checkChanges = DateTime.Now.AddMilliseconds(deltaTime);
                                        }
                            }
                        }
                    }

                    Thread.Sleep(200);
                    // Reads the flag Dispose clears, so the loop ends within about one 200 ms pass
                    // after Dispose.
                    lock (_syncJob) IsAlive = _isJob;
                }
            }
        }

        #endregion

        #region Реализация интерфейса IHBCallBack

        /// <summary>
        /// Host notifications with nothing to do in this view.
        /// </summary>
        public void Ping() { }
        public void Showed(long handle) { }
        public void Closed(long handle) { }

        /// <summary>
        /// Handed back to the service through the callback; true whenever _isJob is false, as after
        /// Dispose.
        /// </summary>
        public bool IsBreak()
        {
            return !_isJob;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Builds a new command on every read; it reports result 0 to the host, or does nothing
        /// once Dispose has released the host.
        /// </summary>
        public ICommand WPFHostPResult
        {
            get
            {
                return new BaseCommand(() =>
                {
                    if (WPFHostCallback != null)
                    {
                        WPFHostCallback.ProcessResult(0);
                    }
                });
            }
        }

        /// <summary>
        /// Accepts null or an object array holding at most one IRecordView and at most one
        /// UIElement, since SingleOrDefault throws on duplicates. The record's time seeds the
        /// request and the element becomes the dialog owner. Holding Shift clears the order id and
        /// withholds the cached records and BrokerOrderID from the settings request and Init.
        /// </summary>
        public ICommand ShowSettingsFromTimeCommand { get { return new BaseCommand((x) =>
        {
            DateTime? time = null;
            var @params = x as object[];
            UIElement owerButton = null;

            if (@params != null)
            {
                IRecordView RecordView = (@params.SingleOrDefault(r => r is IRecordView)) as IRecordView;
                owerButton = (@params.SingleOrDefault(r => r is UIElement)) as UIElement;

                if (RecordView != null) time = RecordView.RData.RecTime;
            }

            var dlg = new SettingsFromTimeView();
            // Set when the dialog closes; the loader thread checks it to stop waiting, and the
            // service receives it through OnIsBreak.
            bool isClosed = false;
            dlg.Closing += (s, a) => isClosed = true;

            var isShift = Keyboard.IsKeyDown(Key.LeftShift) ||
                            Keyboard.IsKeyDown(Key.RightShift);

            var showParameters = ShowParameters();
            if (isShift) showParameters.OrderID = "";

            dlg.SetWindowOwner(owerButton, true);
            var context = dlg.DataContextVM;
            context.IsLoading = true;
            // Loading runs on a separate thread started before ShowDialog, which blocks until the
            // dialog closes.
            new Thread(new ThreadStart(delegate ()
            {
                using (HBClient client = new HBClient())
                {
                    var cb = new HBCallBack() { OnIsBreak = () => isClosed };

                    var typeCall = TypeCall.FillChanged;
                    var state = client.LogsState(ShowParameters(typeCall), cb);
                    if (state.IsExist)
                    {
                        // Polls every 200 ms until the logs are loaded or the dialog is closed;
                        // each poll uses a fresh ShowParameters carrying this order's id, even
                        // when Shift is held.
                        while (!state.IsLoaded && !isClosed)
                        {
                            Thread.Sleep(200);
                            state = client.LogsState(ShowParameters(typeCall), cb);
                        }

                        if (!isClosed)
                        {
                            // time is passed by ref, so Init receives whatever value this call
                            // leaves in it; a null time becomes DateTime.MinValue.
                            var data = client.GetSettingsForTimeData(showParameters, ref time, cb, 0, isShift ? null : _records, true);

                            context.Init(time ?? DateTime.MinValue, data != null ? data.Select(r => RecordData.GetRecordData(r)).ToArray() : null,
                                isShift ? null : BrokerOrderID);

                            context.IsLoading = false;
                        }
                    }
                }
            })).Start();

            dlg.ShowDialog();
        }); } }

        #endregion

        #region Релизация IDisposable

        /// <summary>
        /// Clearing _isJob under the lock ends the JobOrder loop on its next pass and makes IsBreak
        /// return true. The COM reference is then released and the field set to null, so later
        /// commands skip the host.
        /// </summary>
        public override void Dispose()
        {
            lock (_syncJob) _isJob = false;

            COMUtils.ReleaseComRef(WPFHostCallback);
            WPFHostCallback = null;
        }

        #endregion
    }
}
