/*
 * Keeps one reference-counted server core per app domain. The core answers exchange-list,
 * symbol-list and daily-history requests from a web data service and reports results through
 * TOnResult callbacks. Exchange codes are scraped from site pages loaded in hidden WebBrowser
 * controls and cached in Exchanges.json. Symbol lists come from a zipped CSV metadata download,
 * which is rewritten as one JSON symbol per line in a per-exchange cache file and streamed to
 * callers in batches. Every network call first waits for a turn from GlobalSettings.IsCallRequest
 * and gives it back with CancelCall, and IRequestsMonitoring cancellation is polled about every
 * 200 ms. AddRef must come before Impl is used, and the last Release disposes the core.
 */
using Newtonsoft.Json;
using QuandlServer.Interfaces;
using QuandlServer.Model;
using QuandlServer.Model.Json;
using QuandlServer.View;
using QuandlServer.ViewModel;
using QuandlServerProxy;
using BrineLia;
using BrineLia.SimplesWPF;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Runtime.Remoting;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using IxteTo;
using IxteTo.DataFeeds;
using QuandlServer.Model.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace QuandlServer
{
	/// <summary>
	/// Holds the single core and a count of its users. The first AddRef builds the core, and the
	/// Release that brings the count back to zero disposes it.
	/// </summary>
	internal sealed class QuandlServerCoreImplSingleton
	{
		#region Singleton implementation

		/// <summary>
		/// The one instance, created by the static initializer below.
		/// </summary>
		public static QuandlServerCoreImplSingleton Instance
		{
			get { return s_this; }
		}

		/// <summary>
		/// Null before the first AddRef and again after the last Release, so callers read it only
		/// while they hold a reference.
		/// </summary>
		public QuandlServerCoreImplSingleton.QuandlServerCoreImpl Impl
		{
			get { return m_impl; }
		}
        
        /// <summary>
        /// A static readonly initializer runs once per app domain, so each domain gets its own
        /// counter and core.
        /// </summary>
        private static readonly QuandlServerCoreImplSingleton s_this = new QuandlServerCoreImplSingleton(); // always creates new instance, for app domain mode

		#endregion Singleton implementation

        /// <summary>
        /// Set by Create and cleared by Terminate; both run only inside lock(this).
        /// </summary>
        private QuandlServerCoreImplSingleton.QuandlServerCoreImpl m_impl;
		/// <summary>
		/// Number of outstanding AddRef calls. It is changed only inside lock(this) in AddRef and
		/// Release.
		/// </summary>
		private volatile int m_counter;

		/// <summary>
		/// The post-increment compares the old value, so only the call that moves the count from 0
		/// to 1 builds the core. Later calls only add to the count.
		/// </summary>
		public void AddRef()
		{
			lock (this)
			{
				if (0 == m_counter++)
					Create();
			}

		}

		/// <summary>
		/// A constructor failure is reported through Trace.Assert with the exception text and then
		/// rethrown, so it reaches the AddRef caller.
		/// </summary>
		private void Create()
		{
			try
			{
				m_impl = new QuandlServerCoreImplSingleton.QuandlServerCoreImpl();
			}
			catch (Exception x)
			{
				Trace.Assert(false, x.ToString());
				throw;
			}
		}
		
		/// <summary>
		/// Returns true when this call brought the count to zero and the core was disposed, and
		/// false while other holders remain. Example: two AddRef calls, then Release returns false,
		/// the next Release returns true, and a third Release throws InvalidOperationException.
		/// </summary>
		public bool Release()
		{
			lock (this)
			{
				if (0 >= m_counter)
					throw new InvalidOperationException("excess Release method call");

				if (0 == --m_counter)
				{
					Terminate();
					return true;    // terminated
				}

				return false;   // in use
			}
		}

		/// <summary>
		/// Runs under Release's lock. It clears m_impl after disposing, so a later AddRef from zero
		/// builds a fresh core instead of reusing the disposed one.
		/// </summary>
		private void Terminate()
		{
			if (!object.ReferenceEquals(null, m_impl))
				m_impl.Dispose();

			m_impl = null;
		}

        /// <summary>
        /// The core behind all feed interfaces. The Connection, MarketData and Settings properties
        /// each return this same object. Network access is funnelled through GetData, LoadFileData
        /// and GetDataWB, and request state lives in the concurrent maps and lock objects below.
        /// </summary>
        internal sealed class QuandlServerCoreImpl : IxteTo.Utils.MarshalByRefObjectInfiniteLifeTime, IQuandlServer, IConnector, IMarketData, ISettings, IDisposable
        {
            #region Fields

            /// <summary>
            /// Base address for the REST calls: dataset metadata, dataset data and database
            /// metadata downloads.
            /// </summary>
            private const string _urlApi = "https://www.quandl.com/api/v3/";
            /// <summary>
            /// Base address for the HTML pages that GetExchanges scrapes for exchange codes.
            /// </summary>
            private const string _urlSite = "https://www.quandl.com/";

            /// <summary>
            /// Returns the same GlobalSettings.Instance as SHelper; the two names are used
            /// interchangeably in this class.
            /// </summary>
            public QuandlServer.Model.GlobalSettings GSettings
            {
                get
                {
                    return QuandlServer.Model.GlobalSettings.Instance;
                }
            }


            /// <summary>
            /// Ids of symbol-list requests still running. It is guarded by syncConnection. Removing
            /// an id is what cancels a request, because its monitor then reports a cancel.
            /// </summary>
            private List<int> _symbolsReq = new List<int>();
            /// <summary>
            /// Symbol adapters keyed by IxteTo.Utils.GetSymbolKey(name, exchange). CheckSymbolInfo
            /// adds entries after a successful metadata fetch, and this class removes none.
            /// </summary>
            private ConcurrentDictionary<string, SymbolAdapter> _symbols = new ConcurrentDictionary<string, SymbolAdapter>();

            /// <summary>
            /// The constructor subscribes a handler that invokes the action directly, so SyncAction
            /// runs commands synchronously on the caller's thread.
            /// </summary>
            private event SyncCheckInvocation OnSyncCheckInvocation;
            private ConnectionState m_connection_state = ConnectionState.Disconnected;
            public event TConnectionStateChanged ConnectionStateChanged;
            /// <summary>
            /// In-memory exchange list. Once it is non-null, ExchangesList returns it without
            /// checking the age of the cache file.
            /// </summary>
            private string[] _exchanges;
            private int sss;
            /// <summary>
            /// Set by Dispose; later Dispose calls see it and return at once.
            /// </summary>
            private volatile bool disposed;
            /// <summary>
            /// Stored by Connect. Disconnect reads its hash code, so Connect must have run first.
            /// </summary>
            private LoginParams m_loginParam;

            #endregion Fields
            
            /// <summary>
            /// Creates the download map, wires the synchronous invoker, and on OS major versions
            /// above 5 switches ServicePointManager to TLS 1.2. It then starts a background task
            /// that fills the exchange cache. Any exception from the protocol settings is
            /// swallowed, so construction carries on with the default settings.
            /// </summary>
            public QuandlServerCoreImpl() 
            {
                Trace.TraceInformation("Start message service {0}", GetHashCode());

                // Must exist before any LoadFileData call, because the WebClient event handlers
                // look up their context in it.
                _downloadFiles = new ConcurrentDictionary<WebClient, QuandlServer.ViewModel.SymbolsFileVM>();

                OnSyncCheckInvocation += QuandlServerCoreImpl_OnSyncCheckInvocation;

                try
                {
                    // True when the OS major version is above 5; see isSslTsl2Provide.
                    if (isSslTsl2Provide)
                    {
                        // The assignment replaces the protocol set for every ServicePointManager
                        // connection in the process; it does not add to it.
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                        // This process-wide callback accepts a server certificate only when
                        // validation reported no SSL policy errors.
                        ServicePointManager.ServerCertificateValidationCallback = ((object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors) =>
                        {
                            return sslPolicyErrors == SslPolicyErrors.None;
                        });
                    }
                }
                catch (Exception) { }

                // start first sync with exchanges
                new Task(() =>
                {
                    bool hasError = true;
                    string error = "";
                    ExchangesList(out hasError, out error);

                }).Start();

                sss = new Random().Next(1, 9999999);
            }

            /// <summary>
            /// Runs the command inline on the thread that called SyncAction.
            /// </summary>
            void QuandlServerCoreImpl_OnSyncCheckInvocation(Action command)
            {
                command.Invoke();
            }


            #region IDisposable Members

            /// <summary>
            /// Marks the core disposed. A second call returns immediately.
            /// </summary>
            public void Dispose() 
            {
                if (disposed)
                    return;

                disposed = true;
            }

            #endregion

            #region IConnector
            /// <summary>
            /// The core is its own IConnector.
            /// </summary>
            public IConnector Connection
            {
                get { return this; }
            }

            /// <summary>
            /// Only records the login parameters and traces. No network connection is opened here.
            /// </summary>
            public void Connect(LoginParams loginParam)
            {
				m_loginParam = loginParam;
                Trace.TraceInformation("QuandlServerCoreImpl.Connect for ID = {0}. {1}", m_loginParam.GetHashCode(), GetHashCode());
            }

            /// <summary>
            /// Dereferences m_loginParam, so calling it before Connect throws a
            /// NullReferenceException.
            /// </summary>
            public void Disconnect()
            {
                Trace.TraceInformation("QuandlServerCoreImpl.Disconnect for ID = {0}", m_loginParam.GetHashCode());
            }

            /// <summary>
            /// Returns the stored connection state field.
            /// </summary>
            public ConnectionState State
            {
                get { return m_connection_state; }
            }
            #endregion
         
            #region MarketData
            /// <summary>
            /// The core is its own IMarketData.
            /// </summary>
            public IMarketData MarketData
            {
                get { return this; }
            }

            #endregion

            #region ISettings

            /// <summary>
            /// The core is its own ISettings.
            /// </summary>
            public ISettings Settings
            {
                get { return this; }
            }

            #endregion ISettings

            #region Exchanges

            /// <summary>
            /// Lock object for isJobRequestExchanges.
            /// </summary>
            private object synkExchanges = new object();
            /// <summary>
            /// True while one ExchangesList call is loading. Concurrent callers wait on it and then
            /// usually find _exchanges already filled.
            /// </summary>
            private bool isJobRequestExchanges = false;


            /// <summary>
            /// Serialises loading, then looks for the list in order: the memory copy, then
            /// Exchanges.json if it is younger than ExchangeCacheDays, then a fresh scrape through
            /// GetExchanges, which is written back to the file. The busy flag is cleared before
            /// returning. The result is an empty array rather than null. hazError reflects only the
            /// scrape.
            /// </summary>
            public string[] ExchangesList(out bool hazError, out string error)
            {
                // synk by lock
                {
                    bool isJob = true;
                    // The unlocked read is a fast path. If the flag is already set, isJob stays
                    // true and the caller goes straight to waiting. Otherwise the lock re-reads
                    // the flag and claims it.
                    if (!isJobRequestExchanges)
                    {
                        lock (synkExchanges)
                        {
                            isJob = isJobRequestExchanges;
                            if (!isJob)
                            {
                                isJobRequestExchanges = true;
                            }
                        }
                    }

                    if (isJob)
                    {
                        // A LongRunning task polls the flag every 200 ms under the lock, and Wait
                        // blocks this caller until the task sees it cleared.
                        Task tsk = new Task(() =>
                            {
                                while (isJob)
                                {
                                    System.Threading.Thread.Sleep(200);

                                    lock (synkExchanges)
                                    {
                                        isJob = isJobRequestExchanges;
                                    }
                                }
                            }, TaskCreationOptions.LongRunning);
                        tsk.Start();
                        tsk.Wait();
                    }
                }

                hazError = false;
                error = "";

                // The cache file sits directly in the configured cache data folder.
                string pathExchangeJson = Path.Combine(GSettings.PathCacheData, "Exchanges.json");
                string[] result = null;

                if (_exchanges != null)
                {
                    result = _exchanges;
                }
                else if (File.Exists(pathExchangeJson))
                {
                    // Cache age is measured from the file's creation time, which the write path
                    // stamps explicitly. Example: ExchangeCacheDays 7 and a file created 3.5 days
                    // ago give TotalDays 3.5, which is below 7, so the file is read.
                    TimeSpan ts = DateTime.Now - new FileInfo(pathExchangeJson).CreationTime;

                    if (ts.TotalDays < SHelper.ExchangeCacheDays)
                    {
                        try
                        {
                            // A read or JSON failure leaves result null, so the scrape below runs
                            // instead.
                            result = _exchanges = JsonConvert.DeserializeObject<string[]>(File.ReadAllText(pathExchangeJson, Encoding.UTF8));
                        }
                        catch (Exception ex)
                        {
                            _exchanges = null;
                            result = null;

                            Trace.TraceError(ex.Message);
                        }
                    }
                }

                // An empty array is treated like a missing one and triggers a new scrape.
                if (result == null || !result.Any())
                {
                    // With a null monitor the scrape cannot be cancelled. It loads several pages
                    // and can take minutes.
                    result = _exchanges = GetExchanges(null, out hazError, out error);

                    // Only a successful, non-empty scrape is written, so a failed scrape leaves
                    // the old file in place.
                    if (!hazError && result != null && result.Any())
                    {
                        try
                        {
                            if (File.Exists(pathExchangeJson))
                            {
                                // The file is deleted and rewritten, and SetCreationTime then
                                // stamps the new creation time, because the age check reads
                                // creation time rather than last write time.
                                File.Delete(pathExchangeJson);
                            }
                            File.WriteAllText(pathExchangeJson, JsonConvert.SerializeObject(result), Encoding.UTF8);
                            File.SetCreationTime(pathExchangeJson, DateTime.Now);
                            FileHelper.GrantAccess(pathExchangeJson, true, false, false);
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                        }
                    }
                }

                // Clearing the flag releases every caller waiting in the polling task above.
                lock (synkExchanges)
                {
                    isJobRequestExchanges = false;
                }

                // Callers get an empty array instead of null.
                if (result == null)
                {
                    return new string[0];
                }

                return result;
            }

            #endregion Exchanges

            #region Symbols

            /// <summary>
            /// True while the id is still registered. The request monitor in AdviseSymbolList
            /// negates it, so removing the id, whether by completion or by UnAdviseSymbolList,
            /// reads as a cancel.
            /// </summary>
            private bool CanJobSymbolList(int id)
            {
                bool res = false;

                lock (syncConnection)
                {
                    res = _symbolsReq.Contains(id);
                }

                return res;
            }

            /// <summary>
            /// Delivers an exchange's symbols to action in batches of up to maxCount. If a fresh
            /// cache file exists (one JSON Symbol_json per line), it is read. Otherwise LoadSymbols
            /// downloads and rebuilds the file, calling action as it parses. Example: maxCount 1000
            /// and a 2500-line cache give calls with 1000, 1000 and 500 symbols. Cancellation is
            /// checked before each full batch and before the final partial one.
            /// </summary>
            private void AdvizeActionSymbols(string exchange, IRequestsMonitoring rMon, out bool hazError, out string error, bool isViewProgress, IntPtr owner, Action<IEnumerable<SymbolInfoHelper>> action, int maxCount = 100)
            {
                hazError = false;
                error = "";

                string pathConstituents = null;
                try
                {
                    // Path.Combine can throw ArgumentException for names with invalid path
                    // characters; that case is reported below as an invalid exchange.
                    pathConstituents = Path.Combine(GSettings.PathCacheData, string.Format("{0}.json", exchange));
                }
                catch (ArgumentException)
                {
                    pathConstituents = null;
                }

                // The exchange name is user-supplied, so it is resolved and must stay inside the
                // cache folder. A name such as "..\other" resolves outside it and is rejected with
                // an error before any file or network access.
                if (pathConstituents == null || !IsPathInsideFolder(GSettings.PathCacheData, pathConstituents))
                {
                    hazError = true;
                    error = string.Format("Invalid exchange name: {0}", exchange);
                    Trace.TraceError(error);
                    return;
                }

                bool hasConstituents = false;
                if (File.Exists(pathConstituents))
                {
                    // Age is read from creation time and compared with SymbolsCacheDays; an older
                    // file is ignored and reloaded.
                    if ((DateTime.Now - new FileInfo(pathConstituents).CreationTime).TotalDays < SHelper.SymbolsCacheDays)
                    {
                        try
                        {
                            // Set before reading, so an exception while reading is only logged and
                            // LoadSymbols is not called. Batches already delivered stay delivered.
                            hasConstituents = true;
                            // FileShare.ReadWrite lets other readers, and LoadSymbols rewriting
                            // the same file, open it at the same time.
                            using (FileStream fStream = File.Open(pathConstituents, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                            {
                                using (StreamReader strReader = new StreamReader(fStream))
                                {
                                    List<SymbolInfoHelper> symbols = new List<SymbolInfoHelper>();
                                    string empty = "";
                                    while ((empty = strReader.ReadLine()) != null)
                                    {
                                        if (!string.IsNullOrWhiteSpace(empty))
                                        {
                                            // Each non-blank line is one serialized Symbol_json,
                                            // converted with the currently configured exchange
                                            // settings.
                                            symbols.Add(QuandlUtils.ToSymbolInfoHelper(JsonConvert.DeserializeObject<Symbol_json>(empty), GSettings.Exchanges));

                                            if (symbols.Count >= maxCount)
                                            {
                                                if (rMon != null && rMon.GetIsRequestCancel())
                                                {
                                                    break;
                                                }
                                                // action receives the same list instance that is
                                                // cleared right after, so it must copy anything it
                                                // keeps past the call.
                                                if (action != null) action(symbols);

                                                symbols.Clear();
                                            }
                                        }
                                    }

                                    // Sends the final partial batch unless the request was
                                    // cancelled.
                                    if (symbols.Count > 0)
                                    {
                                        if (rMon == null || !rMon.GetIsRequestCancel())
                                        {
                                            if (action != null) action(symbols);

                                            symbols.Clear();
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                        }
                    }
                }

                // No usable cache: download the metadata, rebuild the cache file and stream the
                // batches from it.
                if (!hasConstituents)
                {
                    LoadSymbols(exchange, rMon, out hazError, out error, isViewProgress, owner, pathConstituents, action, maxCount);
                }
            }

            /// <summary>
            /// Resolves both paths and compares them case-insensitively. The base gets a trailing
            /// separator so that "C:\cache2\x" is not counted as inside "C:\cache". An empty base
            /// means the current directory, and any exception from path resolution returns false.
            /// </summary>
            private static bool IsPathInsideFolder(string basePath, string path)
            {
                try
                {
                    string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
                    if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    {
                        baseFull += Path.DirectorySeparatorChar;
                    }

                    return Path.GetFullPath(path).StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception)
                {
                    return false;
                }
            }

            /// <summary>
            /// Registers the id, then works on a background task. It unpacks the proto-packed
            /// SymbolInfoHelper criteria, decides which exchanges to read, and runs them in
            /// parallel. Matching symbols go out in messages of up to 100 with isComplete false. At
            /// the end, if the id is still registered, it is removed and one empty completion
            /// message is sent. The error flag is set if the exchange list failed or nothing
            /// matched. After UnAdviseSymbolList, no completion is sent.
            /// </summary>
            public void AdviseSymbolList(int id, byte[] findInfo, TOnResult _sink, IntPtr owner)
            {
                lock (syncConnection)
                {
                    // The id is registered before the task starts, so the monitor sees the request
                    // as live from the first check.
                    _symbolsReq.Add(id);
                }

                new Task(() =>
                {
                    bool hasError = false;
                    string error = "";

                    // Cancel means the id is no longer in _symbolsReq.
                    RequestMonitorHelper rMon = new RequestMonitorHelper(() =>
                    {
                        return !CanJobSymbolList(id);
                    });

                    SymbolInfoHelper[] fInfo = new SymbolInfoHelper[0];
                    // Null or empty criteria mean every known exchange with its full symbol list.
                    if (findInfo != null && findInfo.Length > 0)
                    {
                        fInfo = Packer.ProtoUnPack<SymbolInfoHelper>(findInfo);
                    }

                    string[] exchanges = null;
                    if (fInfo == null || !fInfo.Any())
                    {
                        exchanges = ExchangesList(out hasError, out error);
                    }
                    else
                    {
                        // Exchanges named in the criteria, de-duplicated case-insensitively. Any
                        // criterion with a blank exchange widens the search to every known
                        // exchange plus the named ones. Example: criteria ("", "abc") and ("XNAS",
                        // "x") give the full exchange list united with XNAS.
                        exchanges = fInfo.Select(s => s.Exchange).Distinct(StringComparer.InvariantCultureIgnoreCase).ToArray();

                        if (exchanges.Any(e => string.IsNullOrWhiteSpace(e)))
                        {
                            var exs = ExchangesList(out hasError, out error);

                            exchanges = exs.Union(exchanges.Where(e => !string.IsNullOrWhiteSpace(e))).Distinct(StringComparer.InvariantCultureIgnoreCase).ToArray();

                        }
                    }

                    bool anySymbols = false;
                    // At this point hasError can only come from ExchangesList.
                    if (!hasError && !rMon.GetIsRequestCancel())
                    {
                        // PLINQ runs the exchanges concurrently, and ForAll returns once all of
                        // them are done. anySymbols is only ever set to true, so concurrent writes
                        // agree.
                        exchanges.AsParallel().ForAll(exchange =>
                        {
                            if (rMon.GetIsRequestCancel()) return;

                            bool hasExError = false;
                            string exError = "";

                            ExchangeSettings exchangeSetting = GSettings.Exchanges.FirstOrDefault(s => string.Equals(s.Exchange, exchange, StringComparison.InvariantCultureIgnoreCase));
                            if (exchangeSetting == null)
                            {
                                exchangeSetting = ExchangeSettings.Default;
                            }

                            // For this exchange, the criteria whose exchange is blank or equal to
                            // it apply. A blank or "*" name asks for the full list. Any other name
                            // becomes a lowercase substring filter. Example: names "Apple" and
                            // "msft" give the filter ["apple", "msft"], and "Apple Inc" matches.
                            bool isFull = false;
                            List<string> filter = new List<string>();
                            if (fInfo != null && fInfo.Any())
                            {
                                foreach (var f in fInfo)
                                {
                                    if (string.IsNullOrWhiteSpace(f.Exchange) || exchange.Equals(f.Exchange, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        if (string.IsNullOrWhiteSpace(f.Name))
                                        {
                                            isFull = true;
                                            break;
                                        }
                                        else if (f.Name.Equals("*", StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            isFull = true;
                                            break;
                                        }
                                        else
                                        {
                                            filter.Add(f.Name.ToLowerInvariant());
                                        }
                                    }
                                }
                            }
                            else
                            {
                                isFull = true;
                            }

                            // Skips exchanges that no criterion applies to, such as one covered
                            // only by criteria for other exchanges.
                            if (!isFull && !filter.Any())
                            {
                                return;
                            }

                            Action<IEnumerable<SymbolInfoHelper>> advizeAction = new Action<IEnumerable<SymbolInfoHelper>>(symbols =>
                            {
                                if (!isFull)
                                {
                                    // Both sides are lower-cased, so the substring match ignores
                                    // case. ToArray fixes the result, because the caller clears
                                    // its list after the callback.
                                    symbols = symbols.Where(s => filter.Any(f => s.Name.ToLowerInvariant().Contains(f))).ToArray();
                                }

                                if (symbols.Any())
                                {
                                    anySymbols = true;

                                    // Splits each batch into messages of up to al symbols.
                                    // Example: 250 symbols go out from offsets 0, 100 and 200 with
                                    // sizes 100, 100 and 50.
                                    var al = 100;
                                    var countAll = symbols.Count();
                                    var ost = countAll / al;

                                    for (int i = 0; i < symbols.Count(); i += al)
                                    {
                                        if (rMon.GetIsRequestCancel()) return;

                                        var countSkip = symbols.Count() - i;
                                        if (countSkip > al) { countSkip = al; }

                                        // Each message is packed separately with isComplete false;
                                        // only the final message from the task marks completion.
                                        _fire_impl(_sink, Packer.ProtoPack(symbols.Skip(i).Take(countSkip).ToArray()), id, false, false, "");
                                    }
                                }
                            });

                            // Reads in batches of 1000 and asks for the progress window when a
                            // download is needed.
                            AdvizeActionSymbols(exchange, rMon, out hasExError, out exError, true, owner, advizeAction, 1000);


                            // A failure on one exchange is reported as an empty, not-complete
                            // message carrying the error; the other exchanges keep running.
                            if (hasExError && !rMon.GetIsRequestCancel())
                            {
                                _fire_impl(_sink, Packer.ProtoPack(new SymbolInfoHelper[0]), id, false, hasExError, exError);
                            }

                            GC.Collect();
                        }
                        );

                        GC.Collect();
                    }

                    // The check-and-remove shares a lock with UnAdviseSymbolList, so the
                    // completion goes out only if the request was not withdrawn first.
                    lock (syncConnection)
                    {
                        if (_symbolsReq.Contains(id))
                        {
                            _symbolsReq.Remove(id);
                            // The error text comes only from ExchangesList. When nothing matched,
                            // the flag is true with whatever text that call left.
                            _fire_impl(_sink, Packer.ProtoPack(new SymbolInfoHelper[0]), id, true, hasError || !anySymbols, error);
                        }
                    }

                }).Start();
            }
            
            /// <summary>
            /// Removing the id makes the running task's monitor report a cancel; the task stops at
            /// its next check and sends no completion.
            /// </summary>
            public void UnAdviseSymbolList(int id)
            {
                lock (syncConnection)
                {
                    if (_symbolsReq.Contains(id))
                    {
                        _symbolsReq.Remove(id);
                    }
                }
            }

            /// <summary>
            /// Withdraws every running symbol-list request at once, with the same effect as the
            /// per-id overload.
            /// </summary>
            public void UnAdviseSymbolList()
            {
                lock (syncConnection)
                {
                    if (_symbolsReq.Any())
                    {
                        _symbolsReq.Clear();
                    }
                }
            }

            /// <summary>
            /// Returns the cached adapter or fetches the dataset metadata and caches a new adapter
            /// built from it. On a fetch error it returns null and nothing is cached, so the next
            /// call fetches again. The fetch passes a null monitor, so it cannot be cancelled and
            /// waits for a call turn.
            /// </summary>
            private SymbolAdapter CheckSymbolInfo(string name, string exchange, out bool hazError, out string error)
            {
                hazError = false;
                error = "";

                var symbolKey = IxteTo.Utils.GetSymbolKey(name, exchange);
                SymbolAdapter symbol = null;

                _symbols.TryGetValue(symbolKey, out symbol);
                if (symbol == null)
                {
                    Symbol_json symbol_json = GetExternalSymbolInfo(name, exchange, null, out hazError, out error);
                    if (!hazError)
                    {
                        var info = QuandlUtils.ToSymbolInfoHelper(symbol_json, GSettings.Exchanges);

                        symbol = new SymbolAdapter(info);

                        _symbols.TryAdd(symbolKey, symbol);
                    }
                }

                return symbol;
            }

            /// <summary>
            /// Returns SymbolInfoHelper.Empty with hazError set on failure. "Symbol not found"
            /// covers the case where no adapter came back without an error.
            /// </summary>
            public SymbolInfoHelper GetSymbolInfo(string name, string exchange, out bool hazError, out string error)
            {
                hazError = false;
                error = "";

                SymbolInfoHelper info = SymbolInfoHelper.Empty;

                SymbolAdapter symbol = CheckSymbolInfo(name, exchange, out hazError, out error);
                if (symbol != null && !hazError)
                {
                    info = symbol.SymbolInfo;
                }
                else if (!hazError)
                {
                    hazError = true;
                    error = "Symbol not found";
                }

                return info;
            }

            #endregion Symbols

            #region History

            /// <summary>
            /// Resolves the symbol on the caller's thread, which may block on a network fetch. On
            /// success, it registers the request on the adapter and loads the bars on a task. On
            /// failure, one completion message with no bars and the error is sent from a task.
            /// </summary>
            public void AdviseHistory(HDataRequest _params, TOnResult _sink)
            {
                bool hasError = false;
                string error = "";

                SymbolAdapter symbol = CheckSymbolInfo(_params.Symbol, _params.Exchange, out hasError, out error);
                if (symbol != null && !hasError)
                {
                    // Registered before the task starts, so LoadHistoryData finds the request by
                    // RequestID when it delivers.
                    symbol.AddRef(_params, _sink);

                    new Task(() =>
                    {
                        LoadHistoryData(symbol, _params);

                    }).Start();
                }
                else
                {
                    new Task(() =>
                    {
                        _fire_impl(_sink, Packer.ProtoPack(new HBar[0]), _params.RequestID, true, hasError, error);

                    }).Start();
                }
            }

            /// <summary>
            /// Resolves the symbol again, normally from the cache, and unregisters the request. If
            /// the symbol cannot be resolved, nothing is unregistered.
            /// </summary>
            public void UnAdviseHistory(HDataRequest _params, TOnResult _sink)
            {
                bool hasError = false;
                string error = "";

                SymbolAdapter symbol = CheckSymbolInfo(_params.Symbol, _params.Exchange, out hasError, out error);
                if (symbol != null && !hasError)
                {
                    symbol.RemoveRef(_params, _sink);
                }
            }

            /// <summary>
            /// Only daily resolution is fetched. Any other resolution yields an empty bar set
            /// without an error. The result is sent only if the request is still registered on the
            /// adapter, and it is then unregistered, so an UnAdviseHistory before delivery
            /// suppresses the reply.
            /// </summary>
            private void LoadHistoryData(SymbolAdapter symbol, HDataRequest parameters)
            {
                byte[] data = null;
                bool hasError = false;
                string error = "";

                if (parameters.Resolution == Resolution.eR_DAY)
                {
                    data = Packer.ProtoPack(GetHT(symbol, parameters, out hasError, out error));
                }
                else
                {
                    data = Packer.ProtoPack(new HBar[0]);
                }

                // SyncAction runs inline, so this check-and-send happens on the loading task's
                // thread.
                SyncAction(() =>
                {
                    var rData = symbol.GetIsContainsRefHistory(parameters.RequestID);
                    if (rData != null)
                    {
                        _fire_impl(rData.SinkCallback, data, parameters.RequestID, true, hasError, error);
                        UnAdviseHistory(rData.RequestData, rData.SinkCallback);
                    }
                });
            }

            /// <summary>
            /// Calls each subscriber of a multicast sink separately, and traces an exception from
            /// one so the others still run. A null sink does nothing.
            /// </summary>
            public void _fire_impl(TOnResult _delegate, byte[] data, int Id, bool isComplete, bool hazError, string error)
            {
                if (object.ReferenceEquals(_delegate, null)) return;

                foreach (Delegate d in _delegate.GetInvocationList())
                {
                    TOnResult _sink = (TOnResult)d;

                    try
                    {
                        _sink(data, Id, isComplete, hazError, error);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.ToString());
                    }
                }
            }


            /// <summary>
            /// Fetches the dataset rows for the request's date range, and DataParseHelper turns
            /// them into bars using the returned column names and the same range. With SessionsInfo
            /// set, each bar is moved to its session end, and bars with no session are dropped. Any
            /// error, or an empty data set, gives an empty array.
            /// </summary>
            private HBar[] GetHT(SymbolAdapter symbol, HDataRequest parameters, out bool hasError, out string error)
            {
                Data_json dataSet = null;
                hasError = false;
                error = "";

                // The monitor is tied to this adapter and request id, so the fetch can observe
                // cancellation of this history request.
                SymbolHTRequestMonitoring rMon = new SymbolHTRequestMonitoring(symbol, parameters.RequestID);
                dataSet = GetTradeHistory(symbol.SymbolInfo.Name, symbol.SymbolInfo.Exchange, parameters.From, parameters.To, rMon, out hasError, out error);

                if (!hasError && dataSet != null && dataSet.Data.Length > 0)
                {
                    DataParseHelper dataParse = new DataParseHelper(dataSet.ColumnNames);
                    var bars = dataParse.GetHBars(dataSet.Data, parameters.From, parameters.To, out hasError, out error);

                    if (parameters.SessionsInfo != null && !hasError)
                    {
                        List<HBar> sbars = new List<HBar>();
                        for (int i = 0; i < bars.Length; ++i)
                        {
                            HBar bar = bars[i];

                            if (CorrectTime(ref bar, parameters))
                            {
                                sbars.Add(bar);
                            }
                        }

                        bars = sbars.ToArray();
                    }

                    return bars;
                }

                if (hasError)
                {
                    Trace.TraceError("Error GetTradeHistory: {0}, Resolution: {1} Start: {2}, End: {3}, Message: {4}", symbol, parameters.Resolution, parameters.From, parameters.To, error);
                }

                return new HBar[0];
            }

            /// <summary>
            /// Moves the bar's timestamp to the end of the session that contains it. When no
            /// session is found, it logs and returns false, and GetHT drops the bar.
            /// </summary>
            private static bool CorrectTime(ref HBar srcBar, HDataRequest parameters)
            {
                bool converted = false;

                DateTime sessionEnd;
                if (parameters.SessionsInfo.FindSessionEnd(srcBar.TimeStamp, out sessionEnd))
                {
                    srcBar.TimeStamp = sessionEnd;
                    converted = true;
                }
                else
                {
                    Trace.TraceError("Instrument {0} ID[{1}]: Can't find session for bar with time {2}",
                        parameters.Symbol, parameters.RequestID, srcBar.TimeStamp);
                }

                return converted;
            }

            #endregion History

            #region Settings

            /// <summary>
            /// Distinct categories of the configured exchanges. With none configured, it reports
            /// stocks only.
            /// </summary>
            public SymbolCategory[] GetCategoriesSupported()
            {
                if (GSettings.Exchanges.Any())
                {
                    return GSettings.Exchanges.Select(s => s.Category).Distinct().ToArray();
                }

                return new SymbolCategory[] { SymbolCategory.eSC_STOCK };
            }

            /// <summary>
            /// Builds a snapshot of the current settings, including the exchange list, whose load
            /// may block on a scrape. It returns true with an empty error even when that load
            /// failed.
            /// </summary>
            public bool ShowProperties(out SettingsDataFeed settings, out string error)
            {
                error = string.Empty;

                bool hazError = false;
                string eror = "";
                var ex = ExchangesList(out hazError, out eror);
                
                settings = new SettingsDataFeed(GSettings.ApiKey, GSettings.IsPremiumCalls, GSettings.Exchanges.ToArray(),
                    ex, GSettings.ExchangeCacheDays, GSettings.SymbolsCacheDays);
                return true;
            }

            /// <summary>
            /// Copies the dialog values into the global settings.
            /// </summary>
            public void SetProperties(SettingsDataFeed settings)
            {
                GSettings.ApiKey = settings.ApiKey;
                GSettings.IsPremiumCalls = settings.IsPremiumCalls;

                // The configured exchange list is replaced whole, not merged, and saved; the
                // symbol workers keep reading the list they took. A null list leaves it empty.
                GSettings.Exchanges = settings.Exchanges;

                // New cache ages apply at the next file age check; an exchange list already held
                // in memory is kept.
                GSettings.ExchangeCacheDays = settings.ExchangeCacheDays;
                GSettings.SymbolsCacheDays = settings.SymbolsCacheDays;
            }

            /// <summary>
            /// Raises the event, whose constructor-installed handler invokes the command on this
            /// thread.
            /// </summary>
            public void SyncAction(Action command)
            {
                OnSyncCheckInvocation(command);
            }

            /// <summary>
            /// Example: OS version 6.1 gives Major 6, which is above 5, so the result is true;
            /// version 5.1 gives false.
            /// </summary>
            public bool isSslTsl2Provide
            {
                get
                {
                    var ver = Environment.OSVersion.Version;

                    return ver.Major > 5;
                }
            }

            /// <summary>
            /// Same GlobalSettings singleton as GSettings. It is used for call turns, status and
            /// cache-age settings.
            /// </summary>
            public QuandlServer.Model.GlobalSettings SHelper
            {
                get
                {
                    return QuandlServer.Model.GlobalSettings.Instance;
                }
            }

            /// <summary>
            /// Maps each WebClient in flight to its progress view-model, so the shared event
            /// handlers can find the right context from the sender.
            /// </summary>
            private ConcurrentDictionary<WebClient, QuandlServer.ViewModel.SymbolsFileVM> _downloadFiles { get; set; }
            /// <summary>
            /// One UI thread hosting the progress window shared by all downloads in progress; read
            /// and replaced under _synkDownloadProgressThread.
            /// </summary>
            private BrineLia.SimplesWPF.ViewThreadAdapter _viewThreadDownloadProgress { get; set; }
            /// <summary>
            /// The shared progress window; each download adds its view-model to ViewContext.DFiles
            /// and removes it when done.
            /// </summary>
            private QuandlServer.View.SymbolsProgressView _downloadProgressView { get; set; }

            /// <summary>
            /// Guards creation, use and disposal of the progress thread and window.
            /// </summary>
            private object _synkDownloadProgressThread = new object();
            /// <summary>
            /// Keyed by the managed thread id of each WebBrowser's UI thread. The value counts
            /// DocumentCompleted events still awaited, or is -1 after a navigation error.
            /// </summary>
            private ConcurrentDictionary<int, int> JobWBData = new ConcurrentDictionary<int, int>();

            /// <summary>
            /// Until IsCallRequest grants a turn under syncObj, the loop polls every 200 ms. Every
            /// exit path calls CancelCall.
            /// </summary>
            private string GetData(string url, IRequestsMonitoring rMon, out bool hasError, out string error)
            {
                // Becomes true once IsCallRequest grants a turn. A cancel before that leaves it
                // false.
                bool generError = false;

                while (!generError)
                {
                    if (rMon != null && rMon.GetIsRequestCancel())
                        break;

                    lock (syncObj)
                    {
                        generError = SHelper.IsCallRequest(rMon);
                    }

                    if (!generError)
                        Thread.Sleep(200);
                }

                // Cancelled while waiting: there is no request, the turn is handed back, and an
                // empty string is returned with an error.
                if (!generError)
                {
                    hasError = true;
                    error = "An existing Request was forcibly canceled";

                    SHelper.CancelCall();
                    return string.Empty;
                }

                // CheckUriAPI may rewrite url through ref, so it must run before the request is
                // created.
                SHelper.CheckUriAPI(ref url);

                WebRequest request = WebRequest.Create(url);
                string json = string.Empty;

                error = string.Empty;

                try
                {
                    // A synchronous request; the whole body is read as a string, and the caller
                    // parses it.
                    using (WebResponse response = request.GetResponse())
                    using (Stream dataStream = response.GetResponseStream())
                    using (StreamReader reader = new StreamReader(dataStream))
                    {
                        json = reader.ReadToEnd();
                    }
                }
                catch (Exception ex)
                {
                    // For an HTTP error with a body, the service's JSON error is parsed after
                    // trimming to the outermost braces. If that fails, the exception message is
                    // used.
                    WebException wex = ex as WebException;
                    if (wex != null && wex.Response != null)
                    {
                        string jsonResp;
                        using (Stream dataStreamResp = wex.Response.GetResponseStream())
                        using (StreamReader readerResp = new StreamReader(dataStreamResp))
                            jsonResp = ExtractJson(readerResp.ReadToEnd());

                        try
                        {
                            QuandlError_json errResp = JsonConvert.DeserializeObject<QuandlError_json>(jsonResp, Converter.Settings);
                            if (errResp != null)
                            {
                                error = errResp.ToString();
                            }
                        }
                        catch (Exception) { }
                    }
                    if (string.IsNullOrWhiteSpace(error))
                    {
                        error = ex.Message;
                    }

                    Trace.TraceError(string.Format("Error GetData. Message: {0}", ex.Message));

                    SHelper.SetStatusConnect(false, ex.Message);
                }

                // The error flag follows the error text alone, so a successful call with an empty
                // body returns "" with no error.
                hasError = !string.IsNullOrWhiteSpace(error);
                SHelper.SetStatusConnect(!hasError, error);
                SHelper.CancelCall();

                return json;
            }

            /// <summary>
            /// Waits for a call turn the same way GetData does, then downloads url to filePath with
            /// an asynchronous WebClient. It polls context.IsLoading every 200 ms; the completion
            /// handler clears it. A cancel issues CancelAsync once and keeps waiting for the
            /// completion event. Errors are read from context, which the handlers fill.
            /// </summary>
            private void LoadFileData(string url, string filePath, IRequestsMonitoring rMon, out bool hasError, out string error, QuandlServer.ViewModel.SymbolsFileVM context)
            {
                bool generError = false;

                while (!generError)
                {
                    if (rMon != null && rMon.GetIsRequestCancel())
                        break;

                    lock (syncObj)
                    {
                        generError = SHelper.IsCallRequest(rMon);
                    }

                    if (!generError)
                        Thread.Sleep(200);
                }

                if (!generError)
                {
                    hasError = true;
                    error = "An existing Request was forcibly canceled";

                    SHelper.CancelCall();
                    return;
                }

                SHelper.CheckUriAPI(ref url);
                error = string.Empty;

                using (WebClient tempWebClient = new WebClient())
                {
                    // Registered before the download starts, so the progress and completion
                    // handlers can find context for this client.
                    _downloadFiles.TryAdd(tempWebClient, context);
                    // Event
                    tempWebClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    tempWebClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                    // Start
                    tempWebClient.DownloadFileAsync(new Uri(url), filePath);
                    // To wait
                    bool isCancel = false;
                    // In this class, only WebClient_DownloadFileCompleted clears IsLoading, so the
                    // loop ends when that event fires.
                    while (context.IsLoading)
                    {
                        if (rMon != null && rMon.GetIsRequestCancel() && !isCancel)
                        {
                            isCancel = true;
                            tempWebClient.CancelAsync();
                        }
                        Thread.Sleep(200);
                    }

                    // A cancelled download is reported with the same message GetData uses.
                    if (isCancel)
                    {
                        hasError = true;
                        error = "An existing Request was forcibly canceled";

                        SHelper.CancelCall();
                        return;
                    }

                    if (context.IsError)
                    {
                        error = context.Error;

                        Trace.TraceError(string.Format("Error GetData. Message: {0}", error));

                        SHelper.SetStatusConnect(false, error);
                    }

                    // The handlers are detached and the map entry removed before the using block
                    // disposes the client.
                    tempWebClient.DownloadProgressChanged -= WebClient_DownloadProgressChanged;
                    tempWebClient.DownloadFileCompleted -= WebClient_DownloadFileCompleted;

                    _downloadFiles.TryRemove(tempWebClient, out context);
                }

                hasError = !string.IsNullOrWhiteSpace(error);
                SHelper.SetStatusConnect(!hasError, error);
                SHelper.CancelCall();
            }

            /// <summary>
            /// Runs when the shared progress thread stops. It unhooks itself, closes the window on
            /// that thread if it is still open (IsCloseAvaible is set first), and clears both
            /// fields, so the next LoadSymbols with progress builds a new thread and window.
            /// </summary>
            private void _viewThreadDownloadProgress_ViewThreadStopping(ViewThreadAdapter sender)
            {
                if (sender != null && ReferenceEquals(sender, _viewThreadDownloadProgress))
                {
                    sender.ViewThreadStopping -= _viewThreadDownloadProgress_ViewThreadStopping;

                    sender.Invoke(() =>
                    {
                        if (_downloadProgressView != null && !_downloadProgressView.IsClosed)
                        {
                            _downloadProgressView.IsCloseAvaible = true;
                            _downloadProgressView.Close();
                        }
                    }, false);

                    _downloadProgressView = null;
                    _viewThreadDownloadProgress = null;
                }
            }

            /// <summary>
            /// On error, it tries to read the service's JSON error from the response body and falls
            /// back to the exception message. On success, it sets JobProgress to AllProgress so the
            /// bar shows complete. On cancel, it changes neither. In each of these cases it clears
            /// IsLoading, which releases the wait in LoadFileData.
            /// </summary>
            private void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
            {
                WebClient webClient = sender as WebClient;
                if (webClient != null)
                {
                    QuandlServer.ViewModel.SymbolsFileVM d = null;

                    if (_downloadFiles.TryGetValue(webClient, out d))
                    {
                        if (e.Error != null)
                        {
                            WebException ex = e.Error as WebException;
                            if (ex != null)
                            {
                                try
                                {
                                    // When the error has no response, such as a connection
                                    // failure, the null dereference lands in the empty catch and
                                    // the exception message is used instead.
                                    Stream dataStreamResp = ex.Response.GetResponseStream();
                                    StreamReader readerResp = new StreamReader(dataStreamResp);
                                    string jsonResp = ExtractJson(readerResp.ReadToEnd());

                                    QuandlError_json errResp = JsonConvert.DeserializeObject<QuandlError_json>(jsonResp, Converter.Settings);
                                    if (errResp != null)
                                    {
                                        d.Error = errResp.ToString();
                                    }
                                }
                                catch (Exception) { }
                            }
                            if (string.IsNullOrWhiteSpace(d.Error))
                            {
                                d.Error = e.Error.Message;
                            }
                            d.IsError = true;
                        }
                        else if (!e.Cancelled)
                        {
                            d.JobProgress = d.AllProgress;
                        }
                        d.IsLoading = false;
                    }
                }


            }

            /// <summary>
            /// Copies byte counts into the view-model. WebClient reports TotalBytesToReceive as -1
            /// when the server sends no length.
            /// </summary>
            private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
            {
                WebClient webClient = sender as WebClient;
                if (webClient != null)
                {
                    QuandlServer.ViewModel.SymbolsFileVM d = null;

                    if (_downloadFiles.TryGetValue(webClient, out d))
                    {
                        d.AllProgress = e.TotalBytesToReceive;
                        d.JobProgress = e.BytesReceived;
                    }
                }
            }

            /// <summary>
            /// Returns the text from the first '{' to the last '}', inclusive. Example:
            /// "xx{\"a\":1}yy" gives {"a":1}. When either brace is missing, the text comes back
            /// unchanged.
            /// </summary>
            private string ExtractJson(string text)
            {
                int iStart = text.IndexOf('{');
                int iEnd = text.LastIndexOf('}');
                if (iStart > -1 && iEnd > -1)
                {
                    return text.Substring(iStart, iEnd - iStart + 1);
                }
                return text;
            }

            /// <summary>
            /// Loads url in a hidden WebBrowser on its own UI thread. It waits until
            /// countWaitComplete documents have completed, the secondWaitComplete deadline passes,
            /// the request is cancelled, or a navigation error arrives. Unless cancelled or failed,
            /// it then waits additionalSecondsWaitComplete seconds more and returns the outer HTML
            /// of the page's single HTML element. Example: GetExchanges passes 2, 60 and 10.
            /// </summary>
            private string GetDataWB(string url, IRequestsMonitoring rMon, out bool hasError, out string error, int countWaitComplete = 2, long secondWaitComplete = 30, int additionalSecondsWaitComplete = 5)
            {
                ViewThreadAdapter viewThread = new ViewThreadAdapter();

                hasError = false;
                error = "";

                WebBrowser wb = null;
                int countJob = countWaitComplete;

                viewThread.Invoke(() =>
                    {

                        wb = new WebBrowser();

                        // Entries are keyed by the UI thread's id, which the handlers read on that
                        // same thread. The removal clears a stale entry left by an earlier browser
                        // on a thread with the same id.
                        JobWBData.TryRemove(Thread.CurrentThread.ManagedThreadId, out countJob);
                        wb.DocumentCompleted += S_DocumentCompleted;

                        countJob = countWaitComplete;
                        JobWBData.TryAdd(Thread.CurrentThread.ManagedThreadId, countJob);

                        wb.Navigate(url);
                        // The control has no managed NavigateError event, so the handler is joined
                        // to DWebBrowserEvents2 (dispid 271) of its ActiveX object, which Navigate
                        // has created; the error arrives later, through this thread's dispatcher.
                        System.Runtime.InteropServices.ComEventsHelper.Combine(wb.ActiveXInstance, new Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), 271, new NavigateErrorHandler(axBrowser_NavigateError));

                    }, false);

                string data = "";

                // Despite its name, this is the deadline: secondWaitComplete seconds from now.
                DateTime startWait = DateTime.Now.AddSeconds(secondWaitComplete);

                while (countJob > 0 && startWait > DateTime.Now)
                {
                    if (rMon != null && rMon.GetIsRequestCancel())
                    {
                        break;
                    }

                    Thread.Sleep(200);

                    // Reads the counter on the UI thread. If the entry is missing, TryGetValue
                    // yields 0 and the loop ends.
                    viewThread.Invoke(() => JobWBData.TryGetValue(Thread.CurrentThread.ManagedThreadId, out countJob), false);
                }

                // Zero or a positive count (done or timed out) gets the extra settling wait; -1
                // from a navigation error skips it. Example: two completions bring the count to 0,
                // and GetExchanges then sleeps 10 s before reading the page.
                if (countJob >= 0)
                {
                    if (rMon == null || !rMon.GetIsRequestCancel())
                    {
                        Thread.Sleep(additionalSecondsWaitComplete * 1000);
                    }
                }

                viewThread.Invoke(() =>
                {
                    JobWBData.TryRemove(Thread.CurrentThread.ManagedThreadId, out countJob);
                    // HTML is taken only when exactly one HTML element exists; otherwise data
                    // stays "".
                    HtmlElementCollection html = wb.Document.GetElementsByTagName("HTML");

                    if (html.Count == 1)
                    {
                        data =  html[0].OuterHtml;
                    }

                    wb.Dispose();
                }
                , false);

                viewThread.Dispose();

                // Only a navigation error counts as failure. A timeout returns whatever HTML had
                // loaded, without an error.
                hasError = countJob < 0;
                return data;
            }

            /// <summary>
            /// Parameter list of the browser's navigation-error event, as needed by
            /// ComEventsHelper.Combine.
            /// </summary>
            private delegate void NavigateErrorHandler(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel);

            /// <summary>
            /// Marks this thread's browser as failed with -1. TryUpdate writes only if the value
            /// still equals the one just read.
            /// </summary>
            private void axBrowser_NavigateError(object pDisp, ref object URL, ref object Frame, ref object StatusCode, ref bool Cancel)
            {
                int countJob = 0;
                JobWBData.TryGetValue(Thread.CurrentThread.ManagedThreadId, out countJob);

                JobWBData.TryUpdate(Thread.CurrentThread.ManagedThreadId, -1, countJob);
            }

            /// <summary>
            /// Counts down one per completed document, since frames also raise the event. It stops
            /// at 0, and because it acts only on positive values it does not overwrite -1.
            /// </summary>
            private void S_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
            {
                int countJob = 0;
                JobWBData.TryGetValue(Thread.CurrentThread.ManagedThreadId, out countJob);

                if (countJob > 0)
                {
                    JobWBData.TryUpdate(Thread.CurrentThread.ManagedThreadId, (countJob - 1), countJob);
                }
            }


            /// <summary>
            /// Collects the path segment after "data/" or "databases/" in each href and keeps only
            /// segments without '/'. Example: ".../data/ABC" gives "ABC", while ".../data/ABC/XYZ"
            /// captures "ABC/XYZ" and is skipped. Duplicates are left for GetExchanges to remove.
            /// </summary>
            private string[] ParseExchanges(string data)
            {
                List<string> exchanges = new List<string>();

                if (!string.IsNullOrWhiteSpace(data))
                {
                    Regex[] regs = new Regex[] { _regex_data_ExchangesUrl, _regex_databases_ExchangesUrl };

                    foreach (var reg in regs)
                    {
                        var matches = reg.Matches(data);
                        foreach (Match match in matches)
                        {
                            if (match.Success)
                            {
                                // Two groups means the whole match plus the single capture.
                                if (match.Groups.Count == 2)
                                {
                                    var ex = match.Groups[1].Value;

                                    if (ex.IndexOf('/') < 0)
                                    {
                                        exchanges.Add(ex);
                                    }
                                }
                            }
                        }
                    }
                }

                return exchanges.ToArray();
            }

            /// <summary>
            /// Scrapes the publisher page and search pages 1 to 12, thirteen addresses in all, in
            /// parallel through GetDataWB. The codes are merged, de-duplicated and sorted. If any
            /// page fails, hasError is set, but codes from the other pages are still returned.
            /// </summary>
            public string[] GetExchanges(IRequestsMonitoring rMon, out bool hasError, out string error) 
            {
                hasError = false;
                error = "";

                string[] result = new string[0];

                List<string> urls = new List<string>() { string.Format("{0}publishers/EDI", _urlSite) };
                for (int i = 1; i < 13; i++)
                {
                    urls.Add(string.Format("{0}search?filters=%5B%22Free%22%5D&page={1}", _urlSite, i));
                }


                // Written from the parallel lambdas, and only ever set to true.
                bool all_HasError = false;

                Stopwatch sw = new Stopwatch();
                sw.Start();

                // Each page runs its own browser thread with a 60 s deadline and a 10 s settle, so
                // total time depends on how many pages PLINQ runs at once.
                result = urls.AsParallel().SelectMany(url =>
                {
                    string[] res = new string[0];
                    bool urlHasError= false;
                    string urlError = "";

                    string data = GetDataWB(url, rMon, out urlHasError, out urlError, 2, 60, 10);

                    if (!urlHasError)
                    {
                        res = ParseExchanges(data);
                    }
                    else
                    {
                        all_HasError = true;
                    }

                    return res;
                    
                }).Distinct().OrderBy(o => o).ToArray();

                sw.Stop();

                hasError = all_HasError;

                return result;
            }



            /// <summary>
            /// Callback for the single-value async wrappers. tag is handed back unchanged.
            /// </summary>
            public delegate void ResponceResult<T>(T result, bool hasError, string error, object tag);
            /// <summary>
            /// Runs the scrape on a new dedicated thread and invokes OnResult on that thread. It
            /// goes straight to GetExchanges, bypassing the cache and the busy flag of
            /// ExchangesList.
            /// </summary>
            public void GetExchangesAsync(ResponceResult<string[]> OnResult, IRequestsMonitoring rMon, object tag = null)
            {
                new Thread(new ThreadStart(() =>
                {
                    bool hasError = false;
                    string error = string.Empty;
                    string[] result = GetExchanges(rMon, out hasError, out error);

                    if (OnResult != null)
                    {
                        OnResult(result, hasError, error, tag);
                    }
                })).Start();
            }

            /// <summary>
            /// Static, so it is shared by every core in the app domain. It guards _symbolsReq.
            /// </summary>
            static object syncConnection = new object();
            /// <summary>
            /// Static lock around each IsCallRequest check in GetData and LoadFileData.
            /// </summary>
            static object syncObj = new object();
            /// <summary>
            /// Unix epoch in UTC.
            /// </summary>
            public static DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            #region Regex

            /// <summary>
            /// Group 1 is the non-whitespace text after "data/", taken lazily up to the closing
            /// quote of the href.
            /// </summary>
            static private Regex _regex_data_ExchangesUrl = new Regex("href=\"[\\S]*?data/([\\S]+?)\"", RegexOptions.Compiled);
            /// <summary>
            /// Same capture as the one above, after "databases/".
            /// </summary>
            static private Regex _regex_databases_ExchangesUrl = new Regex("href=\"[\\S]*?databases/([\\S]+?)\"", RegexOptions.Compiled);

            #endregion Regex

            #endregion Settings


            #region Symbol

            /// <summary>
            /// A CSV record ends at a newline preceded by a yyyy-MM-dd date or by a comma (an empty
            /// last field). Other newlines are inside quoted fields.
            /// </summary>
            static private Regex _regexSymbolsCsvTrueLine = new Regex(@"(\d{4}-\d{2}-\d{2}|,)\n", RegexOptions.Compiled);
            /// <summary>
            /// The same record-end test on a single line without its newline; LoadSymbols uses it
            /// to cut batches only at record ends.
            /// </summary>
            static private Regex _regexSymbolsCsvTrueLineMatch = new Regex(@"(\d{4}-\d{2}-\d{2}|,)$", RegexOptions.Compiled);
            /// <summary>
            /// A quoted field after a comma, matched lazily to the next quote. Doubled quotes are
            /// replaced first, so they do not end the match early.
            /// </summary>
            static private Regex _regexSymbolsCsvTrueItem = new Regex(@","".*?""", RegexOptions.Compiled);
            /// <summary>
            /// A doubled quote; ParseSymbols turns each one into an apostrophe.
            /// </summary>
            static private Regex _regexEscapedQuotes = new Regex(@"""""", RegexOptions.Compiled);
            static private Regex _regexNewLine = new Regex("\n", RegexOptions.Compiled);
            /// <summary>
            /// Marker inserted after each record end, then used to split the text into records.
            /// </summary>
            static private string _symbolSplit = "■";
            static private Regex _regexSymbolsSplit = new Regex(_symbolSplit, RegexOptions.Compiled);

            /// <summary>
            /// Stands in for commas inside quoted fields, so splitting on ',' yields exactly six
            /// fields; Name and Description get their commas back.
            /// </summary>
            static private string _symbolLineComma = "▼";
            static private MatchEvaluator _mEvCsvTrueItem = new MatchEvaluator(OnMEvCsvTrueItem);
            /// <summary>
            /// Drops the leading comma, swaps the field's commas for the marker, and puts the comma
            /// back. The quotes stay in the value. Example: ,"A, Inc" becomes ,"A▼ Inc".
            /// </summary>
            static private string OnMEvCsvTrueItem(Match match)
            {
                string val = match.Value.Substring(1, match.Value.Length - 1).Replace(",", _symbolLineComma);
                return string.Format(",{0}", val);
            }

            /// <summary>
            /// The order of steps matters. Record ends are marked while newlines still exist,
            /// doubled quotes are turned into apostrophes before quoted fields are matched,
            /// newlines inside fields are removed, and commas in quoted fields are protected.
            /// Records are then parsed in parallel into slots by index, which keeps file order.
            /// Malformed records leave null slots, and these are filtered out at the end.
            /// </summary>
            private Symbol_json[] ParseSymbols(string text, string exchange)
            {
                text = _regexSymbolsCsvTrueLine.Replace(text, string.Format("$1{0}", _symbolSplit));
                text = _regexEscapedQuotes.Replace(text, "'");
                text = _regexNewLine.Replace(text, "");
                text = _regexSymbolsCsvTrueItem.Replace(text, _mEvCsvTrueItem);

                string[] lines = _regexSymbolsSplit.Split(text).Where(l => !string.IsNullOrWhiteSpace(l)).ToArray();
                Symbol_json[] result = new Symbol_json[lines.Length];

                Parallel.For(0, lines.Length, (idx) =>
                    {
                        var line = lines[idx];
                        var items = line.Split(',');
                        // Expected fields: dataset code, name, description, refresh time, oldest
                        // date, newest date.
                        if (items.Length != 6)
                        {
                            Trace.TraceError("Length items \"{0}\" - after split line not equals 6: {1}", items.Length, line);
                            // next items....
                            return;
                        }

                        // Dates are built from year-month-day parts; missing or unparsable parts
                        // leave DateTime.MinValue.
                        var oldAr = string.IsNullOrWhiteSpace(items[4]) ? new string[0] : items[4].Split('-');
                        DateTime oldDt = DateTime.MinValue;
                        if (oldAr.Length >= 3)
                        {
                            try
                            {
                                oldDt = new DateTime(int.Parse(oldAr[0]), int.Parse(oldAr[1]), int.Parse(oldAr[2]));
                            }
                            catch (Exception) { }
                        }

                        var newAr = string.IsNullOrWhiteSpace(items[5]) ? new string[0] : items[5].Split('-');
                        DateTime newDt = DateTime.MinValue;
                        if (newAr.Length >= 3)
                        {
                            try
                            {
                                newDt = new DateTime(int.Parse(newAr[0]), int.Parse(newAr[1]), int.Parse(newAr[2]));
                            }
                            catch (Exception) { }
                        }

                        try
                        {
                            result[idx] = new Symbol_json()
                            {
                                DatabaseCode = exchange,
                                DatasetCode = items[0],
                                Name = items[1].Replace(_symbolLineComma, ","),
                                Description = items[2].Replace(_symbolLineComma, ","),
                                RefreshedAt = items[3],
                                OldestAvailableDate = oldDt,
                                NewestAvailableDate = newDt
                            };
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError(ex.Message);
                        }
                    }
                    );

                // Drops the null slots of skipped or failed records.
                return result.Where(r => r != null).ToArray();
            }

            [STAThread]
            public void LoadSymbols(string exchange, IRequestsMonitoring rMon, out bool hasError, out string error, bool isViewProgress, IntPtr owner, string pathSymbols, Action<IEnumerable<SymbolInfoHelper>> action = null, int maxCount = 100)
            {
                string url = string.Format("{0}databases/{1}/metadata", _urlApi, exchange);
                // The download target is the temp file name with ".zip" in place of ".tmp".
                string tempFileZip = Path.GetTempFileName().Replace(".tmp", ".zip");

                // Tracks this download's state and progress for the window.
                var context = new SymbolsFileVM(Path.GetFileName(exchange)) { NameProgress = Path.GetFileName(tempFileZip) };

                if (isViewProgress)
                {
                    // The lock ensures only one progress thread and window are created when
                    // several exchanges download at once.
                    lock (_synkDownloadProgressThread)
                    {
                        if (_viewThreadDownloadProgress == null)
                        {
                            _viewThreadDownloadProgress = new ViewThreadAdapter();
                            _viewThreadDownloadProgress.ViewThreadStopping += _viewThreadDownloadProgress_ViewThreadStopping;
                            _viewThreadDownloadProgress.Invoke(() =>
                            {
                                _downloadProgressView = new QuandlServer.View.SymbolsProgressView();
                                UIHelper.SetWindowOwner(_downloadProgressView, owner, true);
                                _downloadProgressView.ViewContext.DFiles.Add(context);
                            }, false);
                            _viewThreadDownloadProgress.Invoke(() =>
                            {
                                _downloadProgressView.ShowDialog();
                            }, true);
                        }
                        else
                        {
                            // The window already exists, so this download's entry is added to it
                            // on the window's thread.
                            if (_downloadProgressView != null)
                            {
                                _viewThreadDownloadProgress.Invoke(() =>
                                    {
                                        if (_downloadProgressView != null)
                                        {
                                            _downloadProgressView.ViewContext.DFiles.Add(context);
                                        }
                                    }, false);
                            }
                        }
                    }
                }

                // The download runs outside the lock, so several exchanges can show progress in
                // the same window.
                LoadFileData(url, tempFileZip, rMon, out hasError, out error, context);

                if (!hasError && (rMon == null || !rMon.GetIsRequestCancel()))
                {
                    // unpack
                    try
                    {
                        context.StateFile = ViewModel.EStateFileType.Unpacking;

                        // Only the first CSV found in the archive is used.
                        string[] filesCsv = ShellFileZip.GetFilesRecurcive(tempFileZip, "*.csv");
                        if (filesCsv.Any())
                        {
                            string pathTemp = Path.GetTempPath();
                            ShellFileZip.Unpack(tempFileZip, pathTemp, null, filesCsv[0]);

                            string pathCsv = FileHelper.Combine(pathTemp, filesCsv[0]);
                            if (File.Exists(pathCsv))
                            {
                                if (rMon == null || !rMon.GetIsRequestCancel())
                                {
                                    context.StateFile = ViewModel.EStateFileType.Reading;

                                    context.NameProgress = Path.GetFileName(pathCsv);
                                    // The file is read once to count lines, so progress is counted
                                    // in lines; the header is included in the total.
                                    context.AllProgress = File.ReadLines(pathCsv).Count();

                                    using (FileStream fStream = File.Open(pathCsv, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                                    {
                                        using (StreamReader strReader = new StreamReader(fStream))
                                        {
                                            // The cache file is rebuilt from scratch, and its
                                            // creation time is stamped after writing.
                                            if (File.Exists(pathSymbols))
                                            {
                                                File.Delete(pathSymbols);
                                            }

                                            using (FileStream nStream = File.Open(pathSymbols, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite))
                                            {
                                                using (StreamWriter nWriter = new StreamWriter(nStream, Encoding.UTF8))
                                                {
                                                    StringBuilder sb = new StringBuilder();
                                                    int allCount = 0;
                                                    string line = "";

                                                    // The header row is skipped.
                                                    line = strReader.ReadLine();  // Headers

                                                    while ((line = strReader.ReadLine()) != null)
                                                    {
                                                        allCount++;
                                                        context.JobProgress++;

                                                        sb.Append(string.Format("{0}\n", line));
                                                        if (allCount >= maxCount && _regexSymbolsCsvTrueLineMatch.Match(line).Success)
                                                        {
                                                            var symbols = ParseSymbols(sb.ToString(), exchange);
                                                            if (symbols.Any())
                                                            {
                                                                foreach (var symbol in symbols)
                                                                {
                                                                    nWriter.WriteLine(JsonConvert.SerializeObject(symbol));
                                                                }

                                                                // The buffer and count are reset only when the batch
                                                                // produced symbols; otherwise its text stays and is
                                                                // parsed again with the next batch.
                                                                sb.Clear();
                                                                allCount = 0;

                                                                if (action != null)
                                                                {
                                                                    if (rMon == null || !rMon.GetIsRequestCancel())
                                                                    {
                                                                        action(symbols.Select(s => QuandlUtils.ToSymbolInfoHelper(s, GSettings.Exchanges)).ToArray());
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Flushes the last partial batch, including text
                                                    // that never reached a record end.
                                                    if (sb.Length > 0)
                                                    {
                                                        var symbols = ParseSymbols(sb.ToString(), exchange);
                                                        if (symbols.Any())
                                                        {
                                                            foreach (var symbol in symbols)
                                                            {
                                                                nWriter.WriteLine(JsonConvert.SerializeObject(symbol));
                                                            }

                                                            if (action != null)
                                                            {
                                                                if (rMon == null || !rMon.GetIsRequestCancel())
                                                                {
                                                                    action(symbols.Select(s => QuandlUtils.ToSymbolInfoHelper(s, GSettings.Exchanges)).ToArray());
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // The age checks read this creation time.
                                            File.SetCreationTime(pathSymbols, DateTime.Now);
                                            FileHelper.GrantAccess(pathSymbols, true, false, false);
                                        }
                                    }
                                }

                                // The extracted CSV is removed after it has been read.
                                File.Delete(pathCsv);
                            }
                            else
                            {
                                throw new FileNotFoundException("Not unpacked csv file");
                            }
                        }
                        else
                        {
                            throw new FileNotFoundException("Not any files on downloaded zip arhive");
                        }
                    }
                    catch (Exception ex)
                    {
                        hasError = true;
                        error = ex.Message;

                        Trace.TraceError(string.Format("GetSymbols. Error: {0}", error));
                    }
                }
                else
                {
                    // On download failure or cancel, the error is prefixed with the metadata
                    // address, written with a fixed api_key placeholder rather than the address
                    // actually used.
                    error = string.Format("{0} {1}", string.Format("{0}databases/{1}/metadata?api_key=XXX", _urlApi, exchange), error);
                }

                // Removes this download's entry; when none remain, the progress thread is
                // disposed.
                if (isViewProgress)
                {
                    lock (_synkDownloadProgressThread)
                    {
                        if (_viewThreadDownloadProgress != null)
                        {
                            bool isClose = false;
                            _viewThreadDownloadProgress.Invoke(() =>
                                {
                                    if (_downloadProgressView != null)
                                    {
                                        _downloadProgressView.ViewContext.DFiles.Remove(context);
                                        isClose = !_downloadProgressView.ViewContext.DFiles.Any();
                                    }
                                    else
                                    {
                                        isClose = true;
                                    }
                                }, false);
                            if (isClose)
                            {
                                _viewThreadDownloadProgress.Dispose();
                            }
                        }
                    }
                }


                // The zip is deleted on every outcome; a failed delete is only logged.
                if (File.Exists(tempFileZip))
                {
                    try
                    {
                        File.Delete(tempFileZip);
                    }
                    catch (Exception ex)
                    {
                        Trace.TraceError(ex.Message);
                    }
                }
            }

            /// <summary>
            /// Callback for async wrappers that return a key along with the result; tag is handed
            /// back unchanged.
            /// </summary>
            public delegate void ResponceResult<T1,T2>(T1 info, T2 result, bool hasError, string error, object tag);
            /// <summary>
            /// Runs LoadSymbols on a new thread and calls OnResult there, with the exchange name as
            /// the result.
            /// </summary>
            public void LoadSymbolsAsync(ResponceResult<string> OnResult, string Exchange, IRequestsMonitoring rMon, bool isViewProgress, IntPtr owner, string pathSymbols, Action<IEnumerable<SymbolInfoHelper>> action = null, int maxCount = 100, object tag = null)
            {
                new Thread(new ThreadStart(() =>
                {
                    bool hasError = false;
                    string error = string.Empty;
                    LoadSymbols(Exchange, rMon, out hasError, out error, isViewProgress, owner, pathSymbols, action, maxCount);

                    if (OnResult != null)
                    {
                        OnResult(Exchange, hasError, error, tag);
                    }
                })).Start();
            }


            /// <summary>
            /// Requests the dataset's metadata.json, trims the reply to its outer braces and reads
            /// the Symbol part. A parse failure returns null, with an error that includes the raw
            /// data. An empty name or exchange gives an error without any request.
            /// </summary>
            public Symbol_json GetExternalSymbolInfo(string name, string exchange, IRequestsMonitoring rMon, out bool hasError, out string error)
            {
                Symbol_json result = null;

                if (!string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(exchange))
                {

                    string url = string.Format("{0}datasets/{1}/{2}/metadata.json", _urlApi, exchange, name);
                    var rest = GetData(url, rMon, out hasError, out error);
                    string data = ExtractJson(rest);

                    try
                    {
                        if (!hasError)
                        {
                            result = JsonConvert.DeserializeObject<SymbolDataSet_json>(data, Converter.Settings).Symbol;
                        }
                    }
                    catch (Exception ex)
                    {
                        hasError = true;
                        error = string.Format("Data:\r\n{0}\r\nError:{1}", data, ex.Message);

                        Trace.TraceError(string.Format("GetExternalSymbolInfo. Error: {0}", error));
                    }
                }
                else
                {
                    hasError = true;
                    error = string.Format("Symbol name and exchange can not be empty. Name: {0}, Exchange: {1}", name, exchange);

                    Trace.TraceError(string.Format("GetExternalSymbolInfo. Error: {0}", error));
                }

                return result;
            }

            /// <summary>
            /// Runs the metadata lookup on a new thread and reports the (name, exchange) pair with
            /// the result.
            /// </summary>
            public void GGetExternalSymbolInfoAsync(ResponceResult<KeyValuePair<string, string>, Symbol_json> OnResult, string name, string exchange, IRequestsMonitoring rMon, object tag = null)
            {
                new Thread(new ThreadStart(() =>
                {
                    bool hasError = false;
                    string error = string.Empty;
                    var result = GetExternalSymbolInfo(name, exchange, rMon, out hasError, out error);

                    if (OnResult != null)
                    {
                        OnResult(new KeyValuePair<string, string>(name, exchange), result, hasError, error, tag);
                    }
                })).Start();
            }

            #endregion Symbol

            #region History

            /// <summary>
            /// Requests rows in ascending order between the two dates, formatted yyyy-MM-dd, so the
            /// time of day is dropped from both ends. An empty name or exchange gives an error
            /// without any request, and a parse failure gives null with the raw data in the error.
            /// </summary>
            public Data_json GetTradeHistory(string name, string exchange, DateTime startTime, DateTime endTime, IRequestsMonitoring rMon, out bool hasError, out string error)
            {
                Data_json result = null;

                if (!string.IsNullOrWhiteSpace(name) && !string.IsNullOrWhiteSpace(exchange))
                {
                    string url = string.Format("{0}datasets/{1}/{2}/data.json?order=asc&start_date={3}&end_date={4}",
                        _urlApi, exchange, name, startTime.ToString("yyyy-MM-dd"), endTime.ToString("yyyy-MM-dd"));
                    var rest = GetData(url, rMon, out hasError, out error);
                    string data = ExtractJson(rest);

                    try
                    {
                        if (!hasError)
                        {
                            result = JsonConvert.DeserializeObject<DataSet_json>(data, Converter.Settings).DatasetData;
                        }
                    }
                    catch (Exception ex)
                    {
                        hasError = true;
                        error = string.Format("Data:\r\n{0}\r\nError:{1}", data, ex.Message);

                        Trace.TraceError(string.Format("GetTradeHistory. Error: {0}", error));
                    }
                }
                else
                {
                    hasError = true;
                    error = string.Format("Symbol name and exchange can not be empty. Name: {0}, Exchange: {1}", name, exchange);

                    Trace.TraceError(string.Format("GetTradeHistory. Error: {0}", error));
                }

                return result;
            }


            /// <summary>
            /// Runs the history fetch on a new thread and passes id back with the result, so the
            /// caller can match replies.
            /// </summary>
            public void GetTradeHistoryAsync(ResponceResult<int, Data_json> OnResult, int id, string name, string exchange, DateTime startTime, DateTime endTime, IRequestsMonitoring rMon, object tag = null)
            {
                new Thread(new ThreadStart(() =>
                {
                    bool hasError = false;
                    string error = string.Empty;
                    var result = GetTradeHistory(name, exchange, startTime, endTime, rMon, out hasError, out error);

                    if (OnResult != null)
                    {
                        OnResult(id, result, hasError, error, tag);
                    }
                })).Start();
            }

            #endregion History
        }
	}
}
