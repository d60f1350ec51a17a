// The base class and the data types of Rest20 that no part holds, written from Rest20's use of
// them. The data types mirror the JSON of the broker's Open API replies (property names as sent).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http.Headers;

namespace RestApi20
{
    /// <summary>
    /// Callbacks through which the API reports log text, errors with a numeric code, and history
    /// results.
    /// </summary>
    public delegate void LogCallback(string message);
    public delegate void ErrorCallback(int code, string message);
    /// <summary>
    /// Delivers the bars of the request numbered id together with whether it ended Complete or
    /// Aborted.
    /// </summary>
    public delegate void HistoryCallback(int id, RestApi20.DataTypes.ChartRec_v1[] data, EHistoryRequestStatus status);

    /// <summary>
    /// Complete is 0 and Aborted is 1.
    /// </summary>
    public enum EHistoryRequestStatus { Complete, Aborted }

    /// <summary>
    /// The session shared by every request: the gateway (simulation or live) and the OAuth access
    /// token sent as the bearer of each request.
    /// </summary>
    public class RestBase
    {
        /// <summary>True for the simulation gateway.</summary>
        public static bool bDemoMode = true;

        /// <summary>Set by the API client after sign-in and on each token refresh.</summary>
        public static string AccessToken = "";

        /// <summary>
        /// Used with HttpClient requests; reads AccessToken at each call, so a refreshed token
        /// applies to every request built after the refresh. Accept.Add appends, so calling this
        /// twice on one header set adds a second JSON entry.
        /// </summary>
        protected static void SetRequestHeaders(HttpRequestHeaders headers)
        {
            headers.Authorization = new AuthenticationHeaderValue("BEARER", AccessToken);
            headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        /// <summary>
        /// The HttpWebRequest counterpart of SetRequestHeaders: it sends the same bearer token and
        /// JSON accept type, written into the request's header collection and replacing any earlier
        /// Authorization value.
        /// </summary>
        protected static void Set_HTTP_Header(ref HttpWebRequest request)
        {
            request.Headers[HttpRequestHeader.Authorization] = "BEARER " + AccessToken;
            request.Accept = "application/json";
        }
    }
}

namespace RestApi20.DataTypes
{
    /// <summary>The outcome flags of one blocking request; Reset clears them for reuse.</summary>
    public class InfoRequestStatus
    {
        /// <summary>
        /// Each flag marks one way the last request failed; they are independent, so several may be
        /// set at once.
        /// </summary>
        public bool tooManyReqs, reqTimeouted, unauth, notFounded;

        public void Reset() { tooManyReqs = reqTimeouted = unauth = notFounded = false; }

        /// <summary>
        /// True only when none of the four flags is set, so it is true right after Reset.
        /// </summary>
        public bool IsOK() { return !tooManyReqs && !reqTimeouted && !unauth && !notFounded; }
    }

    /// <summary>
    /// Property names match the JSON fields; the plain Open to Close set comes with separate Ask
    /// and Bid sets of the same four prices.
    /// </summary>
    public class ChartRec_v1
    {
        public DateTime Time { get; set; }
        public double Open { get; set; }
        public double High { get; set; }
        public double Low { get; set; }
        public double Close { get; set; }
        public double OpenAsk { get; set; }
        public double HighAsk { get; set; }
        public double LowAsk { get; set; }
        public double CloseAsk { get; set; }
        public double OpenBid { get; set; }
        public double HighBid { get; set; }
        public double LowBid { get; set; }
        public double CloseBid { get; set; }
        public double Volume { get; set; }
    }

    public class ChartUpdate_v1
    {
        public ChartRec_v1[] Data { get; set; }
    }

    public class AccountKeyRec_v1
    {
        public string AccountKey { get; set; }
        public string AccountId { get; set; }
        public string Currency { get; set; }
    }

    public class AccountList_v1
    {
        public AccountKeyRec_v1[] Data { get; set; }
    }

    public class AccountDetailsInfo_v1
    {
        public string AccountKey { get; set; }
        public string AccountId { get; set; }
        public string AccountType { get; set; }
        public string ClientKey { get; set; }
        public string Currency { get; set; }
        public bool Active { get; set; }
    }

    public class User_v1
    {
        public long ClientId { get; set; }
        public long UserId { get; set; }
        public string ClientKey { get; set; }
        public string UserKey { get; set; }
        public string Name { get; set; }
        public string Culture { get; set; }
        public string Language { get; set; }
    }

    public class Client_v1
    {
        /// <summary>
        /// ClientId is a string here but a long in User_v1, following the JSON that each reply
        /// sends.
        /// </summary>
        public string ClientId { get; set; }
        public string ClientKey { get; set; }
        public string DefaultAccountId { get; set; }
        public string DefaultAccountKey { get; set; }
        public string DefaultCurrency { get; set; }
        public string Name { get; set; }
        public string PositionNettingMode { get; set; }
    }

    public class OpenOrderRec_v1
    {
        public string OrderId { get; set; }
        public string AccountId { get; set; }
        public string AccountKey { get; set; }
        public string AssetType { get; set; }
        public long Uic { get; set; }
        public string BuySell { get; set; }
        public double Amount { get; set; }
        public double FilledAmount { get; set; }
        public double Price { get; set; }
        public string OpenOrderType { get; set; }
        public string Status { get; set; }
        public string Duration { get; set; }
    }

    public class OpenOrderSnapshot_v1
    {
        public OpenOrderRec_v1[] Data { get; set; }
    }

    public class Instrument_v1
    {
        public long Uic { get; set; }
        public string AssetType { get; set; }
        public string Symbol { get; set; }
        public string Description { get; set; }
        public string CurrencyCode { get; set; }
        public string ExchangeId { get; set; }
        public double TickSize { get; set; }
        public int Decimals { get; set; }
        public double ContractSize { get; set; }
        public double MinimumTradeSize { get; set; }
        /// <summary>
        /// ExpiryDate stays a string, so any parsing to a date is left to the reader.
        /// </summary>
        public string ExpiryDate { get; set; }
    }

    public class CountOfRecordsData
    {
        /// <summary>
        /// The double underscore is part of the JSON field name; renaming the property breaks its
        /// mapping.
        /// </summary>
        public int __count { get; set; }
    }

    public class RequestNextData
    {
        /// <summary>
        /// Picks only the __next field out of a reply; InstrumentListData reads it together with
        /// the page's records.
        /// </summary>
        public string __next { get; set; }
    }

    public class InstrumentListRec
    {
        public long Identifier { get; set; }
        public string AssetType { get; set; }
        public string Symbol { get; set; }
        public string Description { get; set; }
        public string ExchangeId { get; set; }
        public string CurrencyCode { get; set; }
    }

    public class InstrumentListData
    {
        public List<InstrumentListRec> Data { get; set; }
        public string __next { get; set; }
    }
}

namespace RestApi20.Communications
{
    /// <summary>An error body at the top level, as chart replies carry it.</summary>
    public class DataErrorInfo_v2
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class OrderErrorInfo_v2
    {
        public string ErrorCode { get; set; }
        public string Message { get; set; }
    }

    public class RequestError_v2
    {
        /// <summary>
        /// Unlike the two classes above, these names start in lower case, matching a different
        /// error body.
        /// </summary>
        public string errorCode { get; set; }
        public string errorMessage { get; set; }
    }
}
