///<summary>API 2.0 Class: Provides functionality for Requests to Saxo P/C services.</summary>
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Net.Http;
using System.Net;
using System.IO;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using RestApi20.DataTypes;

namespace RestApi20
{
    /// <summary>
    /// Rest20 sends two kinds of REST call. Blocking calls use HttpWebRequest (MakeRequest,
    /// MakeRequestWithErrors, GetAllAccounts) for one-off queries and order posts. Calls on two
    /// shared HttpClient instances run as fire-and-forget async void methods for subscriptions,
    /// cancellations and paged reads. Async results reach callers as strings through
    /// Action&lt;string&gt; commands, run by m_Events.Invoke, so Initialize must run before any
    /// call that passes a command. Every field is static, so all instances share the clients,
    /// callbacks, context id, reference counter and backoff time.
    /// </summary>
    public class Rest20 : RestBase
    {
        /// <summary>
        /// Base URL used when bDemoMode is set; GetTradingServerURL picks between this and
        /// s_apiRealServer, and every request path is appended straight after the trailing slash.
        /// </summary>
        private const string s_apiServer = "https://gateway.saxobank.com/sim/openapi/";
        private const string s_apiRealServer = "https://gateway.saxobank.com/openapi/";

        /// <summary>
        /// Masking with Int32.MaxValue clears the sign bit, so a TickCount that has wrapped
        /// negative still gives plain digits. The value is fixed once per process, so every
        /// subscription, cancellation and token update in one run shares the same context id.
        /// </summary>
        private static string _contextId = (Environment.TickCount & Int32.MaxValue).ToString();
        /// <summary>
        /// Sentinel that MakeSequenceHttpRequests hands to a command after the last page; commands
        /// compare against GetFinishStatus to tell the end marker from page JSON.
        /// </summary>
        private const string FINISH_STATUS = "!!!!END";
        /// <summary>
        /// Returned by Initialize, UnsubscribeSymbolHT, SubscribeErrors and SubscribeLogs whatever
        /// happens inside them.
        /// </summary>
        private const int RES_OK = 1;
        private const int RES_FAIL = 0;
        /// <summary>
        /// Maps a history request id to the UTC time it was marked complete by AddCompletedHTReq.
        /// It stays null until the first SubscribeSymbolHT, and CheckTimeotedHTRequests drops
        /// entries older than REQ_CLEAR_INFO_TIMEOUT.
        /// </summary>
        private static Dictionary<Int32, DateTime> htCompletedRequests;
        /// <summary>
        /// Age in seconds after which CheckTimeotedHTRequests removes a completed history entry.
        /// </summary>
        private const Int32 REQ_CLEAR_INFO_TIMEOUT = 30;
        /// <summary>
        /// Local time of the last HTTP 429 answer. MinValue means none yet, so the two-minute check
        /// in both blocking request helpers lets every request through.
        /// </summary>
        static DateTime lastTooManyRequestsTime = DateTime.MinValue;
        /// <summary>
        /// Set by SubscribeErrors and used by the SendError overloads; while it is null, errors are
        /// dropped.
        /// </summary>
        static ErrorCallback errCallback;
        /// <summary>
        /// Set by SubscribeLogs and used by every Log overload; while it is null, log text is
        /// dropped.
        /// </summary>
        static LogCallback logCallback;
        /// <summary>
        /// Client with a 40-second timeout, used for history, non-streaming subscriptions, PATCH
        /// and POST requests, paged GETs and most cancellations.
        /// </summary>
        static HttpClient httpClient;
        /// <summary>
        /// Client with a 5-second timeout, used for the streaming subscriptions (isStreaming) and
        /// the matching cancellations (subscrClient).
        /// </summary>
        static HttpClient httpSubscrClient;
        /// <summary>
        /// Counter behind GetNextRefID. It is seeded the same way as the context id and shared by
        /// all prefixes, so reference ids stay unique across subscription kinds within a run.
        /// </summary>
        static Int64 RefID = Environment.TickCount & Int32.MaxValue;
        /// <summary>
        /// Points to the container of the most recently created client; each HttpClient gets its
        /// own container in CheckHttpCreated.
        /// </summary>
        static CookieContainer _cookieContainer;
        /// <summary>
        /// Hidden control whose Invoke runs each command on the thread that created it, so callers
        /// receive async results on that thread instead of a thread-pool thread.
        /// </summary>
        static Control m_Events; //event invoker
        #region Public methods List
        /// <summary>
        /// Must be called to initialize the API.
        /// </summary>
        /// <param name="log_callback">Function to be called to log events. May be null.</param>
        /// <param name="err_callback">Function to be called to log Errors. May be null.</param>
        /// <returns>RES_OK.</returns>
        public Int32 Initialize(LogCallback log_callback, ErrorCallback err_callback)
        {
                // The control is created first, on the thread calling Initialize, so that thread
                // owns every later command invocation and must keep pumping messages for Invoke to
                // complete.
                CreateEventsControl();
                SubscribeErrors(err_callback);
                SubscribeLogs(log_callback);
                return RES_OK;
        }
        private void CreateEventsControl()
        {
            // Only the first Initialize creates the control; later calls keep the original control
            // and its owning thread.
            if (m_Events == null)
            {
                m_Events = new Control();
                // CreateControl forces the window handle into existence now, because
                // Control.Invoke fails on a control that has no handle yet.
                m_Events.CreateControl();
            }
        }
        /// <summary>
        /// Subscribes to history for a symbol. The callback will be called in multiple threads.
        /// </summary>
        /// <param name="id">ID of the subscriber (could be user-defined)</param>
        /// <param name="curPair">Symbol string "&lt;description&gt;,&lt;type&gt;,&lt;uic&gt;,&lt;forward date&gt;"</param>
        /// <param name="granularity">Request granularity (chart horizon in minutes).</param>
        /// <param name="start">Start date/time for history</param>
        /// <param name="finish">Finish date/time for history</param>
        /// <param name="candle_fmt">Candle Format (not used).</param>
        /// <param name="callback">Function called when data is available</param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task SubscribeSymbolHT(
            int id, 
            string curPair, 
            string accountid, 
            string granularity, 
            System.DateTime start, 
            System.DateTime finish, 
            string candle_fmt,
            int dailyAlignment, 
            int alignmentTimezone, 
            HistoryCallback callback)
        {
             // The completed-request map is created lazily here. AddCompletedHTReq and
             // CheckTimeotedHTRequests do nothing useful before the first history subscription.
             if (htCompletedRequests == null)
                htCompletedRequests = new Dictionary<int, DateTime>();

            string assetType = "";
            string Uic = "";
            string ForwardDate = "";

            // If the symbol string does not parse, no request is made and the callback is never
            // called for this id.
            if (ParseSymbolName(curPair, ref assetType, ref Uic, ref ForwardDate))
            {
                // Awaiting means the returned task finishes only after AdviseHistory has made its
                // callbacks.
                await AdviseHistory(id, curPair, assetType, Uic, ForwardDate, granularity, start, finish, callback);
            }
        }

        /// <summary>
        /// Builds one chart request for the whole range and reports through callback. Data arrives
        /// as Complete followed by a second Complete with an empty array. Server error text goes to
        /// the error callback. Any exception gives null with Aborted.
        /// </summary>
        private async System.Threading.Tasks.Task AdviseHistory(Int32 id, string Symbol, string AssetType, string Uic, string ForwardDate,
            string granularity, System.DateTime start, System.DateTime finish, HistoryCallback callback)
        {
            try
            {
                if (CheckHttpCreated())
                {
                    // Forward instruments get no history: the callback receives an empty array
                    // marked Complete and no request is sent.
                    if ("FxForwards" == AssetType)
                    {
                        callback(id, new ChartRec_v1[0], EHistoryRequestStatus.Complete);
                        return;
                    }
                    string startTimeStr = GetDateStr(start);
                    // For the daily horizon "1440" the end time moves one day later, so Mode=UpTo
                    // counts back from the day after finish. GetDateStr escapes the colons because
                    // the value goes into the query string.
                    string endTimeStr = GetDateStr(finish.AddDays((granularity == "1440" ? 1 : 0)));
                    // Candle count is minutes in the range for 1-minute horizon, minutes divided by
                    // the horizon plus one for other intraday horizons, else whole days plus one;
                    // for example 2 days at horizon 60 asks for 49 candles, and one hour at
                    // horizon 1 asks for 60.
                    int horizonMinutes;
                    int granularityCandles = (int)(granularity == "1" ? (finish - start).TotalMinutes : (int.TryParse(granularity, out horizonMinutes) && horizonMinutes > 1 && horizonMinutes < 1440 ? (finish - start).TotalMinutes / horizonMinutes + 1 : (finish - start).TotalDays + 1));
                    // Clamp keeps Count between 1 and 1200. For example, 30 days at horizon 1
                    // gives 43200 and is cut to 1200. A finish earlier than start gives a negative
                    // count, which becomes 1. A non-numeric granularity falls to the whole-days
                    // branch.
                    if (granularityCandles < 1) granularityCandles = 1;
                    if (granularityCandles > 1200) granularityCandles = 1200;
                    // AssetType and Uic come straight from the parsed symbol and are placed into
                    // the query without escaping.
                    string requestString = GetTradingServerURL() + "chart/v1/charts/?AssetType=" + AssetType + "&Count=" + granularityCandles + "&Horizon=" + granularity + "&Mode=UpTo&Time=" + endTimeStr + "&Uic=" + Uic;
                     Log("REQ_STR= " + requestString);
                    var uri = new Uri(requestString);
                    using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
                    {
                        SetRequestHeaders(request.Headers);

                        // The 40-second client is used. A timeout surfaces as
                        // TaskCanceledException and reaches the general catch below, so the caller
                        // sees Aborted.
                        HttpResponseMessage msg = await httpClient.SendAsync(request);
                        var responseString = await msg.Content.ReadAsStringAsync();

                        var js = responseString.ToString();
                        // A body without a Data array, such as an error object, yields null data
                        // or null Data, which sends control to the error branch.
                        ChartUpdate_v1 data = Newtonsoft.Json.JsonConvert.DeserializeObject<ChartUpdate_v1>(js);
                        if (data != null && data.Data != null)
                        {
                            Log("REQ_RES_COUNT= " + data.Data.Length);
                            callback(id, data.Data, EHistoryRequestStatus.Complete);
                        }
                        else
                        {

                            // The same body is parsed again as an error object. The message is
                            // reported only when both ErrorCode and Message are present; otherwise
                            // the failure is silent apart from the empty result below.
                            Communications.DataErrorInfo_v2 errData = Newtonsoft.Json.JsonConvert.DeserializeObject<Communications.DataErrorInfo_v2>(js);
                            if (errData != null && errData.ErrorCode != null && errData.Message != null)
                            {
                                SendError("History Chart request - Symbol: " + Symbol + "; Message: " + errData.Message);
                            }
                        }

                        // Runs after both branches. A successful call therefore produces two
                        // Complete callbacks (data, then an empty array), and a failed one
                        // produces only the empty array.
                        callback(id, new ChartRec_v1[0], EHistoryRequestStatus.Complete);
                    }
                }
            }
            catch(System.Net.Http.HttpRequestException hre)
            {
                // Transport failures report null data with Aborted status, so callbacks must
                // accept a null array.
                callback(id, null, EHistoryRequestStatus.Aborted);
            }
            catch (System.Exception ex)
            {
                callback(id, null, EHistoryRequestStatus.Aborted);
            }
        }
        /// <summary>
        /// Removes the id from the completed-request map. Exceptions are swallowed, including the
        /// NullReferenceException raised when the map was never created, and RES_OK is returned
        /// regardless.
        /// </summary>
        public int UnsubscribeSymbolHT(int id)
        {
            try
            {
                Log("UnsubscribeSymbolHT id= " + id);
                Log("UnsubscribeSymbolHT Start id= " + id);
                htCompletedRequests.Remove(id);
                Log("UnsubscribeSymbolHT Finish id= " + id);
            }
            catch (System.Exception ex)
            {
            }

            return RES_OK;
        }
        /// <summary>
        /// Sweeps completed history entries older than REQ_CLEAR_INFO_TIMEOUT. It returns false
        /// only when the map does not exist yet.
        /// </summary>
        public bool CheckTimeotedHTRequests()
        {
            if (htCompletedRequests == null)
                return false;

            List<int> keys = new List<int>();
            
            foreach (int reqID in htCompletedRequests.Keys)
            {
                // For example, an entry stored at 12:00:00 UTC is still kept at 12:00:29 and is
                // removed by the first sweep after 12:00:30.
                if (htCompletedRequests[reqID].AddSeconds(REQ_CLEAR_INFO_TIMEOUT) < DateTime.UtcNow)
                {
                    keys.Add(reqID);
                }
            }
            // Removal happens in a second loop because changing a Dictionary while enumerating its
            // Keys throws InvalidOperationException.
            foreach (int rmReqID in keys)
            {
                htCompletedRequests.Remove(rmReqID);
            }
            return true;
        }

        /// <summary>
        /// Stops advising events for account orders & positions.
        /// </summary>
        /// <returns></returns>
		public bool UnadviseAccounts()
		{
			// Returns true without sending anything.
			return true;
		}

        /// <summary>
        /// Blocking GET of the account list for a client key. It bypasses the 429 backoff used by
        /// MakeRequest.
        /// </summary>
        public static AccountList_v1 GetAllAccounts(string clientKey)
        {
            string requestString =  GetTradingServerURL() + "port/v1/accounts?ClientKey=" + clientKey;
            var webRequest = (HttpWebRequest)WebRequest.Create(requestString);
            webRequest.Method = "GET";
            Set_HTTP_Header(ref webRequest);
            // GetResponse throws WebException for error status codes. That call sits outside the
            // try, so such failures propagate to the caller rather than giving null.
            using (WebResponse response = webRequest.GetResponse())
            {
                using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                {
                    string responseString = stream.ReadToEnd().Trim();
                    JavaScriptSerializer oJSS = new JavaScriptSerializer();
                    AccountList_v1 res = null;
                    try
                    {
                        Log("GetAllAccounts clientKey= " + clientKey + " responseString= " + responseString);
                        // A body that fails to parse leaves res null; the exception is discarded.
                        res = oJSS.Deserialize<AccountList_v1>(responseString);                        
                    }
                    catch (Exception ex)
                    {
                    }
                    return res;
                }
            }
        }
        /// <summary>
        /// Called to get User Information from the account.
        /// </summary>
        /// <returns>User information structure</returns>
        public static User_v1 GetUserInfo(ref bool unauth)
        {
            User_v1 res = null;


            InfoRequestStatus status = new InfoRequestStatus();
            // The status flags are filled by MakeRequest, which returns an empty string on every
            // failure.
            var responseString = MakeRequest(GetTradingServerURL() + "root/v1/user", "", "GET", null, ref status);
            // The ref flag lets the caller tell an authorization failure (401) from other failures
            // that also give null.
            unauth = status.unauth;
            JavaScriptSerializer oJSS = new JavaScriptSerializer();
            try
            {
                res = oJSS.Deserialize<User_v1>(responseString);
            }
            catch (Exception ex)
            {
            }
            // An object whose ClientId and UserId are both zero is treated as no user, so the
            // caller gets null instead of an empty record.
            if (res != null && res.ClientId == 0 && res.UserId == 0)
                res = null;
            return res;
        }

        /// <summary>
        /// Called to get Client Information from the account.
        /// </summary>
        /// <returns>Client information structure</returns>
        public static Client_v1 GetClientInfo()
        {
            Client_v1 res = null;

            InfoRequestStatus status = new InfoRequestStatus();
            // Uses the "me" path, so the server decides which client is returned. Parse failures
            // are logged and give null.
            var responseString = MakeRequest(GetTradingServerURL() + "port/v1/clients/me", "", "GET", null, ref status);
            JavaScriptSerializer oJSS = new JavaScriptSerializer();
            try
            {
                res = oJSS.Deserialize<Client_v1>(responseString);
            }
            catch (Exception ex)
            {
                Log("GetClientInfo error");
            }
            
            return res;
        }
        /// <summary>
        /// Called to set streming quote's level to account
        /// </summary>
        /// <param name="bPrimary">if true set primary quote (11 level) else secondary (1 level)</param>
        public static void SetTradeLevel(bool bPrimary)
        {
            InfoRequestStatus status = new InfoRequestStatus();
            // True sends TradeLevel FullTradingAndChat and false sends OrdersOnly. The response is
            // only logged, so the caller learns nothing about success.
            var responseString = MakeRequest(GetTradingServerURL() + "root/v1/sessions/capabilities", "", "PATCH", bPrimary ? "{\"TradeLevel\": \"FullTradingAndChat\"}" : "{\"TradeLevel\": \"OrdersOnly\"}", ref status);
            Log("SetTradeLevel responseString= " + responseString);
        }
        /// <summary>
        /// Called to set EODNetting for a positions.
        /// </summary>
        public static void SetEODNetting(string clientKey)
        {
            InfoRequestStatus status = new InfoRequestStatus();
            // PATCH switches the client's NewPositionNettingMode to EndOfDay; the outcome is only
            // logged.
            var responseString = MakeRequest(GetTradingServerURL() + "port/v1/clients/?ClientKey=" + clientKey, "", "PATCH", "{\"NewPositionNettingMode\": \"EndOfDay\"}", ref status);
            Log("SetEODNetting responseString= " + responseString);
        }
        /// <summary>
        /// Called to get Order Information from the account.
        /// </summary>
        /// <returns>Order information structure</returns>
        public static OpenOrderRec_v1 GetOrderInfo(string ClientKey, string OrderID)
        {
            OpenOrderRec_v1 res = null;

            InfoRequestStatus status = new InfoRequestStatus();
            // ClientKey and OrderID form the path, so both must be non-empty for the server to
            // find the order.
            var responseString = MakeRequest(GetTradingServerURL() + "port/v1/orders/" + ClientKey + "/" + OrderID, "", "GET", null, ref status);
            JavaScriptSerializer oJSS = new JavaScriptSerializer();
            try
            {
                var data = oJSS.Deserialize<OpenOrderSnapshot_v1>(responseString);
                // Only the first record of the snapshot is returned; an empty Data array gives
                // null.
                if (data != null && data.Data.Length > 0)
                {
                    res = data.Data[0];
                }
            }
            catch (Exception ex)
            {
                Log("GetOrderInfo error");
            }
            return res;
        }

        /// <summary>
        /// Called to get Information about the instrument
        /// </summary>
        /// <param name="AssetType">Required field. Supported values - "FxForwards" , "CfdOnFutures" , "CfdOnIndex" , "CfdOnStock" , "FxSpot"</param>
        /// <param name="Ric">Required field. Instrument simbol</param>
        /// <param name="ForwardDate">Filed which specifies ForwardDate. (obsolete?)</param>
        /// <param name="status">Status of execution.</param>
        /// <param name="timeout">Timeout for Webrequest execution.</param>
        /// <returns>Instrument_v1 structure describes requested instrument or NULL on fail.</returns>
        public static Instrument_v1 GetInstrumentInfo(string AssetType, string Ric, string ForwardDate, ref InfoRequestStatus status, int timeout = 5000)
        {
            Instrument_v1 res = null;
           
            // Ric and AssetType become path segments; ForwardDate is not used in the request.
            string reqStr = GetTradingServerURL() + "ref/v1/instruments/details/" + Ric + "/" + AssetType;
            var responseString = MakeRequest(reqStr, "", "GET", null, ref status, timeout);
            // The body is parsed only when the status reports success. Otherwise null is returned
            // and the status fields show whether it was a timeout, 404, 401 or 429.
            if (status.IsOK())
            {
                JavaScriptSerializer oJSS = new JavaScriptSerializer();
                try
                {
                    res = oJSS.Deserialize<Instrument_v1>(responseString);
                    Log("GetInstrumentInfo OK requestString= " + reqStr + " responseString= " + responseString);
                }
                catch (Exception ex)
                {
                    Log("GetInstrumentInfo error");
                }
            }

            return res;
        }

        /// <summary>
        /// Called to request to change session's AccessToken in WebSocket authorization URL 
        /// </summary>
        /// <param name="bDemoMode">is if true trading mode is SIM else LIVE</param>
        /// <param name="newAccessToken">The new AccessToken used to WebSocket authorization.</param>
        /// <returns>True if the request has successed else false.</returns>
        public static bool UpdateAccessToken(bool bDemoMode, string newAccessToken)
        {
            InfoRequestStatus status = new InfoRequestStatus();
            // The mode flag chooses between the SIM and LIVE authorize URLs, and the context id
            // ties the new token to this process's streaming context.
            var requestString = (bDemoMode ? _webSocketAuthorizationUrl_SIM : _webSocketAuthorizationUrl_LIVE) + "?contextid=" + GetContextID();
            Log("UpdateAccessToken Start requestString= " + requestString);
            // The raw token string is the PUT body. Because postData is not null, MakeRequest
            // writes it with the JSON content type.
            string response = MakeRequest(requestString, "", "PUT", newAccessToken, ref status);
            bool res = status.IsOK();
            Log("UpdateAccessToken Finish responseString= " + response + " res= " + res.ToString());
            return res;
        }

        public static List<AccountDetailsInfo_v1> GetAccountList(string clientKey)
        {
            List<AccountDetailsInfo_v1> res = new List<AccountDetailsInfo_v1>();
            // One blocking detail request is then sent per account key, one after another.
            var acctList = GetAllAccounts(clientKey);

            foreach (var acctNum in acctList.Data)
            {
                string sReqStr = GetTradingServerURL() + "port/v1/accounts/" + acctNum.AccountKey;

                InfoRequestStatus status = new InfoRequestStatus();
                var responseString = MakeRequest(sReqStr, "", "GET", null, ref status);
                Log("AccountKey= " + acctNum.AccountKey + " responseString= " + responseString);
                JavaScriptSerializer oJSS = new JavaScriptSerializer();
                AccountDetailsInfo_v1 acctInfo = null;
                try
                {
                    // Accounts whose details fail to parse are skipped, so the result can be
                    // shorter than the account list.
                    acctInfo = oJSS.Deserialize<AccountDetailsInfo_v1>(responseString);
                    if (acctInfo != null)
                        res.Add(acctInfo);
                }
                catch (Exception ex)
                {
                }
            }
            return res;
        }
        private static bool IsReqUIC(string uic)
        {
            // True for a non-empty uic not ending in '#'. For example, "4521" gives true, while
            // "4521#" and "" give false.
            if (uic.Length > 0 && (uic[uic.Length - 1] != '#'))
                return true;
            return false;
        }
        /// <summary>
        /// Called to Subscribe to streming "market data" chart request.
        /// </summary>
        /// <param name="AssetType">Required field. Supported values - "FxForwards" , "CfdOnFutures" , "CfdOnIndex" , "CfdOnStock" , "FxSpot"</param>
        /// <param name="Uic">Identifying symbol field.</param>
        /// <param name="ForwardDate">Filed which specifies ForwardDate. (obsolete?)</param>
        /// <param name="init_command">custom function that will be called after request is completed.</param>
        /// <returns>Reference ID to request that will be used in Unsubscribe_RT call.</returns>
        public static string Subscribe_RT(string AssetType, string Uic, string ForwardDate, Action<string> init_command = null)
        {
            // A reference id is taken even when nothing is sent, so the caller always gets an id
            // to pass to Unsubscribe_RT.
            string refID = GetNextRefID("RT");

            // Forward instruments and uics ending in '#' are not subscribed.
            if (IsReqUIC(Uic) && (("FxForwards" != AssetType)))
            {
                string requestString = GetTradingServerURL() + "chart/v1/charts/subscriptions";

                // The Uic is inserted unquoted as a JSON number, so it must be numeric text for
                // the body to parse. Count 2 with Horizon 1 asks for the latest two one-minute
                // candles.
                var postData = "{"
                    + "\"Arguments\": {"
                    + "\"AssetType\": \"" + AssetType + "\","
                    + "\"Count\": 2,"
                    + "\"Horizon\": \"1\","
                    + "\"FieldGroups\": [\"ChartInfo\",\"Data\",\"DisplayAndFormat\"],"
                    + "\"Uic\": " + Uic + ""
                    + "},"
                    + "\"ContextId\": \"" + GetContextID() + "\","
                    + "\"ReferenceId\": \"" + refID + "\","
                    + "\"RefreshRate\": 300"
                    + "}";

                // The path contains "/charts", so SendRequest reports transport errors to
                // init_command in the flat ErrorCode/Message shape.
                SendRequest(refID, requestString, postData, command: init_command);
            }
            return refID;
        }
        /// <summary>
        /// Called to cancel "market data" chart subscription.
        /// </summary>
        /// <param name="refID">Reference ID to subscription.</param>
        /// <param name="on_cancelled_command">custom function that will be called after cancellation.</param>
        public static void Unsubscribe_RT(string refID, Action<string> on_cancelled_command)
        {
            // The DELETE path repeats the context id and reference id used at subscription, so
            // only the id returned by Subscribe_RT cancels it.
            string requestString = GetTradingServerURL() + "chart/v1/charts/subscriptions/" + GetContextID() + "/" + refID;
            CancelRequest(requestString, on_cancelled_command);
        }

        /// <summary>
        /// Called to Subscribe to streming infoprice's request.
        /// </summary>
        /// <param name="AccountKey"></param>
        /// <param name="AssetType">Required field. Supported values - "FxSpot" , "CfdOnFutures" , "CfdOnIndex" , "CfdOnStock"</param>
        /// <param name="Uics">Identifying symbol field.</param>
        /// <param name="init_command">custom function that will be called after request is completed.</param>
        /// <returns>Reference ID to request that will be used in Unsubscribe_InfoPricesRT call.</returns>
        public static string Subscribe_InfoPricesRT(string AccountKey, string AssetType, string Uics, Action<string> init_command = null)
        {
            string refID = GetNextRefID("IP");

            string requestString = GetTradingServerURL() + "trade/v1/infoprices/subscriptions";

            Log("Subscribe_InfoPricesRT AssetType= " + AssetType + " Uics= " + Uics + " sRefID= " + refID);

            // The AccountKey argument is left out when the key is empty; a null key throws here.
            // Uics is sent as one quoted string.
            var postData = "{"
                + "\"Arguments\": {"
                + (AccountKey.Length > 0 ? ("\"AccountKey\": \"" + AccountKey + "\",") : "")
                + "\"AssetType\": \"" + AssetType + "\","
                + "\"FieldGroups\": [\"DisplayAndFormat\",\"PriceInfo\",\"PriceInfoDetails\",\"Quote\"],"
                + "\"Uics\": \"" + Uics + "\""
                + "},"
                + "\"ContextId\": \"" + GetContextID() + "\","
                + "\"ReferenceId\": \"" + refID + "\","
                + "\"RefreshRate\": 300"
                + "}";

            // isStreaming stays false, so the 40-second client carries this subscription.
            SendRequest(refID, requestString, postData, command: init_command);
            return refID;
        }
        /// <summary>
        /// Called to cancel "market data" infoprice subscription.
        /// </summary>
        /// <param name="refID">Reference ID to subscription.</param>
        public static void Unsubscribe_InfoPricesRT(string refID)
        {
            string requestString = GetTradingServerURL() + "trade/v1/infoprices/subscriptions/" + GetContextID() + "/" + refID;

            Log("Unsubscribe_InfoPricesRT sRefID= " + refID);
            CancelRequest(requestString);
        }
        /// <summary>
        /// Called to subscribe to streming event activities like "Orders","Position","ClosedPositions", etc.
        /// </summary>
        /// <param name="ClientKey">Identifies account client ID.</param>
        /// <param name="refID">Output received subscription reference ID.</param>
        /// <param name="FromTime">Start time of the activities.</param>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void SubscribeAccountEvents(string ClientKey, ref string refID, DateTime FromTime, Action<string> command)
        {
            string sRefID = GetNextRefID("AS");
            var dtStart = FromTime;
            // GetReqDateStr keeps literal colons because the time goes into a JSON body, not a
            // URL. No offset is added, so FromTime is sent exactly as given.
            var sPostData = "{"
             + "\"Arguments\": {"
             + "\"Activities\": [\"AccountFundings\", \"MarginCalls\", \"Orders\", \"Positions\"], "
             + "\"ClientKey\": \"" + ClientKey + "\","
             + "\"FieldGroups\": [\"DisplayAndFormat\", \"ExchangeInfo\"], "
             + "\"FromDateTime\": \"" + GetReqDateStr(dtStart) + "\","
             + "\"IncludeSubAccounts\": true"
             + "},"
             + "\"ContextId\": \"" + GetContextID() + "\","
             + "\"ReferenceId\": \"" + sRefID + "\","
             + "\"RefreshRate\": 300"
             + "}";

            string requestString = GetTradingServerURL() + "ens/v1/activities/subscriptions";
            // Streaming subscriptions use the 5-second client. SendRequest returns at its first
            // await, so the request may still be in flight when the ref id is handed back.
            SendRequest(sRefID, requestString, sPostData, command, isStreaming: true);
            Log("SubscribeAccountEvents req= " + sPostData + " args= " + sPostData + " sRefID= " + sRefID);
            refID = sRefID;
        }
        /// <summary>
        /// Called to cancel streaming account event activity subscription 
        /// </summary>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void UnsubscribeAccountEvents(string refID, Action<string> command)
        {
            string requestString = GetTradingServerURL() + "ens/v1/activities/subscriptions/" + GetContextID() + "/" + refID;
            // subscrClient true sends the DELETE on the same 5-second client used to create the
            // subscription.
            CancelRequest(requestString, command, subscrClient: true);
            Log("UnsubscribeAccountEvents refID= " + refID);
        }
        /// <summary>
        /// Called to subscribe to streaming open order events.
        /// </summary>
        /// <param name="ClientKey">Identifies account client ID.</param>
        /// <param name="refID">Output received subscription reference ID.</param>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void SubscribeOpenOrdersEvents(string ClientKey, ref string refID, Action<string> command)
        {
            // The "OS" prefix plus the shared counter gives an id such as "OS1001" when RefID was
            // 1000.
            string sRefID = GetNextRefID("OS");
            var sPostData = "{"
            + "\"Arguments\": {"
            + "\"ClientKey\": \"" + ClientKey + "\""
            + "},"
            + "\"ContextId\": \"" + GetContextID() + "\","
            + "\"ReferenceId\": \"" + sRefID + "\","
            + "\"RefreshRate\": 300"
            + "}";

            string requestString = GetTradingServerURL() + "port/v1/orders/subscriptions";
            // The server's first reply goes to command on the m_Events thread.
            SendRequest(sRefID, requestString, sPostData, command, isStreaming: true);
            Log("SubscribeOpenOrdersEvents req= " + sPostData + " args= " + sPostData + " sRefID= " + sRefID);
            refID = sRefID;
        }

        /// <summary>
        /// Called to cancel streaming open order event subscription 
        /// </summary>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void UnsubscribeOpenOrdersEvents(string refID, Action<string> command)
        {
            string requestString = GetTradingServerURL() + "port/v1/orders/subscriptions/" + GetContextID() + "/" + refID;
            CancelRequest(requestString, command, subscrClient: true);
            Log("UnsubscribeOpenOrdersEvents refID= " + refID);
        }

        /// <summary>
        /// Called to subscribe to streaming balances events.
        /// </summary>
        /// <param name="ClientKey">Identifies account client ID.</param>
        /// <param name="AccountKey">Identifies account ID.</param>
        /// <param name="refID">Output received subscription reference ID.</param>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>

        public static void SubscribeBalancesEvents(string ClientKey, string AccountKey, ref string refID, Action<string> command)
        {
            string sRefID = GetNextRefID("BS");

            var sPostData = "{"
            + "\"Arguments\": {"
            + "\"AccountKey\": \"" + AccountKey + "\","
            + "\"ClientKey\": \"" + ClientKey + "\""
            + "},"
            + "\"ContextId\": \"" + GetContextID() + "\","
            + "\"ReferenceId\": \"" + sRefID + "\","
            + "\"RefreshRate\": 300,"
            + "\"Tag\": \"MyBalancesRelatedSubscriptions\""
            + "}";

            string requestString = GetTradingServerURL() + "port/v1/balances/subscriptions";
            // Like the other streaming subscriptions, a transport failure reaches command as an
            // ErrorInfo JSON object.
            SendRequest(sRefID, requestString, sPostData, command, isStreaming: true);
            Log("SubscribeBalancesEvents req= " + sPostData + " args= " + sPostData + " sRefID= " + sRefID);
            refID = sRefID;
        }

        /// <summary>
        /// Called to cancel streaming balances event subscription 
        /// </summary>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void UnsubscribeBalancesEvents(string refID, Action<string> command)
        {
            string requestString = GetTradingServerURL() + "port/v1/balances/subscriptions/" + GetContextID() + "/" + refID;
            CancelRequest(requestString, command, subscrClient: true);
            Log("UnsubscribeBalancesEvents refID= " + refID);
        }

        /// <summary>
        /// Called to subscribe to streaming position's events.
        /// </summary>
        /// <param name="ClientKey">Identifies account client ID.</param>
        /// <param name="AccountKey">Identifies account ID.</param>
        /// <param name="refID">Output received subscription reference ID.</param>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>

        public static void SubscribePositionEvents(string ClientKey, string AccountKey, ref string refID, Action<string> command)
        {
            string sRefID = GetNextRefID("PS");

            var sPostData = "{"
            + "\"Arguments\": {"
            + "\"ClientKey\": \"" + ClientKey + "\","
            + "\"AccountKey\": \"" + AccountKey + "\","
            + "\"FieldGroups\": [\"NetPositionView\", \"NetPositionBase\"]"
            + "},"
            + "\"ContextId\": \"" + GetContextID() + "\","
            + "\"ReferenceId\": \"" + sRefID + "\","
            + "\"RefreshRate\": 300,"
            + "\"Format\": \"application/json\""
            + "}";

            string requestString = GetTradingServerURL() + "port/v1/netpositions/subscriptions";
            Log("SubscribePositionEvents req= " + requestString + " args= " + sPostData + " sRefID= " + sRefID);
            // Logging happens before sending here, so the log shows the request even when
            // SendRequest fails.
            SendRequest(sRefID, requestString, sPostData, command, isStreaming: true);
            refID = sRefID;
        }

        /// <summary>
        /// Called to cancel streaming net position event subscription 
        /// </summary>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void UnsubscribePositionEvents(string refID, Action<string> command)
        {
            string requestString = GetTradingServerURL() + "port/v1/netpositions/subscriptions/" + GetContextID() + "/" + refID;
            CancelRequest(requestString, command, subscrClient: true);
            Log("UnsubscribePositionEvents refID= " + refID);
        }

        /// <summary>
        /// Called to subscribe to closed position's events.
        /// </summary>
        /// <param name="ClientKey">Identifies account client ID.</param>
        /// <param name="AccountKey">Identifies account ID.</param>
        /// <param name="refID">Output received subscription reference ID.</param>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>

        public static void SubscribeClosedPositionEvents(string ClientKey, string AccountKey, ref string refID, Action<string> command)
        {
            string sRefID = GetNextRefID("CPS");

            var sPostData = "{"
            + "\"Arguments\": {"
            + "\"ClientKey\": \"" + ClientKey + "\","
            + "\"AccountKey\": \"" + AccountKey + "\","
            + "\"FieldGroups\": [\"ClosedPosition\", \"DisplayAndFormat\"]"
            + "},"
            + "\"ContextId\": \"" + GetContextID() + "\","
            + "\"ReferenceId\": \"" + sRefID + "\","
            + "\"RefreshRate\": 300,"
            + "\"Format\": \"application/json\""
            + "}";

            string requestString = GetTradingServerURL() + "port/v1/closedpositions/subscriptions";
            Log("SubscribeClosedPositionEvents req= " + requestString + " args= " + sPostData + " sRefID= " + sRefID);
            // Closed positions use isStreaming false, so the 40-second client carries them;
            // UnsubscribeClosedPositionEvents matches with subscrClient false.
            SendRequest(sRefID, requestString, sPostData, command, isStreaming: false);
            refID = sRefID;
        }

        /// <summary>
        /// Called to cancel closed position event subscription 
        /// </summary>
        /// <param name="command">Recieves custom command if subscription is cancelled for any reason.</param>
        public static void UnsubscribeClosedPositionEvents(string refID, Action<string> command)
        {
            string requestString = GetTradingServerURL() + "port/v1/closedpositions/subscriptions/" + GetContextID() + "/" + refID;
            // subscrClient false sends the DELETE on the 40-second client, matching how this
            // subscription was created.
            CancelRequest(requestString, command, subscrClient: false);
            Log("UnsubscribeClosedPositionEvents refID= " + refID);
        }
        
        /// <summary>
        /// Called to refresh current open orders list on the account.
        /// </summary>
        /// <param name="clientKey">Identifies account client ID.</param>
        /// <param name="command">Recieves custom command after the request is completed.</param>
        public static void UpdateOpenOrders(string clientKey, Action<string> command)
        {
            // $top=100 limits each page. MakeSequenceHttpRequests then follows __next links,
            // passing each page to command and finally the finish sentinel.
            string requestString = GetTradingServerURL() + "port/v1/orders/?$top=" + 100 + "&ClientKey=" + clientKey;
            MakeSequenceHttpRequests(requestString, command);
        }

        /// <summary>
        /// Called to refresh current net positions on the account.
        /// </summary>
        /// <param name="clientKey">Identifies account client ID.</param>
        /// <param name="command">Recieves custom command after the request is completed.</param>
        public static void UpdateOpenPositions(string clientKey, Action<string> command)
        {
            // Same paging as UpdateOpenOrders, over net positions.
            string requestString = GetTradingServerURL() + "port/v1/netpositions/?$top=" + 100 +"&ClientKey=" + clientKey;
            MakeSequenceHttpRequests(requestString, command);
        }

        /// <summary>
        /// Called to refresh today actual exchange sessions states.
        /// </summary>
        /// <param name="clientKey">Identifies account client ID.</param>
        /// <param name="command">Recieves custom command after the request is completed.</param>
        public static void UpdateAllExchanges(string clientKey, Action<string> command)
        {
            // Same paging as UpdateOpenOrders, over exchanges.
            string requestString = GetTradingServerURL() + "ref/v1/exchanges/?$top=" + 100 + "&ClientKey=" + clientKey;
            MakeSequenceHttpRequests(requestString, command);
        }

        public static bool IsAnyOrderPositionExist(string clientKey)
        {
            // $top=1 keeps the reply small; only the __count total is read.
            string requestString = GetTradingServerURL() + "port/v1/orders/?$top=" + 1 + "&ClientKey=" + clientKey;
            InfoRequestStatus status = new InfoRequestStatus();
            string responseString = MakeRequest(requestString, "", "GET", null, ref status);
            JavaScriptSerializer oJSS = new JavaScriptSerializer();
            CountOfRecordsData data = new CountOfRecordsData();
            try
            {
                data = oJSS.Deserialize<CountOfRecordsData>(responseString);
                // A positive __count means at least one order exists, so the positions query is
                // skipped.
                if (data.__count > 0)
                    return true;
            }
            catch (Exception ex)
            {
            }

            // Positions are queried only when the orders check found none or its reply could not
            // be parsed.
            requestString = GetTradingServerURL() + "port/v1/netpositions/?$top=" + 1 + "&ClientKey=" + clientKey;
            responseString = MakeRequest(requestString, "", "GET", null, ref status);
            try
            {
                data = oJSS.Deserialize<CountOfRecordsData>(responseString);
                if (data.__count > 0)
                    return true;
            }
            catch (Exception ex)
            {
            }
            // False covers both "no orders and no positions" and "neither reply could be read".
            return false;

        }
        #endregion
        #region Post Request Methods
        /// <summary>
        /// Called to Make a Market/Limit/Stop order.
        /// </summary>
        /// <param name="account">Account ID</param>
        /// <param name="requestParams">Parameters of the request</param>
        /// <param name="command">Optional callback after order processing.</param>
        public static void PostMarketOrder(string account, string requestParams, Action<string> command = null)
        {
            // Blocking POST through the overload that calls MakeRequestWithErrors. The command
            // gets the response body or error JSON on the m_Events thread, and the 401/429 flags
            // are discarded.
            MakeRequest(GetTradingServerURL() + "trade/v2/orders", requestParams, command);
        }
        /// <summary>
        /// Called to Modify a Market/Limit/Stop order.
        /// </summary>
        /// <param name="account">Account ID</param>
        /// <param name="orderID">Unique ID of the order to be modified.</param>
        /// <param name="requestParams">Parameters of the request</param>
        /// <param name="command">Optional callback after order processing.</param>
        public static void ModifyOrder(string account, Int64 orderID, string requestParams, Action<string> command = null)
        {
            string requestString = GetTradingServerURL() + "trade/v2/orders";
            // Async PATCH to the orders path with requestParams as the JSON body; orderID is not
            // used by PatchRequest.
            PatchRequest(orderID.ToString(), requestString, requestParams, command);
        }
        /// <summary>
        /// Called to Cancel a Market/Limit/Stop order.
        /// </summary>
        /// <param name="account">Account ID</param>
        /// <param name="orderID">Unique ID of the order to be canceled.</param>
        /// <param name="command">Optional callback after order processing.</param>
        public static void CancelOrder(string account, Int64 orderID, Action<string> command)
        {
            // The order id goes in the path and the account key in the query. CancelRequest
            // retries rejections up to three times.
            CancelRequest( GetTradingServerURL() + "trade/v2/orders/" + orderID.ToString() + "/?AccountKey=" + account, command);
        }

        #endregion
        #region Instruments Requests

        public static List<InstrumentListData> GetInstrumentsByKeywords(string keywords, string assetType)
        {
            List<InstrumentListData> res = new List<InstrumentListData>();
            string sReqStr;

            // Pages hold up to 1000 instruments, and non-tradable ones are included.
            sReqStr = GetTradingServerURL() + "ref/v1/instruments/?$top=1000&AssetTypes=" + assetType;
            sReqStr += "&IncludeNonTradable=true";
                // "*" means no keyword filter; any other value is appended unescaped.
                if ("*" != keywords) 
                {
                    sReqStr = sReqStr + "&Keywords=" + keywords;
                }
               
            InfoRequestStatus status = new InfoRequestStatus();
            // The longer 60-second timeout covers large instrument pages.
            string responseString = MakeRequest(sReqStr, "", "GET", null, ref status, 60000);
            if (assetType == "CfdOnFutures")
            {
                Log("!!!!CfdOnFutures requestString= " + sReqStr + " responseString= " + responseString);
            }

            // Each iteration parses one page, keeps it when it holds instruments, and follows
            // __next until the reply lacks one or parses to null.
            while (true)
            {
                JavaScriptSerializer oJSS = new JavaScriptSerializer();
                InstrumentListData instrList = oJSS.Deserialize<InstrumentListData>(responseString);
                if (instrList == null)
                    break;
                // Pages are kept whole, so the result holds one element per non-empty page rather
                // than a flat list of instruments.
                if (instrList.Data.Count > 0)
                    res.Add(instrList);
                if (instrList.__next == null)
                    break;
                // __next is a full URL from the server and is requested as is.
                sReqStr = instrList.__next;
                responseString = MakeRequest(sReqStr, "", "GET", null, ref status, 60000);

            }
            return res;
        }

        public static void GetUnderlInfo(string uics, string assetType, Action<string> command)
        {
            string requestString;
            // Index CFDs look up both StockIndex and ContractFutures details; every other type
            // looks up ContractFutures only.
            if ("CfdOnIndex" == assetType)
                requestString = GetTradingServerURL() + "ref/v1/instruments/details/?$top=1000&AssetTypes=StockIndex,ContractFutures&Uics=" + uics;
            else
                requestString = GetTradingServerURL() + "ref/v1/instruments/details/?$top=1000&AssetTypes=ContractFutures&Uics=" + uics;
            MakeSequenceHttpRequests(requestString, command);

        }
        public static void RequestSymbolAttrs(List<InstrumentListData> InstrListData, Action<string> command)
        {
            // An empty list sends nothing, so command never receives the finish sentinel.
            if (InstrListData.Count > 0)
            {
                // The asset type comes from the first instrument of the first page, so all pages
                // are assumed to share it.
                string sReqStrShort = GetTradingServerURL() + "ref/v1/instruments/details/?$top=1000&AssetTypes=" + InstrListData[0].Data[0].AssetType + "&Uics=";
                string sReqStr = sReqStrShort;

                // Holds the batch numbers still in flight; MakeSequenceHttpRequests removes each
                // on completion and sends the finish sentinel only when the set is empty.
                Dictionary<Int64, Int64> reqs41 = new Dictionary<long, long>();
                Int64 num41 = 0;

                foreach (var v in InstrListData)
                {
                    foreach (var v1 in v.Data)
                    {
                        sReqStr = sReqStr + v1.Identifier.ToString();
                        // No comma or flush follows the very last identifier, which is sent by the
                        // final request below.
                        if ((v1 != v.Data.Last() || v != InstrListData.Last()))
                        {
                            // When the URL passes 2000 characters, the batch is sent with the
                            // identifier just added and a new batch starts from the short URL. For
                            // example, 500 five-digit uics fill about three batches.
                            if (sReqStr.Length > 2000)
                            {
                                Log("SYMBOL_ATTRS requestString= " + sReqStr);
                                // Batch numbers start at 1 and rise by one per request, so each
                                // registers a distinct key in reqs41.
                                num41++;
                                MakeSequenceHttpRequests(sReqStr, command, num41, reqs41);
                                sReqStr = sReqStrShort;
                            }
                            else
                                sReqStr = sReqStr + ",";
                        }
                    }
                }
                Log("SYMBOL_ATTRS_FIN requestString= " + sReqStr);
                num41++;
                // The final batch is always sent and holds at least the last identifier.
                MakeSequenceHttpRequests(sReqStr, command, num41, reqs41);
            }
        }

        #endregion
        /// <summary>
        /// Base class to make CancelPost request
        /// </summary>
        private static async void CancelRequest(
            string requestString, 
            Action<string> command = null, 
            int numTry = 0,
            bool subscrClient = false)
        {
            if (CheckHttpCreated())
            {
                var uri = new Uri(requestString);
                using (var request = new HttpRequestMessage(HttpMethod.Delete, uri))
                {
                    SetRequestHeaders(request.Headers);
                    try
                    {
                        // subscrClient picks the 5-second streaming client; otherwise the
                        // 40-second one is used.
                        HttpResponseMessage msg = await (subscrClient ? httpSubscrClient : httpClient).SendAsync(request);
                        var responseString = await msg.Content.ReadAsStringAsync();
                        string message = responseString.ToString();
                        Log("CancelRequest= " + message + " reqStr= " + requestString);
                        Communications.OrderErrorInfo_v2 oies = null;

                        try
                        {
                            JavaScriptSerializer oJSS = new JavaScriptSerializer();
                            oies = oJSS.Deserialize<Communications.OrderErrorInfo_v2>(message);

                            // A reply that parses with an ErrorCode counts as a rejection; any
                            // other parseable reply is passed on as success.
                            if (null != oies && null != oies.ErrorCode)
                            {
                                Log("CancelReject!!! requestString= " + requestString + " msg= " + oies.Message + " numTry= " + numTry);
                                // numTry runs from 0 to 3, so up to four DELETEs are sent 100 ms
                                // apart, and only the last rejection is passed to command.
                                if (numTry < 3)
                                {
                                    // Thread.Sleep blocks whichever thread is running this
                                    // continuation for the pause.
                                    System.Threading.Thread.Sleep(100);
                                    // The retry is another async void call and is not awaited;
                                    // returning stops this attempt so command runs only once.
                                    CancelRequest(requestString, command, numTry + 1, subscrClient);
                                    return;
                                }

                                if (null != command)
                                    m_Events.Invoke(command, responseString.ToString());
                            }
                            else
                            {
                                // A successful reply goes to command unchanged.
                                if (null != command)
                                    m_Events.Invoke(command, responseString.ToString());
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        return;
                    }
                    catch (HttpRequestException hre)
                    {
                        Log("!!!CancelRequest error " + hre.Message);
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log("!!!CancelRequest error " + ex.Message);
                        return;
                    }
                    
                }
            }
        }
        /// <summary>
        /// Make Post Request
        /// </summary>
        private static void MakeRequest(string requestString, string postData, Action<string> command = null, int timeout = 40000)
        {
            // Both flags are filled by MakeRequestWithErrors but not used here.
            bool bUnauth = false;
            bool bTooManyReqs = false;
            // The body goes out as a blocking POST with the default host. On failure res is the
            // server's error body, "" when there was no response, or ErrorInfo JSON for other
            // exceptions.
            var res = MakeRequestWithErrors(requestString, "", "POST", postData, ref bUnauth, ref bTooManyReqs, timeout);
            if (null != command)
                m_Events.Invoke(command, res.ToString());
        }
        /// <summary>
        /// Send Request
        /// </summary>
        /// <param name="ID">Reference ID. !!!!Some troubles!!!! in pushing streaming data. Doesn't work with out manual keeping ReferenceID</param>
        /// <param name="requestString">Request parameters to send(URL to attach)</param>
        /// <param name="postData">Post parameters</param>
        /// <param name="command">command to invoke after request completed</param>
         private static async void SendRequest(
            string ID, 
            string requestString, 
            string postData, 
            Action<string> command = null, 
            bool isStreaming = false)
        {
            // Posts JSON and hands the raw reply or a synthetic error object to command. The ID
            // parameter is not used in the request.
            if (CheckHttpCreated())
            {
                var uri = new Uri(requestString);
                // Chart requests get errors in the flat ErrorCode/Message shape; all others get
                // them wrapped in ErrorInfo.
                bool bSymbolRequest = requestString.Contains("/charts");
                using (var request = new HttpRequestMessage(HttpMethod.Post, uri))
                {
                    SetRequestHeaders(request.Headers);
                    request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                    try
                    {
                        // isStreaming selects the 5-second client for streaming subscriptions and
                        // the 40-second client otherwise.
                        HttpResponseMessage msg = await (isStreaming ? httpSubscrClient : httpClient).SendAsync(request);
                        var responseString = await msg.Content.ReadAsStringAsync();
                        String message = responseString.ToString();
                        Log("HttpSendRequest= requestString= " + requestString + " response= " + message);
                        // The body is passed on whatever the HTTP status was; commands must
                        // inspect it for error fields.
                        if (null != command)
                            m_Events.Invoke(command, responseString.ToString());
                        return;
                    }
                    catch (HttpRequestException hre)
                    {
                        Log("!!!SendRequest error " + hre.Message);
                        // For an exception message "x", a chart request yields {"ErrorCode" : 0,
                        // "Message" : "x"}, and any other request yields the same inside
                        // "ErrorInfo".
                        if (null != command)
                            m_Events.Invoke(command, bSymbolRequest? GetErrorSymbolData(hre) : GetErrorData(hre));
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log("!!!SendRequest error " + ex.Message);
                        if (null != command)
                            m_Events.Invoke(command, bSymbolRequest ? GetErrorSymbolData(ex) : GetErrorData(ex));
                        return;
                    }

                }
            }
        }
        /// <summary>
        /// Sends one GET, passes its body to command, and follows the __next link until none
        /// remains, then sends the finish sentinel. With reqs, several batches share one sentinel:
        /// it is sent only when the last registered batch completes.
        /// </summary>
        public static async void MakeSequenceHttpRequests(
            string requestString, 
            Action<string> command = null, 
            Int64 num = 0, 
            Dictionary<Int64, Int64> reqs = null)
        {
            if (CheckHttpCreated())
            {
                var uri = new Uri(requestString);
                using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
                {
                    SetRequestHeaders(request.Headers);
                    string responseString = "";
                    try
                    {
                        // Registration runs before the first await, so the batch is in the pending
                        // set before control returns to the caller.
                        if (null != reqs)
                            reqs[num] = num;
                        HttpResponseMessage msg = await httpClient.SendAsync(request);
                        var str = await msg.Content.ReadAsStringAsync();
                        responseString = str.ToString();
                        // Instrument replies are not logged, since they can be very large.
                        if (!requestString.Contains("/instruments"))
                            Log("HttpGetRequest requestString= " + requestString + " response= " + responseString);
                        // Each page body goes to command as soon as it arrives. On an exception
                        // responseString stays empty, and no further page or sentinel follows from
                        // it.
                        if (null != command)
                            m_Events.Invoke(command, responseString);
                    }
                    catch (Exception ex)
                    {
                    }
                    JavaScriptSerializer oJSS = new JavaScriptSerializer();
                    try
                    {
                        // Only the __next field is read, so any paged reply shape works here.
                        RequestNextData nextData = oJSS.Deserialize<RequestNextData>(responseString);
                        if (null != nextData && null != nextData.__next)
                        {
                            if (nextData.__next.Length > 0)
                            {
                                // The follow-up page call omits num and reqs, so that chain sends
                                // its own sentinel when it reaches a page without a next link.
                                MakeSequenceHttpRequests(nextData.__next, command);
                                return;
                            }
                            else
                            {
                                // An empty __next is handled like a missing one: the batch is
                                // removed and the sentinel sent if none remain.
                                bool bFinished = false;
                                if (null != reqs)
                                {
                                    reqs.Remove(num);
                                    // For example, with batches 1, 2 and 3 pending, finishing 1
                                    // and 2 sends nothing; finishing 3 empties the set and sends
                                    // the sentinel.
                                    bFinished = reqs.Count == 0;
                                }
                                else bFinished = true;

                                if (null != command && bFinished)
                                    m_Events.Invoke(command, GetFinishStatus());
                            }
                        }
                        else
                        {
                            bool bFinished = false;
                            if (null != reqs)
                            {
                                reqs.Remove(num);
                                bFinished = reqs.Count == 0;
                            }
                            else bFinished = true;

                            if (null != command && bFinished)
                                m_Events.Invoke(command, GetFinishStatus());
                        }
                        return;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Base class to make async Post Request
        /// </summary>
        private static async void PostRequest(string requestString, string postData, Action<string> command = null)
        {
            if (CheckHttpCreated())
            {

                var uri = new Uri(requestString);
                using (var request = new HttpRequestMessage(new HttpMethod("POST"), uri))
                {
                    SetRequestHeaders(request.Headers);
                    request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                    try
                    {
                        HttpResponseMessage msg = await httpClient.SendAsync(request);
                        var responseString = await msg.Content.ReadAsStringAsync();
                        String message = responseString.ToString();
                        Log("HttpPostRequest= requestString= " + requestString + " response= " + message);
                        if (null != command)
                            m_Events.Invoke(command, responseString.ToString());
                        return;
                    }
                    catch (HttpRequestException hre)
                    {
                        Log("!!!PostRequest error " + hre.Message);
                        if (null != command)
                            m_Events.Invoke(command, GetErrorData(hre));
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log("!!!PostRequest error " + ex.Message);
                        if (null != command)
                            m_Events.Invoke(command, GetErrorData(ex));
                        return;
                    }

                }
            }
        }
        /// <summary>
        /// Sends the JSON body as a PATCH on the 40-second client; the ID parameter is not used in
        /// the request.
        /// </summary>
        private static async void PatchRequest(string ID,string requestString, string postData, Action<string> command = null)
        {
            if (CheckHttpCreated())
            {

                var uri = new Uri(requestString);
                // The method is built from a string because HttpMethod in .NET Framework has no
                // Patch property.
                using (var request = new HttpRequestMessage(new HttpMethod("PATCH"), uri))
                {
                    SetRequestHeaders(request.Headers);
                    request.Content = new StringContent(postData, Encoding.UTF8, "application/json");
                    try
                    {
                        HttpResponseMessage msg = await httpClient.SendAsync(request);
                        var responseString = await msg.Content.ReadAsStringAsync();
                        String message = responseString.ToString();
                        Log("HttpPatchRequest= requestString= " + requestString + " response= " + message);
                        if (null != command)
                            m_Events.Invoke(command, responseString.ToString());
                        return;
                    }
                    catch (HttpRequestException hre)
                    {
                        Log("!!!PatchRequest error " + hre.Message);
                        if (null != command)
                            m_Events.Invoke(command, GetErrorData(hre));
                        return;
                    }
                    catch (Exception ex)
                    {
                        Log("!!!PatchRequest error " + ex.Message);
                        if (null != command)
                            m_Events.Invoke(command, GetErrorData(ex));
                        return;
                    }

                }
            }
        }
        /// <summary>
        /// Blocking request that reports 401 and 429 through ref flags and returns the server's
        /// error body on failure, unlike the InfoRequestStatus overload, which returns "".
        /// </summary>
        private static string MakeRequestWithErrors(
            string requestString, 
            string Host, 
            string method, 
            string postData, 
            ref bool unauth, 
            ref bool tooManyReqs, 
            int timeout = 40000)
        {
            unauth = false;
            tooManyReqs = false;
            // Backoff: after a 429 at 10:00:00, every call before 10:02:00 returns "" with
            // tooManyReqs set and sends nothing.
            if (lastTooManyRequestsTime.AddMinutes(2) > DateTime.Now)
            {
                tooManyReqs = true;
                Log("MakeRequestWithErrors SKIP!!!! requestString= " + requestString + " method= " + method + " postData= " + postData);
                return "";
            }
            string responseString = "";
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(requestString);
                Set_HTTP_Header(ref webRequest);
                // Host is empty in all calls here, so the URL's host is used; a null Host would
                // throw.
                if (Host.Length > 0)
                    webRequest.Host = Host;
                webRequest.Method = method;
                webRequest.Timeout = timeout;
                // A body is written for POST and PATCH, and for PUT only when data is given; GET
                // and DELETE never carry one.
                if ("POST" == method || ("PATCH" == method) || ("PUT" == method && null != postData))
                {

                    var oByte = Encoding.UTF8.GetBytes(postData);
                    webRequest.ContentType = "application/json";
                    // ContentLength must be set before GetRequestStream; the byte count is used
                    // because UTF-8 characters can take more than one byte.
                    webRequest.ContentLength = oByte.Length;
                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(oByte, 0, oByte.Length);
                        requestStream.Close();
                    }
                }

                using (WebResponse response = webRequest.GetResponse())
                {
                    using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                    {
                        responseString = stream.ReadToEnd().Trim();
                        response.Close();
                        stream.Close();
                    }
                }
            }
            catch (WebException e)
            {
                Log("!!!!WebException");
                if (null != e.Message)
                {
                    Log("!!!!WebException Message= " + e.Message + " req= " + requestString);
                }

                if (null != e.Response)
                {
                    Log("!!!!!WebException Message= " + e.Message + " req= " + requestString);
                    // HttpWebRequest puts the status code in parentheses in the exception message,
                    // so codes are matched by substring.
                    if (e.Message.Contains("(429)"))
                    {
                        tooManyReqs = true;
                        lastTooManyRequestsTime = DateTime.Now;
                    }
                    if (e.Message.Contains("(401)"))
                        unauth = true;
                    if (e.Message.Contains("(409)"))
                    {
                        // A 409 only pauses this thread for one second before the error body is
                        // returned; no retry is made.
                        System.Threading.Thread.Sleep(1000);
                    }
                }
                // The raw error body is returned, or "" when no response arrived.
                responseString = GetErrorData(e);
            }
            catch (Exception ex)
            {
                Log("!!!!Exception");
                // Non-web failures become an ErrorInfo JSON object built from the exception
                // message.
                responseString = GetErrorData(ex);
            }
            return responseString;
        }

        /// <summary>
        /// Blocking request that returns the trimmed body on success and "" on every failure. The
        /// status fields tell callers why: 429, 401, 404 or timeout.
        /// </summary>
        private static string MakeRequest(
            string requestString, 
            string Host, 
            string method, 
            string postData,
            ref InfoRequestStatus status, 
            int timeout = 40000)
        {
            // Reset clears flags from any earlier use of the same status object before this call
            // sets them.
            status.Reset();
            if (lastTooManyRequestsTime.AddMinutes(2) > DateTime.Now)
            {
                status.tooManyReqs = true;
                Log("MakeRequest SKIP!!!! requestString= " + requestString + " method= " + method);
                return "";
            }
            string responseString = "";
            
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(requestString);
                Set_HTTP_Header(ref webRequest);
                if (Host.Length > 0)
                    webRequest.Host = Host;
                // KeepAlive lets repeated blocking calls reuse the connection.
                webRequest.KeepAlive = true;
                webRequest.Method = method;
                webRequest.Timeout = timeout;
                if ("POST" == method || ("PATCH" == method) || ("PUT" == method && null != postData))
                {

                    var oByte = Encoding.UTF8.GetBytes(postData);
                    webRequest.ContentType = "application/json";
                    webRequest.ContentLength = oByte.Length;
                    using (Stream requestStream = webRequest.GetRequestStream())
                    {
                        requestStream.Write(oByte, 0, oByte.Length);
                        requestStream.Close();
                    }
                }

                using (WebResponse response = webRequest.GetResponse())
                {
                    using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                    {
                        responseString = stream.ReadToEnd().Trim();
                        response.Close();
                        stream.Close();
                    }
                }
            }
            catch (WebException e)
            {
                Log("!!!!WebException");
                // The timeout flag is set even when no response arrived, which is the usual case
                // for a timeout.
                if (WebExceptionStatus.Timeout == e.Status)
                {
                    status.reqTimeouted = true;
                }
                if (null != e.Message)
                {
                    Log("!!!!WebException Message= " + e.Message + " req= " + requestString + " status= " + e.Status);
                }

                if (null != e.Response)
                {
                    Log("!!!!!WebException Message= " + e.Message + " req= " + requestString + " status= " + e.Status);
                    if (e.Message.Contains("(429)"))
                    {
                        status.tooManyReqs = true;
                        lastTooManyRequestsTime = DateTime.Now;
                    }
                    if (e.Message.Contains("(401)"))
                        status.unauth = true;
                    // 404 sets notFounded, which GetInstrumentInfo callers can use to tell an
                    // unknown instrument from other failures.
                    if (e.Message.Contains("(404)"))
                        status.notFounded = true;
                    // The else belongs to the 409 test, so every other error response, including
                    // 401, 404 and 429, is also reported through SendWebError.
                    if (e.Message.Contains("(409)"))
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                        
                    else 
                        SendWebError(e, requestString, method);
                }
            }
            catch (Exception ex)
            {
                // Other exceptions are only logged; status stays as reset, so callers see ""
                // without a reason flag.
                Log("!!!!Exception");
            }
            return responseString;
        }

        /// <summary>
        /// Records the completion time in UTC, matching the UtcNow comparison in
        /// CheckTimeotedHTRequests; before the first history subscription nothing is stored.
        /// </summary>
        public void AddCompletedHTReq(Int32 id)
        {
            if (null != htCompletedRequests)
                htCompletedRequests[id] = DateTime.UtcNow;

        }

        private static bool IsValidUic(string uic)
        {
            // Only the empty string is rejected; any other text, including a trailing '#', passes.
            if ("" == uic)
                return false;
            return true;
        }

        /// <summary>
        /// Helper for customer specified string "&lt;description&gt;,&lt;type&gt;,&lt;uic&gt;,&lt;forward date&gt;"
        /// </summary>
        /// <param name="strContract"></param>
        /// <param name="AssetType"></param>
        /// <param name="Uic"></param>
        /// <param name="ForwardDate"></param>
        /// <returns>true if strContract matches specified format</returns>
		public static bool ParseSymbolName(string strContract, ref string AssetType, ref string Uic, ref string ForwardDate)
		{
            // For example, "Desc,FXSPOT,123" splits into three parts and gives AssetType "FxSpot",
            // Uic "123" and ForwardDate "". The description part is ignored.
            string[] contract = strContract.Split(',');
			if (contract.Length >= 3)
			{
				// The asset type is normalized from upper case; unknown spellings pass through
				// unchanged.
				AssetType = NormAssetType(contract[1]);
				Uic = contract[2];
				ForwardDate = contract.Length >= 4 ? contract[3] : "";
                // The ref values are assigned even when false is returned, so callers should not
                // use them after a failure.
                return AssetType.Length > 0 && IsValidUic(Uic);
			}
			else
			{
				return false;
			}
		}
        //Creating HTTP clients
        private static bool CheckHttpCreated()
        {

            // Clients are created lazily on first use and then kept for the life of the process.
            if (null == httpClient)
            {
                _cookieContainer = new CookieContainer();

                // Both clients accept gzip and deflate replies and send default credentials;
                // cookies set by the server are kept per client.
                httpClient = new HttpClient(new HttpClientHandler
                {
                    CookieContainer = _cookieContainer,
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    UseDefaultCredentials = true
                });
                httpClient.Timeout = new TimeSpan(0, 0, 40);
            }
            if (null == httpSubscrClient)
            {
                // The second client gets its own container, and _cookieContainer now refers to it,
                // so the two clients do not share cookies.
                _cookieContainer = new CookieContainer();

                httpSubscrClient = new HttpClient(new HttpClientHandler
                {
                    CookieContainer = _cookieContainer,
                    AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate,
                    UseDefaultCredentials = true
                }); 
                // The short timeout limits how long a subscription or cancellation on this client
                // can hang.
                httpSubscrClient.Timeout = new TimeSpan(0, 0, 5);
            }
            // After the first successful call both clients exist, so this returns true;
            // construction failures throw instead of returning false.
            return ((null != httpClient) && (null != httpSubscrClient));
        }
        //Quering incrementing REFID
        private static string GetNextRefID(string Prefix)
        {
            // The counter is advanced before use. For example, RefID 1000 with prefix "RT" gives
            // "RT1001".
            RefID++;
            string sRefID = Prefix + RefID.ToString();
            return sRefID;
        }
        /// <summary>
        /// Reads the error body of a failed response and, if it parses with an errorMessage, sends
        /// one line with method, message, URL and exception text to the error callback.
        /// </summary>
        private static void SendWebError(WebException err, string requestString, string method)
        {
            // ASCII decoding turns any non-ASCII character in the body into '?'.
            System.Text.Encoding enc = System.Text.Encoding.ASCII;
            using (StreamReader sr = new StreamReader(err.Response.GetResponseStream(), enc))
            {
                var txt = sr.ReadToEnd();
                if (null != txt)
                {
                    JavaScriptSerializer oJSS = new JavaScriptSerializer();
                    try
                    {
                        // Bodies that do not parse or lack errorMessage are dropped silently.
                        Communications.RequestError_v2 oError = oJSS.Deserialize<Communications.RequestError_v2>(txt);
                        if (null != oError && null != oError.errorMessage)
                        {
                            SendError("MakeRequest (" + method + ") WebException : ; Message= \"" + oError.errorMessage + "\"; requestString= \"" + requestString + "\"; msg= \"" + (null != err.Message ? err.Message : "") + "\"");
                        }
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Returns the errorMessage from a failed response, or "" when there is no response or no
        /// message. Parse exceptions propagate to the caller.
        /// </summary>
        public static string GetWebErrorText(WebException err)
        {
            string str = "";
            System.Text.Encoding enc = System.Text.Encoding.ASCII;
            if (err.Response == null)
                return "";
            using (StreamReader stream = new StreamReader(err.Response.GetResponseStream(), enc))
            {
                var txt = stream.ReadToEnd();
                if (null != txt)
                {
                    JavaScriptSerializer oJSS = new JavaScriptSerializer();
                    Communications.RequestError_v2 oError = oJSS.Deserialize<Communications.RequestError_v2>(txt);
                    if (null != oError && null != oError.errorMessage)
                    {
                        str = oError.errorMessage;
                    }
                }
            }
            return str;
        }
        private static string GetErrorData(HttpRequestException e)
        {
            // For the message "timeout" this returns {"ErrorInfo" : {"ErrorCode" : 0, "Message" :
            // "timeout"}}; the message is inserted as is.
            return "{\"ErrorInfo\" : {\"ErrorCode\" : 0, \"Message\" : \"" + e.Message + "\"}}";
        }
        private static string GetErrorData(Exception e)
        {
            return "{\"ErrorInfo\" : {\"ErrorCode\" : 0, \"Message\" : \"" + e.Message + "\"}}";
        }
        private static string GetErrorSymbolData(HttpRequestException e)
        {
            // Same as GetErrorData without the ErrorInfo wrapper, the shape SendRequest uses for
            // chart requests.
            return "{\"ErrorCode\" : 0, \"Message\" : \"" + e.Message + "\"}";
        }
        private static string GetErrorSymbolData(Exception e)
        {
            return "{\"ErrorCode\" : 0, \"Message\" : \"" + e.Message + "\"}";
        }
        /// <summary>
        /// Returns the raw error body; no parsing is attempted.
        /// </summary>
        private static string GetErrorData(WebException err)
        {
            if (null == err.Response)
                return "";
            try
            {
                using (StreamReader stream = new StreamReader(err.Response.GetResponseStream()))
                {
                    return stream.ReadToEnd();
                }
            }
            catch(Exception ex)
            {
                return "";
            }
        }
        //Subscribes callbacks
        public Int32 SubscribeErrors(ErrorCallback callback)
        {
            // Stored in a static field, so the last call on any instance decides where errors go
            // for all of them.
            errCallback = callback;
            return RES_OK;
        }

        public Int32 SubscribeLogs(LogCallback callback)
        {
            // Stored in a static field, so the last call on any instance decides where all log
            // text goes.
            logCallback = callback;
            return RES_OK;
        }

        /// <summary>
        /// Norm upper-case asset types to the API spelling
        /// </summary>
        /// <param name="AssetType"></param>
        /// <returns></returns>
        private static string NormAssetType(string AssetType)
        {
            // Only exact upper-case spellings are mapped; "Fxspot", for instance, is returned
            // unchanged.
            switch (AssetType)
            {
                case "CONTRACTFUTURES": return "ContractFutures";
                case "STOCK": return "Stock";
                case "BOND": return "Bond";
                case "FXSPOT": return "FxSpot";
                case "FXFORWARDS": return "FxForwards";
                case "CFDONFUTURES": return "CfdOnFutures";
                case "CFDONINDEX": return "CfdOnIndex";
                case "CFDONSTOCK": return "CfdOnStock";
            }
            return AssetType;
        }
        private static void SendError(WebException e)
        {
            // Every error is reported with code -1.
            if (null != errCallback)
                errCallback(-1, e.Message);
        }
        private static void SendError(Exception e)
        {
            if (null != errCallback)
                errCallback(-1, e.Message);
        }
        private static void SendError(string e)
        {
            if (null != errCallback)
                errCallback(-1, e);
        }
        public static void Log(string txt)
        {
            // Log text is discarded when no log callback is set.
            if (null != logCallback)
                logCallback(txt);
        }
        public static void Log(string method, WebException e)
        {
            if (null != e)
            {
                // GetWebErrorText reads the response stream, so this should not run after that
                // stream was already consumed.
                Log(method + " WebException Status= " + e.Status.ToString() + " Message= " + (null != e.Message ? e.Message : "") + " errText= " + GetWebErrorText(e));
            }
        }
        public static void Log(string method, Exception e)
        {
            if (null != e)
                Log(method + " Exception Message= " + (null != e.Message ? e.Message : ""));
        }

        #region Internal properties methods
        private const string _webSocketAuthorizationUrl_SIM = "https://streaming.saxobank.com/sim/openapi/streamingws/authorize";
        private const string _webSocketAuthorizationUrl_LIVE = "https://streaming.saxobank.com/openapi/streamingws/authorize";

        public static string GetContextID()
        {
            // The "MC_" prefix plus the per-process number gives, for example, "MC_123456".
            return "MC_" + _contextId;
        }

        public static string GetTradingServerURL()
        {
            // bDemoMode selects the simulation server; otherwise live URLs are used.
            if (bDemoMode)
                return s_apiServer;
            return s_apiRealServer;
        }
        public static string GetFinishStatus()
        {
            return FINISH_STATUS;
        }

        private static string GetDateStr(DateTime dt)
        {
            // Parts are joined by hand because ':' in a custom format string is replaced by the
            // culture's time separator. Here the colons are also URL-escaped, so 14:05:09 becomes
            // T14%3A05%3A09.
            return dt.ToString("yyyy-MM-dd") + "T" + dt.ToString("HH") + "%3A" + dt.ToString("mm") + "%3A" + dt.ToString("ss");
        }
        internal static string GetReqDateStr(DateTime dt)
        {
            // Same layout with literal colons, for JSON bodies; no time-zone suffix is added.
            return dt.ToString("yyyy-MM-dd") + "T" + dt.ToString("HH") + ":" + dt.ToString("mm") + ":" + dt.ToString("ss");
        }
        internal static string GetExpiryTimeStr(DateTime dt)
        {
            // Minute precision only; seconds are dropped.
            return dt.ToString("yyyy-MM-dd") + "T" + dt.ToString("HH") + ":" + dt.ToString("mm");
        }

        #endregion
    }
}
