using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using HistoryBrowserProxy.Model.DataContractObjects;
using HistoryBrowserProxy.Model_COM;
using BrineLia;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// Client for the history viewer service. Every call goes through BaseCall, which starts the
    /// viewer if needed, opens a duplex channel and retries on failure.
    /// </summary>
    public class HBClient : IDisposable
    {
        /// <summary>
        /// Name of a machine-wide event; being able to create it means the viewer is not running
        /// yet.
        /// </summary>
        private const string SHARED_EVENT_STARTED_APP_NAME = "b5ecb052-c3ca-4cca-bbad-211ddb1b654f";

        #region Properties

        /// <summary>
        /// Интерфейс для доступа к прокси
        /// </summary>
        private Interface.IHBService Proxy { get; set; }

        /// <summary>
        /// The factory of the current channel; closing it closes the channel too.
        /// </summary>
        private System.ServiceModel.ChannelFactory _factory;

        #endregion

        #region Methods

        /// <summary>
        /// Returns false when there is no channel. A failed ping drops the channel, so the next
        /// call reconnects.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public bool Ping()
        {
            bool v = false;
            if (Proxy != null)
            {
                try
                {
                    v = Proxy.Ping();
                }
                catch (Exception ex)
                {
                    Trace.TraceError(ex.Message);
                    DropProxy();
                    v = false;
                }
            }
            return v;
        }

        static readonly int countCallInit = 5;

        /// <summary>
        /// With isAsync the call runs on a new thread and the caller gets no result or error back.
        /// </summary>
        public void Show(ShowParameters parameters, IHBCallBack callBack = null, bool isAsync = true, bool isNewChanel = true)
        {
            if (isAsync)
            {
                Thread t = new Thread(() => Show(parameters, callBack, isNewChanel));
                t.Start();
            }
            else
            {
                Show(parameters, callBack, isNewChanel);
            }
        }

        public LoadingInfo LogsState(ShowParameters parameters, IHBCallBack callBack = null, bool isNewChanel = true)
        {
            LoadingInfo li = new LoadingInfo { IsExist = false };
            // Stays IsExist = false if the viewer cannot be reached or every retry fails.
            BaseCall(callBack, isNewChanel, () => li = Proxy.LogsState(parameters));
            return li;
        }

        public SerializeRecordData[] GetHistoryOrderEvents(ShowParameters parameters, IHBCallBack callBack = null, bool isNewChanel = true)
        {
            SerializeRecordData[] srData = null;
            // Returns null if the viewer cannot be reached or every retry fails.
            BaseCall(callBack, isNewChanel, () => srData = Proxy.GetHistoryOrderData(parameters));
            return srData;
        }

        public SerializeRecordData[] GetSettingsForTimeData(ShowParameters parameters, ref DateTime? timeSettings, IHBCallBack callBack = null,
            int mcOrderID = 0, SerializeRecordData[] orderData = null, bool isNewChanel = true)
        {
            SerializeRecordData[] srData = null;
            // Null is sent as 0 ticks. The service may set a value through the ref argument; only
            // a positive result is copied back, so a zero reply leaves timeSettings unchanged.
            long lTimeSettings = timeSettings.HasValue ? timeSettings.Value.Ticks : 0;
            BaseCall(callBack, isNewChanel, () => srData = Proxy.GetSettingsForTimeData(parameters, ref lTimeSettings, mcOrderID, orderData));
            if (lTimeSettings > 0)
            {
                timeSettings = new DateTime(lTimeSettings);
            }
            return srData;
        }

        private void Show(ShowParameters parameters, IHBCallBack callBack, bool isNewChanel)
        {
            BaseCall(callBack, isNewChanel, () => Proxy.Show(parameters));
        }

        /// <summary>
        /// Runs in the background and is skipped when the current channel does not answer a ping.
        /// It reuses that channel instead of opening a new one.
        /// </summary>
        public void UnSubscribe(ShowParameters parameters)
        {
            new Thread(delegate()
            {
                if (Ping())
                {
                    BaseCall(null, false, () => Proxy.UnSubscribe(parameters));
                }
            }).Start();
        }

        /// <summary>
        /// Runs act up to countCallInit times, 500 ms apart, rebuilding the channel after each
        /// failure. Errors are only traced and never rethrown, so callers cannot tell a failure
        /// from an empty result. Calls on one client run one at a time, so no call drops or
        /// closes the channel of another that is still running.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void BaseCall(IHBCallBack callBack, bool isNewChanel, Action act)
        {
            if (isNewChanel)
            {
                // Dropping the channel makes Init build a fresh one.
                DropProxy();
            }
            if (Init(callBack))
            {
                bool res = false;
                int count = countCallInit;
                while (!res && count > 0)
                {
                    try
                    {
                        act();
                        res = true;
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.Message);
                        res = false;
                        DropProxy();
                        Init(callBack);
                        count--;
                        Thread.Sleep(500);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when a channel answers a ping. If the executable is missing it returns
        /// false; if no channel answers within about 10 seconds it also returns false.
        /// </summary>
        private bool Init(IHBCallBack activated)
        {
            bool isRuning = true;
            EventWaitHandle ewhStartingOrRun = null;
            try
            {
                // isRuning is true when this call created the event, meaning no viewer holds it.
                // The handle is disposed right away, so the event only lives while some other
                // process keeps it open.
                ewhStartingOrRun = new EventWaitHandle(false, EventResetMode.ManualReset, String.Format(@"Global\{0}", SHARED_EVENT_STARTED_APP_NAME), out isRuning);
                ewhStartingOrRun.Set();
                ewhStartingOrRun.Dispose();
            }
            catch (Exception)
            {
                ewhStartingOrRun = null;
                // If the event cannot be opened, the viewer is assumed to be running and no
                // process is started.
                isRuning = false;
            }
            if (isRuning)
            {
                DropProxy();
                var pathForStarting = FileHelper.Combine(ProductPathInfo.ProductPathInfo.ProductPath, "HistoryBrowser.exe");
                if (System.IO.File.Exists(pathForStarting))
                {
                    new Process { StartInfo = new ProcessStartInfo(pathForStarting, "/nobasestart /ignorehostname") }.Start();
                    // Short pause so the new process can begin listening; the ping loop below
                    // covers any further startup time.
                    Thread.Sleep(500);
                }
                else
                {
                    return false;
                }
            };

            if (activated == null)
            {
                // Without a caller-supplied callback, server callbacks go to a default HBCallBack.
                activated = new HBCallBack();
            }
            if (Proxy == null)
            {
                bool res = false;
                DateTime dtoutTime = DateTime.Now.AddSeconds(10);
                while (!res)
                {
                    // A new factory is created on every attempt. A failed Ping drops it and its
                    // channel, which sends the loop round again.
                    var clientFactory = new System.ServiceModel.DuplexChannelFactory<Interface.IHBService>(activated, HBService.Binding, HBService.Address);
                    _factory = clientFactory;
                    Proxy = clientFactory.CreateChannel();
                    res = Ping();
                    if (!res || Proxy == null)
                    {
                        if (DateTime.Now > dtoutTime) return false;
                        Thread.Sleep(500);
                    }
                }
            }
            return Proxy != null;
        }

        /// <summary>
        /// Drops the channel and closes its factory, aborting it when the close fails, as it does
        /// on a faulted channel.
        /// </summary>
        private void DropProxy()
        {
            var factory = _factory;
            Proxy = null;
            _factory = null;
            if (factory != null)
            {
                try
                {
                    factory.Close();
                }
                catch (Exception)
                {
                    factory.Abort();
                }
            }
        }

        public void Dispose()
        {
            // Only drops the reference to the channel; it does not close the channel, as the
            // server may still call back through it (a window opened by Show reports its close).
            Proxy = null;
        }
        #endregion
    }
}
