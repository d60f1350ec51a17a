/*
 * Hosts a WCF service on a local named pipe that reports the loading state of log environments and
 * builds order history records from them. Each call gets a fresh service instance, so all shared
 * state lives in the HBLogManager singleton. The data operations follow one sequence:
 * CheckParametersApp, then SubscribeEnviroment, then reading only when the environment is
 * initialized and filled, then UnSubscribe(false). The long-running history operations poll the
 * caller's callback for cancellation at most once a second. They return an empty array if
 * cancellation was requested or the poll failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.DataContractObjects;
using HistoryBrowserProxy.Model.HistoryOrder;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model_COM;
using BrineLia;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// PerCall gives every request its own instance. Reentrant lets an operation call back into the
    /// client while the request is still running, as the IsBreak polls do.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, MaxItemsInObjectGraph = int.MaxValue, ConcurrencyMode = ConcurrencyMode.Reentrant)]
    public class HBService : IHBService
    {
        /// <summary>
        /// Clients and host share this fixed named-pipe address on the local machine.
        /// </summary>
        public static EndpointAddress Address = new EndpointAddress(string.Format("net.pipe://localhost/{0}", "b5ecb052-c3ca-4cca-bbad-211ddb1b654f"));
        /// <summary>
        /// Security is off, timeouts are unlimited, and message and buffer sizes are raised to
        /// their type maxima, so large record arrays and long history scans are not cut off by the
        /// binding.
        /// </summary>
        public static NetNamedPipeBinding Binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.None)
                {
                    CloseTimeout = TimeSpan.MaxValue,
                    OpenTimeout = TimeSpan.MaxValue,
                    ReceiveTimeout = TimeSpan.MaxValue,
                    SendTimeout = TimeSpan.MaxValue,
                    MaxConnections = 999,
                    MaxBufferPoolSize = long.MaxValue,
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue
                };

        /// <summary>
        /// Resolved on each access; the per-call instance keeps no manager of its own.
        /// </summary>
        private HBLogManager _logManager { get { return HBLogManager.Instance; } }

        /// <summary>
        /// Always returns true, so a successful call tells the client the host is reachable.
        /// </summary>
        public bool Ping()
        {
            return true;
        }

        public void Show(ShowParameters parameters)
        {
            // The callback channel of the current caller is passed to the singleton manager
            // together with the parameters.
            var hbСallback = OperationContext.Current.GetCallbackChannel<IHBCallBack>();
            _logManager.Show(parameters, hbСallback);

        }

        /// <summary>
        /// Returns a progress snapshot of the environment at LogsPath: directory and file counters,
        /// current indices and last load time.
        /// </summary>
        public LoadingInfo LogsState(ShowParameters parameters)
        {
            LoadingInfo retVal = new LoadingInfo();
            HBLogEnviroment liveEnv = null;
            string error = "";

            // The second argument is true unless the view is a subscription with no owner process
            // id (OwnerProcessId of 0 or less).
            _logManager.CheckParametersApp(parameters, parameters.ViewType != TypeView.Subscribtion || parameters.OwnerProcessId > 0);

            // IsExist records whether subscribing succeeded; on failure only the manager's error
            // text is filled in.
            if (retVal.IsExist = _logManager.SubscribeEnviroment(parameters.LogsPath, parameters.EnviromentDataType, out liveEnv, out error))
            {
                bool isLoaded = liveEnv.IsInitialized && liveEnv.IsFilled;
                // On a FillChanged call, a loaded environment that has changes starts a refill and
                // reports IsLoaded false, so the caller sees loading again rather than old data.
                if (parameters.CallType == TypeCall.FillChanged)
                {
                    if (isLoaded && liveEnv.HasChanged)
                    {
                        isLoaded = false;
                        liveEnv.FillChanged();
                    }
                }

                retVal.IsLoaded = isLoaded;
                retVal.DirRead = liveEnv.DirRead;
                retVal.IdxDir = liveEnv.IdxDir;
                retVal.CountDirs = liveEnv.CountDirs;
                retVal.FileRead = liveEnv.FileRead;
                retVal.IdxFile = liveEnv.IdxFile;
                retVal.CountFiles = liveEnv.CountFiles;

                retVal.LastTimeLoaded = liveEnv.LastTimeLoaded;

                // Change detection runs only for HasChanges calls; every other call type reports
                // false.
                retVal.IsHasChanged = parameters.CallType == TypeCall.HasChanges ? liveEnv.CheckIsHasChanged() : false;

                // Releases the subscription taken above once the snapshot has been copied.
                liveEnv.UnSubscribe(false);
            }
            else
            {
                retVal.Error = error;
            }

            return retVal;
        }

        /// <summary>
        /// Builds an order's history across related sessions from a client order id and returns it
        /// as serializable records, oldest session first.
        /// </summary>
        public SerializeRecordData[] GetHistoryOrderData(ShowParameters parameters)
        {

            HBLogEnviroment liveEnv = null;
            string error = "";

            // Captured once on the request thread so the isBreak closure can use it from the task
            // it starts.
            IHBCallBack сallback = OperationContext.Current.GetCallbackChannel<IHBCallBack>();

            bool isBreakFlag = false;
            DateTime nextTime = DateTime.Now.AddSeconds(1);
            // Throttled cancellation check: the client is asked at most once per second, the
            // answer sticks once it is true, and a failed call counts as cancellation. Calls made
            // within the first second after start return false without contacting the client.
            Func<bool> isBreak = () =>
            {
                if (!isBreakFlag && nextTime < DateTime.Now)
                {
                    try
                    {
                        // The callback runs on a separate task that is waited on synchronously;
                        // Reentrant concurrency lets this outgoing call proceed during the
                        // operation.
                        Task.Factory.StartNew(() => { isBreakFlag = сallback.IsBreak(); }).Wait();
                        nextTime = DateTime.Now.AddSeconds(1);
                    }
                    catch (Exception ex)
                    {
                        isBreakFlag = true;

                        System.Diagnostics.Trace.TraceError(string.Format("GetHistoryOrderData => isBreak - {0}", ex.Message));
                    }

                }

                return isBreakFlag;
            };
            // Stays empty when OrderID is blank, the environment is not ready, no matching order
            // exists, or an exception is logged.
            SerializeRecordData[] retVal = new SerializeRecordData[0];

            try
            {
                if (!string.IsNullOrWhiteSpace(parameters.OrderID))
                {
                    _logManager.CheckParametersApp(parameters, parameters.ViewType != TypeView.Subscribtion || parameters.OwnerProcessId > 0);

                    if (_logManager.SubscribeEnviroment(parameters.LogsPath, parameters.EnviromentDataType, out liveEnv, out error))
                    {
                        if (liveEnv.IsInitialized && liveEnv.IsFilled)
                        {
                            // Only modules with a MapCodes table take part in the order lookup.
                            ILogsModuleExt[] flatList = liveEnv.GetFlatListLogsModule()
                                    .Where(m => m.MapCodes != null)
                                    .ToArray();

                            DateTime? timeSettings = null;
                            if (parameters.SettingsTimeTicks > 0)
                            {
                                timeSettings = new DateTime(parameters.SettingsTimeTicks);
                            }

                            // Sorted newest session first, so index 0 holds the latest session and
                            // higher indices step back in time.
                            SessionOrder[] sessionOrders = LogsViewCombinator.GetAllBrokerOrders(flatList)
                                .OrderByDescending(o => o.Session.SessionDate)
                                .ToArray();

                            if (sessionOrders.Any())
                            {
                                SessionOrder[] HistoryArray = null;

                                SessionOrder historyOrder = null;
                                // Picks the first order, newest session first, whose session spans
                                // SettingsTimeTicks and whose broker ids include OrderID. The time
                                // bounds are inclusive, and there is no limit when the ticks are 0
                                // or less. A non-zero MCOrderID must also match the order's
                                // MCOrderId. When MCOrderID is zero the second filter passes every
                                // order, because OrderID is already known not to be blank.
                                foreach (SessionOrder o in sessionOrders.Where(o =>
                                        (timeSettings == null ||
                                        (timeSettings.Value >= o.Session.DateStart && timeSettings.Value <= o.Session.DateEnd)))
                                        .Where(o =>
                                        parameters.MCOrderID == 0 && parameters.OrderID != string.Empty ||
                                        parameters.MCOrderID != 0 && object.Equals(o.MCOrderId, parameters.MCOrderID))
                                        )
                                {
                                    if (o.BrokersId.Any(ob => string.Equals(ob.Item1, parameters.OrderID)))
                                    {
                                        historyOrder = o;
                                        break;
                                    }
                                }

                                if (historyOrder != null)
                                {
                                    // порядок идет от текущего состояния (дальние сессии в начале массива)
                                    HistoryArray = historyOrder.GetRelatedOrders(sessionOrders)
                                        .OrderByDescending(s => s.Session.SessionDate)
                                        .ToArray();

                                    if (HistoryArray != null && HistoryArray.Any())
                                    {
                                        List<RecordData> hisdata = new List<RecordData>();
                                        // Example: related sessions [S3, S2, S1], newest first,
                                        // with the match in S2 give curIdx 1. This loop reads S2,
                                        // then reads S1 if no place command has appeared,
                                        // prepending the older data so hisdata stays oldest first.
                                        var curIdx = HistoryArray.IndexOf(historyOrder);
                                        // do-while guarantees the matched order's own session is
                                        // read before any stop condition is tested.
                                        do
                                        {
                                            hisdata.InsertRange(0, LogsViewCombinator.GetOrderHistoryData(HistoryArray[curIdx].Session.GetFlatListLogsModule().ToArray(), HistoryArray[curIdx].MCOrderId, isBreak));

                                            if (isBreak()) break;

                                            // A place command marks where the order began, so
                                            // older sessions are not needed.
                                            if (hisdata.Any(o => o.Data is eltavio.PlaceSimpleCmd
                                                || o.Data is eltavio.CPlaceOrderCmd
                                                || o.Data is eltavio.OrderEmulatorPlaceRealOrderCmd
                                                || o.Data is eltavio.CPlaceOrdersActionCmd)) break;

                                            curIdx++;

                                        } while (curIdx < HistoryArray.Length);

                                        // Walks toward newer sessions (S3 in the example) and
                                        // appends their records until the collected data holds a
                                        // status that HBUtility.IsCancelJobFromStatus accepts.
                                        curIdx = HistoryArray.IndexOf(historyOrder) - 1;
                                        while (curIdx >= 0 && !hisdata.Any(r => r.Data is eltavio.ATPOrderStatus && HBUtility.IsCancelJobFromStatus((r.Data as eltavio.ATPOrderStatus).status)))
                                        {
                                            hisdata.AddRange(LogsViewCombinator.GetOrderHistoryData(HistoryArray[curIdx].Session.GetFlatListLogsModule().ToArray(), HistoryArray[curIdx].MCOrderId, isBreak));

                                            if (isBreak()) break;

                                            curIdx--;
                                        }

                                        retVal = hisdata.Select(s => RecordData.ToSerializeRecordData(s)).ToArray();
                                    }
                                }
                            }
                        }

                        liveEnv.UnSubscribe(false);
                    }
                    else
                    {
                        System.Diagnostics.Trace.TraceError(string.Format("Manager SubscribeEnviroment - {0}", error));
                    }
                }


            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError(ex.Message);
            }

            // Any cancellation, even one seen after all data was gathered, discards the result, so
            // the client never gets a partial history.
            return !isBreakFlag ? retVal : new SerializeRecordData[0];

        }

        /// <summary>
        /// Passes the parameters to the manager's UnCheckParametersApp; no environment is
        /// subscribed here.
        /// </summary>
        public void UnSubscribe(ShowParameters parameters)
        {
            _logManager.UnCheckParametersApp(parameters);
        }

        /// <summary>
        /// Returns settings records for an order at a point in time. timeSettings is both input
        /// (ticks, 0 or less for none) and output, updated from whatever time the combinator
        /// settles on. This method has no try/catch, so exceptions reach the WCF caller.
        /// </summary>
        public SerializeRecordData[] GetSettingsForTimeData(ShowParameters parameters, ref long timeSettings, int mcOrderID, SerializeRecordData[] orderData)
        {
            IHBCallBack сallback = OperationContext.Current.GetCallbackChannel<IHBCallBack>();

            bool isBreakFlag = false;
            DateTime nextTime = DateTime.Now.AddSeconds(1);
            // Same throttled cancellation check as in GetHistoryOrderData, on this caller's
            // channel.
            Func<bool> isBreak = () =>
            {
                if (!isBreakFlag && nextTime < DateTime.Now)
                {
                    try
                    {
                        Task.Factory.StartNew(() => { isBreakFlag = сallback.IsBreak(); }).Wait();
                        nextTime = DateTime.Now.AddSeconds(1);
                    }
                    catch (Exception ex)
                    {
                        isBreakFlag = true;

                        System.Diagnostics.Trace.TraceError(string.Format("GetHistoryOrderData => isBreak - {0}", ex.Message));
                    }

                }

                return isBreakFlag;
            };
            SerializeRecordData[] retVal = new SerializeRecordData[0];

            HBLogEnviroment liveEnv = null;
            string error = "";

            _logManager.CheckParametersApp(parameters, parameters.ViewType != TypeView.Subscribtion || parameters.OwnerProcessId > 0);

            if (_logManager.SubscribeEnviroment(parameters.LogsPath, parameters.EnviromentDataType, out liveEnv, out error))
            {
                if (liveEnv.IsInitialized && liveEnv.IsFilled)
                {
                    ILogsModuleExt[] flatList = liveEnv.GetFlatListLogsModule()
                            .Where(m => m.MapCodes != null)
                            .ToArray();

                    DateTime? timeSettingsNull = null;
                    if (timeSettings > 0)
                    {
                        timeSettingsNull = new DateTime(timeSettings);
                    }

                    // Order data serialized by the client is converted back to RecordData; a null
                    // array is passed on as null.
                    retVal = LogsViewCombinator.GetSettingsForTimeData(flatList, ref timeSettingsNull, mcOrderID, parameters.OrderID,
                        orderData == null ? null : orderData.Select(r => RecordData.GetRecordData(r)).ToArray(), isBreak)
                            .Select(s => RecordData.ToSerializeRecordData(s))
                            .ToArray();

                    // If the combinator leaves the time null, the caller's ticks come back
                    // unchanged.
                    if (timeSettingsNull.HasValue)
                    {
                        timeSettings = timeSettingsNull.Value.Ticks;
                    }
                }
                liveEnv.UnSubscribe(false);
            }

            // As in GetHistoryOrderData, a cancellation at any point replaces the result with an
            // empty array.
            return !isBreakFlag ? retVal : new SerializeRecordData[0];
        }
    }
}
