/*
 * Loads historical market data for a batch of instruments through a COM data server and reports on
 * the download. The constructor first authorizes, then loads the shared symbol list and per-feed
 * settings from storage and the registry. AddSymbol resolves each instrument and calls MakeQueries
 * once per requested resolution, which may split a long date range into portions; ReloadData then
 * advises every built query to the server and keys it by the ID the server returns. Server status
 * blocks reach OnStatus through the listener and go either to progress counting or to
 * end-of-history handling, which removes the finished query and, once none remain, stamps Finish
 * and raises OnComplete. The StopLoad methods cancel queries and Dispose tears everything down,
 * while the code throughout writes an optional text report, raises the public delegates and
 * forwards counts to an optional plugin sink.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using fbStorage.interop;
using HistoryLoaderLib.Helpers;
using BrineLia;
using tsServer.interop;
using HistoryLoaderLib.Properties;
using TsBaseEnums;
namespace HistoryLoaderLib
{
    /// <summary>
    /// Marked COM-visible so that COM clients can reach the public members, such as AdviseListener,
    /// which takes the plugin sink as a plain object.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public class HistoryLoader : IDisposable
    {
        #region Variables

        /// <summary>
        /// Lock taken around most reads and changes of m_SymbolsToLoad, m_Queries and
        /// m_SendQueries, both by the public methods and by the server status callbacks.
        /// </summary>
        private object _synkObj = new object();
        /// <summary>
        /// Symbols accepted by AddSymbol. The stop methods only cancel queries whose symbol is
        /// still in this list, and RaiseAllSymbolsStatus notifies each entry.
        /// </summary>
        private List<SymbolToLoad> m_SymbolsToLoad = new List<SymbolToLoad>();
        /// <summary>
        /// Sink passed to every AdviseEx call. The constructor subscribes OnStatus to its OnStatus
        /// event, so every status block for this loader's queries arrives there.
        /// </summary>
        public ItsDataSink m_Listener = new ResponseListener();
        /// <summary>
        /// Queries built by MakeQueries and not yet sent. ReloadData advises each entry but removes
        /// none, so they stay until CheckSendQueriesComplete, a StopLoad overload or Clear empties
        /// the list.
        /// </summary>
        private List<QueryStatus> m_Queries = new List<QueryStatus>();
        /// <summary>
        /// In-flight queries keyed by the server-assigned query ID. An entry leaves when end of
        /// history arrives or a stop method unadvises it, and the map becoming empty is the
        /// completion signal.
        /// </summary>
        private Dictionary<int, QueryStatus> m_SendQueries = new Dictionary<int, QueryStatus>();
        /// <summary>
        /// Created by CLSID in the constructor. It is null if the created object does not implement
        /// ItsServerEx, and in that case ReloadData throws.
        /// </summary>
        private ItsServerEx m_Server;
        /// <summary>
        /// Optional second sink set by AdviseListener. It receives DataChanged2 arrays of {symbol
        /// ID, value}, where the value is a status, a running record count or a negative code.
        /// </summary>
        private ItsDataSink2 m_PluginListener;
        /// <summary>
        /// Per-feed settings keyed by feed name. LoadDataFeeds fills it from the registry,
        /// AddDataFeedSetting can override it, and MakeQueries reads it through
        /// symbol.DataFeedName.
        /// </summary>
        private HlDataFeedSettingsList m_DataFeedSettings = new HlDataFeedSettingsList();

        /// <summary>
        /// Static, so every HistoryLoader instance shares it, and each constructor that is
        /// authorized or offline loads it again from storage.
        /// </summary>
        private static CSymbolList m_SymbolList = new CSymbolList();

        /// <summary>
        /// Copied into each QueryStatus as MakeQueries builds it, so changing it affects only
        /// queries built afterwards.
        /// </summary>
        public TimeZoneTypes TimeZone;                      // Таймзона для запроса барных данных
        public SymbolLoadedDelegate OnSymbolLoaded;         // Делегат вызываемый при окончании загрузки барных данных по финансовому инструменту.
        public JobCompleteDelegate OnComplete;              // Делегат вызываемый при окончании всех запросов
        public NoSymbolDelegate OnSymbolNotFound;           // Делегат вызываемый когда финансовый инструмент не найден в базе сервера
        public IncomingDataDelegate OnData;                 // Делегат позволяющий получать информацию о количестве полученных данных
        public ErrorDelegate OnError;                       // Делегат, вызываемый когда не удалось загрузить финансовый инструмент
        public AbortLoad OnAbort;                           // Делегат вызываемый при прерывании загрузки

        /// <summary>
        /// Starts as the internal-error code, so if authorization throws before Code is read,
        /// AuCodeMessage reports the internal-error text.
        /// </summary>
        private AUServer.eAuthorizeCodes _auCode = AUServer.eAuthorizeCodes.e2_AUTH_CODE_INTERNAL_ERROR;
        private StreamWriter _reporter;
        /// <summary>
        /// True when the loader owns _reporter and must dispose it on replacement or in Dispose.
        /// </summary>
        private bool _isDisposeReporter;
        /// <summary>
        /// Set once in the constructor. The constructor only opens storage, and so loads the symbol
        /// list and feed settings, when this flag or _isOffline is true.
        /// </summary>
        private bool _isAutorized;
        private bool _isOffline;
        private bool _isFeatureSupport;
        #endregion

        #region Properties

        public int ID { get; private set; }
        public string Name { get; private set; }
      
        public static string RegMain
        {
            get
            {
                return "HistoryLoader";
            }
        }

        /// <summary>
        /// Registry path that holds one subkey per data feed. For a feed named F, LoadDataFeeds
        /// reads values from HistoryLoader\DataFeedSettings\F.
        /// </summary>
        public static string RegSettings
        {
            get
            {
                return RegMain + "\\DataFeedSettings";
            }
        }

        /// <summary>
        /// Set on the first ReloadData after construction or Clear, and reset to MinValue by Clear.
        /// </summary>
        public DateTime Start { get; private set; }
        /// <summary>
        /// Stamped by CheckSendQueriesComplete when the last in-flight query is removed.
        /// </summary>
        public DateTime Finish { get; private set; }

        /// <summary>
        /// Elapsed whole seconds of the last run. Start 10:00:00 and Finish 10:01:30.6 give 90.6,
        /// which Convert.ToInt32 rounds to 91. While a run is still going, Finish can be older than
        /// Start, and then the result is 0.
        /// </summary>
        public int Sec
        {
            get
            {
                if (Finish < Start)
                    return 0;

                return Convert.ToInt32((Finish - Start).TotalSeconds);
            }
        }

        /// <summary>
        /// Runs after every path that removes sent queries. When none remain, it stamps Finish,
        /// writes the completion line with Sec, and clears the built queries and symbols.
        /// OnComplete is raised after the lock is released.
        /// </summary>
        private void CheckSendQueriesComplete()
        {
            if (m_SendQueries.Count == 0)
            {

                lock (_synkObj)
                {
                    Finish = DateTime.Now;
                    WriteLineToReport(Resources.RepString_DownloadCompleted, Sec);
                    m_Queries.Clear();
                    m_SymbolsToLoad.Clear();
                }

                if (OnComplete != null)
                    OnComplete(this);
            }
        }

        /// <summary>
        /// Returns a copy made under the lock, so callers can enumerate it while callbacks change
        /// the underlying list.
        /// </summary>
        public List<SymbolToLoad> SymbolsToLoad
        {
            get
            {
                lock (_synkObj)
                    return m_SymbolsToLoad.ToList();
            }
        }

        public bool IsAutorized
        {
            get
            {
                return _isAutorized;
            }
        }

        /// <summary>
        /// True when the authorization code reports no server access; the constructor still loads
        /// symbols and feed settings in that case.
        /// </summary>
        public bool IsOffline
        {
            get
            {
                return _isOffline;
            }
        }

        public bool IsFeatureSupport
        {
            get
            {
                return _isFeatureSupport;
            }
        }

        /// <summary>
        /// Empty for success and update-available codes. Otherwise it is localized text for the
        /// code stored by the constructor.
        /// </summary>
        public string AuCodeMessage
        {
            get
            {
                return GetAuthorizeMessage(_auCode);
            }
        }

        /// <summary>
        /// Distinct symbol IDs of queries still in flight. Three split portions for symbol 7 plus
        /// one query for symbol 9 give {7, 9}.
        /// </summary>
        public int[] SymbolsIdLoad
        {
            get
            {
                var ids = new int[0];

                lock (_synkObj)
                {
                    ids = m_SendQueries.Values.Select(s => s.Symbol.SymbolID).Distinct().ToArray();
                }

                return ids;
            }
        }

        #endregion

        #region Constructor
       
        public HistoryLoader(int id, string name)
        {
            ID = id;
            Name = name;

            Trace.TraceInformation("HistoryLoader() <--");

            Start = DateTime.MinValue;
            // Creates the data server by CLSID; the as-cast leaves m_Server null when the object
            // lacks ItsServerEx.
            m_Server = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("0E38071E-8307-40C9-A5E7-938DFEAA791C"))) as ItsServerEx;

            try
            {
                using (var authClient = new AUClient.AuthClient())
                {
                    // Polls every 500 ms with no upper bound, so the constructor returns only
                    // after the state leaves pending or the client throws.
                    while (authClient.State == AUServer.eAuthorizeStates.e2_AUTH_STATE_PENDING)
                        System.Threading.Thread.Sleep(500);

                    _auCode = authClient.Code;
                    _isAutorized = authClient.State == AUServer.eAuthorizeStates.e2_AUTH_STATE_VALID;
                    // Derived from the code, not the state, so offline can be true while
                    // _isAutorized is false.
                    _isOffline = authClient.Code == AUServer.eAuthorizeCodes.e2_AUTH_CODE_SVR_NO_ACCESS;
                    _isFeatureSupport = authClient.IsSupportFeature(AUServer.eAuthFeature.eAuthFeature_HistoryLoader);
                }
            }
            catch (Exception e)
            {
                // After any failure all three flags are false, so storage is skipped below and
                // _auCode keeps the value it had reached.
                _isAutorized = false;
                _isFeatureSupport = false;
                _isOffline = false;
                Trace.TraceError(e.Message);
            }
            finally
            {
                Trace.TraceInformation(string.Format("Authorization status: {0}", _auCode));
            }
            
            if (m_Server == null)
                Trace.TraceError("m_server is {0}", m_Server);

            // When neither flag is set, m_DataFeedSettings stays empty and every later MakeQueries
            // call asserts and uses default settings. m_SymbolList keeps whatever an earlier
            // instance loaded.
            if (IsAutorized || IsOffline)
            {
                var storage = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("DC089D50-F38C-47D8-9819-E5FFE75E09E2"))) as IqmStorage;
                if (storage != null)
                {
                    try
                    {
                        // A failed symbol-list load is only logged, and the data feeds are still
                        // loaded.
                        m_SymbolList.Load(storage);
                    }
                    catch (Exception)
                    {
                        Trace.TraceError("Symbol list wasn't loaded");
                    }

                    // Throws if the request or the feed table cannot be obtained, and that
                    // exception leaves the constructor.
                    LoadDataFeeds(storage);
                    ComUtils.ReleaseComRef(storage);
                }
                else
                    Trace.TraceError("Storage wasn't created");
            }

            ((ResponseListener)m_Listener).OnStatus += OnStatus;

            Trace.TraceInformation("HistoryLoader() -->");
        }

        /// <summary>
        /// Maps an authorization code to its localized resource text. Success and update-available
        /// codes give an empty string, and codes not listed fall back to the ambiguous-licence
        /// text.
        /// </summary>
        private static string GetAuthorizeMessage(AUServer.eAuthorizeCodes auCode)
        {
            switch (auCode)
            {
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_APP_DISABLED:
                    return Resources.e2_AUTH_CODE_APP_DISABLED;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_APP_NOT_FOUND:
                    return Resources.e2_AUTH_CODE_APP_NOT_FOUND;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_INTERNAL_ERROR:
                    return Resources.e2_AUTH_CODE_INTERNAL_ERROR;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_INVALID_PASSWORD:
                    return Resources.e2_AUTH_CODE_INVALID_PASSWORD;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LIC_EXCEEDED:
                    return Resources.e2_AUTH_CODE_LIC_EXCEEDED;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LIC_EXPIRED:
                    return Resources.e2_AUTH_CODE_LIC_EXPIRED;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LIC_INVALID_STATUS:
                    return Resources.e2_AUTH_CODE_LIC_INVALID_STATUS;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LIC_NOT_FOUND:
                    return Resources.e2_AUTH_CODE_LIC_NOT_FOUND;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LOGON_NO_LICENSES:
                    return Resources.e2_AUTH_CODE_LOGON_NO_LICENSES;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_OFFLINE_EXPIRED:
                    return Resources.e2_AUTH_CODE_OFFLINE_EXPIRED;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_PING_BREAK:
                    return Resources.e2_AUTH_CODE_PING_BREAK;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_PING_THROWN:
                    return Resources.e2_AUTH_CODE_PING_THROWN;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_SERVER_ERROR:
                    return Resources.e2_AUTH_CODE_SERVER_ERROR;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_SVR_NO_ACCESS:
                    return Resources.e2_AUTH_CODE_SVR_NO_ACCESS;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_UNKNOWN:
                    return Resources.e2_AUTH_CODE_UNKNOWN;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_USER_DISABLED:
                    return Resources.e2_AUTH_CODE_USER_DISABLED;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_USER_NOT_FOUND:
                    return Resources.e2_AUTH_CODE_USER_NOT_FOUND;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_DATA_ACCESS_DENIED:
                    return Resources.e2_AUTH_CODE_DATA_ACCESS_DENIED;
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_REG_SUCCESS:
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LOGON_SUCCESS:
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_LIC_SUCCESS:
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_TRIAL_LIC_SUCCESS:
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_PING_SUCCESS:
                case AUServer.eAuthorizeCodes.e2_AUTH_CODE_UPDATE_AVAILABLE:
                    return string.Empty;
                default:
                    return Resources.e2_AUTH_CODE_LIC_AMBIGUOUS;
            }
        }

        #endregion

        /// <summary>
        /// True while at least one advised query is still waiting for end of history.
        /// </summary>
        public bool InProcess()
        {
            bool res;

            lock (_synkObj)
            {
                res = m_SendQueries.Count > 0;
            }

            return res;
        }

        /// <summary>
        /// Reads every feed row from storage and builds an HlDataFeedSettings for each new feed
        /// name from its registry subkey. It throws if the request object or the result table is
        /// null.
        /// </summary>
        private void LoadDataFeeds(IqmStorage storage)
        {
            Trace.TraceInformation("LoadDataFeeds() <--");
            
            var request = Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("AF4672DE-2558-4C23-A260-DD6C69964957"))) as ItsRequest;
            if (request == null)
            {
                Trace.TraceInformation("LoadDataFeeds() -->");
                throw new Exception("Request is null");
            }
            request[0] = 0;
            request.ActiveOnly = 0;
            var table = storage.SelectDataFeed2(request);
            if (table == null)
            {
                Trace.TraceInformation("LoadDataFeeds() -->");
                throw new Exception("Table is null");
            }
            if(table.RecordCount==0)
                Trace.TraceError("DataFeed list is empty");
            // Walks the table from the first row until Eof is nonzero. Next is called before the
            // settings block, so the cursor advances even when a name is skipped.
            table.First();
            while (table.Eof == 0)
            {
                var Id = table[TsDataFeedFields.Id].AsLong;
                var Name = table[TsDataFeedFields.Name].AsString;

                var settings = new HlDataFeedSettings();

                table.Next();

                // read settings from the registry
                if (!m_DataFeedSettings.ContainsKey(Name))
                {
                    // Only the first row with a given name is used. value is reset to 0 before
                    // each read, so a read that leaves it untouched yields TimeZone 0 and
                    // SplitInterval false.
                    var value = 0;
                    var key = RegSettings + "\\" + Name;
                    RegHelpers.ReadRegistryDWORD(key, "TimeZone", ref value);
                    settings.TimeZone = (TimeZoneTypes)value;

                    value = 0;
                    RegHelpers.ReadRegistryDWORD(key, "SplitInterval", ref value);
                    // Any nonzero DWORD turns splitting on.
                    settings.SplitInterval = Convert.ToBoolean(value);
                
                    // Read straight into the settings field, so if the helper leaves it untouched,
                    // DurationLength keeps the HlDataFeedSettings default.
                    RegHelpers.ReadRegistryDWORD(key, "PortionLength", ref settings.DurationLength);

                    Trace.TraceInformation(string.Format("Adding DF settings {0}", Name));

                    m_DataFeedSettings.Add(Name, settings);
                }
            }

            Trace.TraceInformation("LoadDataFeeds() -->");
        }

        /// <summary>
        /// Adds or replaces the settings for a feed; only queries built afterwards by MakeQueries
        /// see the change.
        /// </summary>
        public void AddDataFeedSetting(string dataFeedName, HlDataFeedSettings settings)
        {
            if (!m_DataFeedSettings.ContainsKey(dataFeedName))
                m_DataFeedSettings.Add(dataFeedName, settings);
            else
                m_DataFeedSettings[dataFeedName] = settings;
        }

        /// <summary>
        /// Appends one or more QueryStatus entries for one resolution to m_Queries and raises
        /// symbol.QueryCount once per entry. Nothing is sent until ReloadData.
        /// </summary>
        public void MakeQueries(SymbolToLoad symbol, TagHistoryFields resolutions, Interval interval, TagRequestType RequestType)
        {
            Trace.TraceInformation(
                "MakeQuery Symbol: {0}, Resolution: {1}, Interval: {2} - {3}, EraceOldData: {4}",
                symbol.SymbolName, resolutions,
                interval.StartDate,
                interval.FinishDate, RequestType
                );

            HlDataFeedSettings settings;
            if (m_DataFeedSettings.ContainsKey(symbol.DataFeedName))
                settings = m_DataFeedSettings[symbol.DataFeedName];
            else
            {
                // Reports an assertion failure through the trace listeners, then goes on with
                // default settings, which usually means no splitting.
                Trace.Assert(false, "List of datafeeds is not contains datafeed " + symbol.DataFeedName);
                settings = new HlDataFeedSettings();
            }

            // Compared with TotalDays, so the portion length is in days. Splitting happens only
            // when it is enabled, the length is positive and the range is longer than one portion.
            int duration = settings.DurationLength;

            if (settings.SplitInterval == true && settings.DurationLength > 0 &&
                interval.TotalDays > duration)
            {
                // calc steps
				
                while (interval.TotalDays > 0)
                {
                    // Each portion ends at the current FinishDate and is clamped so it never
                    // begins before the original start; FinishDate then moves back to the
                    // portion's start until nothing is left. If Interval(duration, finish) spans
                    // duration days back, 75 days with portions of 30 give three queries of 30, 30
                    // and 15 days.
                    var step = new Interval(duration, interval.FinishDate);
                    if (step.StartDate < interval.StartDate)
                        step.StartDate = interval.StartDate;

                    QueryStatus query = new QueryStatus(symbol, resolutions, step, TimeZone, RequestType);
                    m_Queries.Add(query);
                    symbol.QueryCount++;

                    interval.FinishDate = step.StartDate;
                    // история загружается за период назад
                }
            }
            else
            {
                QueryStatus query = new QueryStatus(symbol, resolutions, interval, TimeZone, RequestType);
                m_Queries.Add(query);
                symbol.QueryCount++;
            }
        }

        /// <summary>
        /// Invoke DataChanged for all requested symbols
        /// </summary>
        /// <param name="status"></param>
        public void RaiseAllSymbolsStatus(HlStatus status)
        {
            // Sends {SymbolID, (int)status} for every listed symbol under the lock, so a
            // concurrent stop or completion cannot change the list during the loop.
            lock (_synkObj)
            {
                if (m_PluginListener != null)
                {
                    foreach (var symbol in m_SymbolsToLoad)
                        m_PluginListener.DataChanged2(new[] { symbol.SymbolID, (int)status });
                }
            }
        }

		public void AddSymbol(string SymbolName, string DataFeed, string ExchangeName, TagTsCategories Category,
            TagHistoryFields Resolutions, DateTime StartDate, DateTime  FinishDate, TagRequestType RequestType)
        {
			// Key used in the report and trace, built from the four lookup values in brackets and
			// joined by hyphens.
			var symbolKey = string.Format("[{0}-{1}-{2}-{3}]", SymbolName, DataFeed, ExchangeName, Category);
            // The lookup below fills symbol.m_Symbol through its out parameter; on a miss the
            // symbol is discarded.
            SymbolToLoad symbol = new SymbolToLoad();
            
            // find symbol
            if (m_SymbolList.Get(SymbolName, DataFeed, ExchangeName, Category, out symbol.m_Symbol))
            {
                // The symbol joins the list before any query is built, so it is removed again if a
                // MakeQueryException escapes. Other exceptions propagate and leave it in the list.
                try
                {
                    lock (_synkObj)
                    {
                        m_SymbolsToLoad.Add(symbol);
                    }

                    WriteLineToReport(symbolKey);
                    WriteLineToReport(Resources.RepString_DataRange, StartDate.ToString("d"), FinishDate.ToString("d"));
                    WriteToReport(Resources.RepString_Resolutions);

                    var rList = new List<string>();

                    // The same interval object is stored on the symbol and passed to every
                    // MakeQueries call below.
                    Interval m = new Interval(StartDate, FinishDate);
                    symbol.m_Interval = m;
                    symbol.m_RequestType = RequestType;

                    symbol.Resolutions = Resolutions;

                    // Each set resolution flag gets its own MakeQueries call with that single
                    // flag, in the fixed order ask, bid, trade and tick, minute, day. With
                    // exportAskMinute and exportTradeDay set, there are two calls and the report
                    // lists two labels joined with a comma.
                    if ((Resolutions & TagHistoryFields.exportAskTick) != 0)
                    {
                        rList.Add(Resources.RepString_Tick_Ask);
                        MakeQueries(symbol, TagHistoryFields.exportAskTick, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportAskMinute) != 0)
                    {
                        rList.Add(Resources.RepString_Minute_Ask);
                        MakeQueries(symbol, TagHistoryFields.exportAskMinute, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportAskDay) != 0)
                    {
                        rList.Add(Resources.RepString_Day_Ask);
                        MakeQueries(symbol, TagHistoryFields.exportAskDay, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportBidTick) != 0)
                    {
                        rList.Add(Resources.RepString_Tick_Bid);
                        MakeQueries(symbol, TagHistoryFields.exportBidTick, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportBidMinute) != 0)
                    {
                        rList.Add(Resources.RepString_Minute_Bid);
                        MakeQueries(symbol, TagHistoryFields.exportBidMinute, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportBidDay) != 0)
                    {
                        rList.Add(Resources.RepString_Day_Bid);
                        MakeQueries(symbol, TagHistoryFields.exportBidDay, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportTradeTick) != 0)
                    {
                        rList.Add(Resources.RepString_Tick_Trade);
                        MakeQueries(symbol, TagHistoryFields.exportTradeTick, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportTradeMinute) != 0)
                    {
                        rList.Add(Resources.RepString_Minute_Trade);
                        MakeQueries(symbol, TagHistoryFields.exportTradeMinute, m, RequestType);
                    }
                    if ((Resolutions & TagHistoryFields.exportTradeDay) != 0)
                    {
                        rList.Add(Resources.RepString_Day_Trade);
                        MakeQueries(symbol, TagHistoryFields.exportTradeDay, m, RequestType);
                    }
                    WriteLineToReport(string.Join(", ", rList));
                    Trace.TraceInformation("Symbol {0} was added", symbolKey);
                }
                catch (MakeQueryException MEx)
                {
                    // Undoes the list insertion and reports the symbol as not found before raising
                    // OnError with the exception message.
                    lock (_synkObj)
                    {
                        m_SymbolsToLoad.Remove(symbol);
                    }
                    
                    WriteLineToReport(string.Format(Resources.RepString_InstrumentNotFound, symbolKey));
                    Trace.TraceError("Make queries for symbol [{0}]", symbolKey);
                    Trace.TraceError(MEx.Message);
                    
                    var error = string.Format("Error during processing symbol {0}: {1}", SymbolName, MEx.Message);
                    if (OnError != null)
                        OnError(error);
                }
            }
            else
            {
                // Nothing is added for an unknown symbol; only OnSymbolNotFound is raised.
                Trace.TraceWarning("Symbol {0} not found", symbolKey);
                if (OnSymbolNotFound != null)
                    OnSymbolNotFound(SymbolName, DataFeed, ExchangeName, Category);
            }

            // The blank line separates one symbol's block from the next in the report.
            WriteLineToReport("");
        }

        /// <summary>
        /// Sends every built query to the server and records each under its returned ID. Call it
        /// after AddSymbol; if there is nothing to send, OnComplete is raised at once without
        /// stamping Finish.
        /// </summary>
        public void ReloadData()
        {
            Trace.TraceInformation("Start Reload Data ID: {0}", ID);

            // Only the first call after construction or Clear sets Start, so a repeated call keeps
            // timing from the original start.
            if (Start == DateTime.MinValue)
                Start = DateTime.Now;

            WriteLineToReport(Resources.RepString_DownloadStartedAt, Start);
            
            if (m_Server == null)
                throw new Exception("Server is null");

            // Each symbol's StartJob runs before any query is sent, and outside the lock.
            foreach (SymbolToLoad symbol in m_SymbolsToLoad)
                symbol.StartJob();

            lock (_synkObj)
            {
                var i = 0;

                foreach (QueryStatus query in m_Queries)
                {
                    var queryId = 0;
                    try
                    {
                        // The query's text form is the request sent, and the server writes the new
                        // query ID into queryId. On failure OnError is raised and the exception is
                        // rethrown, so queries advised earlier stay in m_SendQueries.
                        m_Server.AdviseEx(query.ToString(), 0, 0, 0, m_Listener, out queryId, (int)query.RequestType);
                    }
                    catch (Exception e)
                    {
                        if (OnError != null)
                            OnError(e.Message);

                        throw e;
                    }

                    Trace.TraceInformation("Advise query #{0} to server, new ID: 0x{1}", i++, queryId.ToString("X"));

                    // Dictionary.Add throws if the server returns an ID that is already present.
                    m_SendQueries.Add(queryId, query);
                }
            }

            if (m_SendQueries.Count == 0)
                if (OnComplete != null)
                    OnComplete(this);
        }

        /// <summary>
        /// Dispatches a status block by its content kind. Info, interval info and kinds not listed
        /// are ignored.
        /// </summary>
        private void ProcessStatus(SDataHeader header, object Data)
        {
            switch (header.Content)
            {
                case TsEnums.TagTsContents.Data:
                    ProcessDataStatus(header);
                    break;
                case TsEnums.TagTsContents.Connections:
                    ProcessConnectionStatus(header);
                    break;
                case TsEnums.TagTsContents.TransactionProgress:
                    ProcessProgress(header, Data);
                    break;
                case TsEnums.TagTsContents.TransactionIntervalInfo:
                case TsEnums.TagTsContents.Info:
                    break;
            }
        }

        /// <summary>
        /// Handles the transaction-status bits of a data status block. Both the end-of-history bit
        /// and the failed bit are checked, so one header can trigger both branches.
        /// </summary>
        public void ProcessDataStatus(SDataHeader header)
        {
            if ((header.Status & TsEnums.TagTsTransactionStatus.EndOfHistory) == TsEnums.TagTsTransactionStatus.EndOfHistory)
            {
                // An unknown ID is logged, which also covers a status arriving after a stop method
                // removed the query.
                if (m_SendQueries.ContainsKey(header.Id))
                {
                    Trace.TraceInformation("Query #{0} is finished", header.Id.ToString("X"));
                    try
                    {
                        // The query leaves the in-flight map and is unadvised before the callbacks
                        // run, so handlers already see it gone.
                        QueryStatus query = m_SendQueries[header.Id];
                        
                        lock (_synkObj)
                            m_SendQueries.Remove(header.Id);
                        
                        query.Finished = true;

                        m_Server.Unadvise(header.Id);

                        var symbol = query.Symbol;

                        if (query.Finished)
                        {
                            if (OnSymbolLoaded != null)
                                OnSymbolLoaded(symbol.SymbolName, symbol.DataFeedName, symbol.Exchange, symbol.Category.ToString(), symbol.Sec, symbol.DataRecieved);

                            WriteLineToReport(Resources.RepString_InstrumentLine,
                                symbol.SymbolName,
                                symbol.DataFeedName,
                                symbol.Exchange,
                                symbol.Category,
                                query.GetResolutionstring(),
                                query.DataRecieved,
                                symbol.Sec);
                        }

                        // symbol.Finished is computed by SymbolToLoad. When it holds, the plugin
                        // sink gets {SymbolID, -3} and the report gets a per-symbol total line.
                        if (symbol.Finished)
                        {
                            if (m_PluginListener != null)
                                m_PluginListener.DataChanged2(new[] { symbol.SymbolID, -3 });

                            WriteLineToReport(Resources.RepString_InstrumentFinishLine,
                                symbol.SymbolName,
                                symbol.DataFeedName,
                                symbol.Exchange,
                                symbol.Category,
                                symbol.DataRecieved,
                                symbol.Sec);
                        }

                        // May stamp Finish and raise OnComplete if this was the last in-flight
                        // query.
                        CheckSendQueriesComplete();
                    }
                    catch (Exception e)
                    {
                        // Any exception in the block is logged under the not-found message, and
                        // the status is dropped.
                        Trace.TraceError("Query #{0} not found", header.Id);
                        Trace.TraceError(e.Message);
                    }
                }
                else
                {
                    Trace.TraceError("Query with ID {0} not found in ProcessDataStatus", header.Id);
                } 
            }
            // A failed status alone is only logged; the query stays in flight until an
            // end-of-history status arrives for its ID.
            if((header.Status & TsEnums.TagTsTransactionStatus.Failed) == TsEnums.TagTsTransactionStatus.Failed)
            {
                Trace.TraceError("Transaction error. Query ID: {0}", header.Id);
            }
        }

        public void ProcessConnectionStatus(SDataHeader header)
        {
        }

        /// <summary>
        /// Data holds the status header followed by a 32-bit record count. The buffer is pinned,
        /// and the count is read at an offset equal to the header's marshaled size. If the header
        /// marshals to 16 bytes, the count comes from bytes 16 to 19.
        /// </summary>
        public void ProcessProgress(SDataHeader header, object Data)
        {
            GCHandle gch = GCHandle.Alloc(Data, GCHandleType.Pinned);
            int offset = Marshal.SizeOf(header);
            int records = (int)Marshal.PtrToStructure(gch.AddrOfPinnedObject() + offset, typeof(int));
            gch.Free();
            // The count has already been read, so a progress block for an unknown ID is parsed and
            // then dropped.
            if (!m_SendQueries.ContainsKey(header.Id))
            {
                Trace.TraceError("Query with ID {0} not found in SendQueries", header.Id);
                return;
            }
            
            // Progress accumulates on the query. OnData and the plugin sink are then given the
            // symbol's DataRecieved, plus the seconds elapsed since Start for OnData.
            m_SendQueries[header.Id].DataRecieved += records;

            SymbolToLoad symbol = m_SendQueries[header.Id].Symbol;
            Trace.TraceInformation("Data recieved Symbol: {0} Query: {1} Data: {2}", symbol.SymbolName, header.Id.ToString("X"), records);

            if (OnData != null)
            {
                var time = Convert.ToInt32((DateTime.Now - Start).TotalSeconds);
                OnData(symbol.SymbolName, symbol.DataFeedName, symbol.Exchange, symbol.Category.ToString(), time, symbol.DataRecieved);
            }
            else
                Trace.TraceInformation("[INFO] OnData delegate is null. Status processing will not be performed.");

            if (m_PluginListener != null)
            {
                header.Id = symbol.SymbolID;
                m_PluginListener.DataChanged2(new[] { symbol.SymbolID, symbol.DataRecieved });
            }
            else
                Trace.TraceInformation("[INFO] NativeListener is null");
        }

        /// <summary>
        /// Releases the COM reference to the previous sink before replacing it. A listener without
        /// ItsDataSink2 leaves m_PluginListener null.
        /// </summary>
        public void AdviseListener(ref object listener)
        {
            ComUtils.ReleaseComRef(m_PluginListener);

            m_PluginListener = listener as ItsDataSink2;
        }

        /// <summary>
        /// Releases the plugin sink if one is set; after this no DataChanged2 notifications are
        /// sent.
        /// </summary>
        public void UnadviseListener()
        {
            if (m_PluginListener == null)
                return;

            ComUtils.ReleaseComRef(m_PluginListener);
            m_PluginListener = null;
        }

        /// <summary>
        /// Cancels the in-flight queries of one symbol, but only those whose query is unfinished
        /// and whose symbol is still listed. It unadvises and reports each one, then drops the
        /// symbol from the list.
        /// </summary>
        public void StopLoad(int symbolID)
        {
            var unAdviseSymbol = new List<SymbolToLoad>();
            KeyValuePair<int, QueryStatus>[] SymbolQueries;
            lock (_synkObj)
            {
                // A snapshot taken with ToArray, because the loop below removes entries from
                // m_SendQueries, and removing while enumerating the dictionary itself would throw.
                SymbolQueries = m_SendQueries.Where(query => query.Value.Symbol.SymbolID == symbolID && !query.Value.Symbol.Finished && m_SymbolsToLoad.Contains(query.Value.Symbol)).ToArray();

                foreach (var query in SymbolQueries)
                {
                    var symbol = query.Value.Symbol;
                    if(!unAdviseSymbol.Contains(symbol))
                        unAdviseSymbol.Add(symbol);
                    
                    m_Server.Unadvise(query.Key);
                    Trace.TraceInformation("Query with ID: {0} for Symbol: {1} was aborted", query.Key.ToString("X"), symbol.SymbolName);
                    query.Value.Finished = true;
                    WriteLineToReport("Loading of instrument {0} was aborted by user", symbol.SymbolName);
                    WriteLineToReport("{0} bars was already loaded", symbol.DataRecieved);
                    WriteLineToReport("");
                    m_SendQueries.Remove(query.Key);
                }

                foreach (var symbol in unAdviseSymbol)
                    m_SymbolsToLoad.Remove(symbol);

                // The sink is notified with -4 even when no query matched.
                if (m_PluginListener != null)
                    m_PluginListener.DataChanged2(new[] { symbolID, -4 });
            }

            // Completion and OnAbort only happen when something was stopped. OnComplete fires only
            // if these were the last in-flight queries.
            if (unAdviseSymbol.Any())
            {
                CheckSendQueriesComplete();
                if (OnAbort != null)
                    OnAbort(this);
            }
        }

        /// <summary>
        /// Cancels the whole run. It returns at once when no queries were built, so after a
        /// completed run, or on a second call, nothing happens.
        /// </summary>
        public void StopLoad()
        {
            lock (_synkObj)
            {
                if (m_Queries == null || m_Queries.Count == 0)
                    return;

                WriteLineToReport(Resources.RepString_AbortedByUser);
                Trace.TraceInformation("[DEBUG INFO] History Loader: All requests to server will be canceled.");
                // Collected before the clear below, so the sink still gets one -4 per distinct
                // symbol ID.
                var ids = m_SendQueries.Select(s => s.Value.Symbol.SymbolID).Distinct().ToArray();

                // Only unfinished queries of listed symbols are unadvised and reported, but every
                // collection is cleared afterwards.
                foreach (var query in m_SendQueries)
                {
                    var symbol = query.Value.Symbol;
                    if (!query.Value.Finished && m_SymbolsToLoad.Contains(symbol))
                    {
                        m_Server.Unadvise(query.Key);
                        Trace.TraceInformation("Query with ID: {0} was unadvised", query.Key.ToString("X"));
                        query.Value.Finished = true;
                        WriteLineToReport("Loading of instrument {0} was aborted by user", symbol.SymbolName);
                        WriteLineToReport("{0} bars was already loaded", symbol.DataRecieved);
                        WriteLineToReport("");
                    }
                }

                if (m_PluginListener != null && ids.Any())
                    foreach (var i in ids)
                        m_PluginListener.DataChanged2(new[] { i, -4 });

                m_SendQueries.Clear();
                m_SymbolsToLoad.Clear();
                m_Queries.Clear();
            }
                
            // The maps are empty by now, so this always stamps Finish, writes the completion line
            // and raises OnComplete, and OnAbort follows.
            CheckSendQueriesComplete();

            if (OnAbort != null)
                OnAbort(this);
        }

        /// <summary>
        /// Cancels every in-flight query whose symbol belongs to the given numeric feed. There is
        /// no Finished or list check and no report lines, and the sink gets -4 once per query, so a
        /// symbol with three portions is notified three times.
        /// </summary>
        public void StopLoadDatafeed(int datafeed)
        {
            var unAdviseSymbol = new List<SymbolToLoad>();
            KeyValuePair<int, QueryStatus>[] SymbolQueries;
            lock (_synkObj)
            {
                SymbolQueries = m_SendQueries.Where(query => query.Value.Symbol.DataFeed == datafeed).ToArray();

                foreach (var query in SymbolQueries)
                {
                    var symbol = query.Value.Symbol;
                    if (!unAdviseSymbol.Contains(symbol))
                        unAdviseSymbol.Add(symbol);

                    m_Server.Unadvise(query.Key);
                    if (m_PluginListener != null)
                        m_PluginListener.DataChanged2(new[] { symbol.SymbolID, -4 });

                    m_SendQueries.Remove(query.Key);
                }

                foreach (var symbol in unAdviseSymbol)
                    m_SymbolsToLoad.Remove(symbol);
            }

            if (unAdviseSymbol.Any())
            {
                CheckSendQueriesComplete();
                if (OnAbort != null)
                    OnAbort(this);
            }
        }

        /// <summary>
        /// Resets timing and empties all collections without taking the lock or unadvising
        /// anything. Dispose calls it only after StopLoad.
        /// </summary>
        public void Clear()
        {
            Start = DateTime.MinValue;
            Finish = DateTime.MinValue;
            m_Queries.Clear();
            m_SendQueries.Clear();
            m_SymbolsToLoad.Clear();
        }

        /// <summary>
        /// Replacing a different writer raises a trace assertion and disposes the old writer only
        /// if it was owned. Passing the same writer again only updates the ownership flag.
        /// </summary>
        public void SetReporter(StreamWriter sw, bool isDispose = false)
        {
            if (_reporter != null && _reporter != sw)
            {
                Trace.Assert(false, "Reporter is not null");
                if(_isDisposeReporter)
                    _reporter.Dispose();
            }

            _reporter = sw;
            _isDisposeReporter = isDispose;
        }

        /// <summary>
        /// Does nothing after Dispose or without a writer. Without args the message is written
        /// verbatim, so braces in it are not parsed as format items. An ObjectDisposedException
        /// drops the writer, so later writes are skipped.
        /// </summary>
        public void WriteToReport(string message, params object[] args)
        {
            if (Disposed)
                return;

            if(_reporter == null)
                return;

            try
            {
                if (args != null && args.Any())
                    _reporter.Write(message, args);
                else
                    _reporter.Write(message);
            }
            catch (ObjectDisposedException)
            {
                _reporter = null;
            }
        }

        /// <summary>
        /// Same rules as WriteToReport, adding a line end. WriteLineToReport("{0} bars", 5) writes
        /// "5 bars".
        /// </summary>
        public void WriteLineToReport(string message, params object[] args)
        {
            if (Disposed)
                return;

            if (_reporter == null)
                return;

            try
            {
                if (args != null && args.Any())
                    _reporter.WriteLine(message, args);
                else
                    _reporter.WriteLine(message);
            }
            catch (ObjectDisposedException)
            {
                _reporter = null;
            }
        }

        /// <summary>
        /// Entry point for the listener's status event. Data must be pinnable, such as a primitive
        /// array. The header is copied from its start, and the whole buffer is passed on so
        /// ProcessProgress can read past the header.
        /// </summary>
        public void OnStatus(object Data)
        {
            if(Data == null) return;
            GCHandle gch = GCHandle.Alloc(Data, GCHandleType.Pinned);
            var header = (SDataHeader)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(SDataHeader));
            gch.Free();
            ProcessStatus(header, Data);
        }

        #region IDisposable implementation
        /// <summary>
        /// Checked by both report writers, so once Dispose sets it, the StopLoad inside Dispose
        /// writes no report lines.
        /// </summary>
        private bool Disposed;

        /// <summary>
        /// Tears down in order. The plugin sink is released first, so StopLoad sends it no -4
        /// notifications, although OnComplete and OnAbort still fire. Then come the collections,
        /// the owned writer and the server and listener COM references. A second call returns right
        /// after the first trace line.
        /// </summary>
        public void Dispose()
        {
            Trace.TraceInformation("Start HistoryLoader Disposing...");
            if (Disposed) return;

            Disposed = true;
            if (m_PluginListener != null)
                UnadviseListener();

            StopLoad();
            Clear();

            if (_reporter != null)
            {
                if(_isDisposeReporter)
                    _reporter.Dispose();

                _reporter = null;
            }

            if (m_Server != null)
                ComUtils.ReleaseComRef(m_Server);
            
            Trace.TraceInformation("Free tsServer");
            m_Server = null;

            if (m_Listener != null)
                ComUtils.ReleaseComRef(m_Listener);
            
            Trace.TraceInformation("Free Listener");
            m_Listener = null;

            if (m_PluginListener != null)
                ComUtils.ReleaseComRef(m_PluginListener);

            Trace.TraceInformation("Free PluginListener");
            m_PluginListener = null;
            
            Trace.TraceInformation("Finish HistoryLoader Disposing...");
        }
        #endregion IDisposable implementation
    }
}
