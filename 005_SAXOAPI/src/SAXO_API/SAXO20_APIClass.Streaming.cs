/*
 * Handles the streaming side of the API client: it cancels and resets subscriptions, parses
 * WebSocket payloads into order, balance, position and closed-position updates, and reacts to
 * disconnect control messages. A reset unsubscribes the old reference ID, waits until the
 * unsubscribe completes and records the ID in CancelledSubscr. It then subscribes again under the
 * account key looked up from the stored account ID. Cancellation is routed by the letters in front
 * of the first digit of a reference ID. A balance update that changes the intraday netting mode
 * clears the cached positions and placed-order contracts and resets every subscription.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using WebSocketSharp;
using System.Text;
using RestApi20.Communications;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SAXO_API
{
    public sealed partial class SAXO20_APIClass : ITS_APIInterface
    {
        /// <summary>
        /// The numeric values are set explicitly, so casting between this enum and int gives these
        /// fixed codes.
        /// </summary>
        public enum ChanelStreamType
        {
            None = 0,
            ticker = 1,
            trades = 2,
            book = 3,
            candles = 4
        }
        /// <summary>
        /// Static, so one value is shared by every instance of the class; new DateTime() starts it
        /// at DateTime.MinValue.
        /// </summary>
        private static DateTime AccessTokenUpdateTime = new DateTime();
        private static long AuthErrCount = 0;
        private static int numHTReq = 0;
        private static string LOGGING_LEVEL = "LogLevel";
        private static int timer_n = 0;
        private static bool bInTimer = false;
        public enum LogLevel
        {
            All = 0,
            NoRT = 1
        }

        /// <summary>
        /// Does nothing when AccountID is the empty string; a null AccountID still passes this
        /// test. The steps run in this order: unsubscribe, wait, mark as cancelled, resubscribe.
        /// </summary>
        private void On_BS_Resetsubscription(string rid, string AccountID)
        {
            if ("" != AccountID)
            {
                Log(string.Format("On_BS_Resetsubscription {0} {1}", rid, AccountID));
                UnsubscribeBalancesEvents(rid);
                // Waiting here keeps the new subscription from being made while the old reference
                // ID is still present in BalanceRefSubscr.
                WaitForUnsubscribed(rid, BalanceRefSubscr);
                CancelledSubscr[rid] = "";
                string AccountKey = GetAccountNameByID(AccountID);
                Log(string.Format("On_BS_Resetsubscription {0}", AccountKey));
                // An empty account key means the lookup found no account, so the balance stream is
                // left unsubscribed.
                if ("" != AccountKey)
                {
                    SubscribeBalanceEvents(client_info.ClientKey, AccountKey, AccountID);
                }
            }
        }
        /// <summary>
        /// Finds the account ID that was stored for this reference ID; a reference ID that is not
        /// in PositionRefSubscr is only logged.
        /// </summary>
        private void On_PS_Resetsubscription(string rid)
        {
            Log(string.Format("PS_Resetsubscription {0}", rid));
            if (PositionRefSubscr.ContainsKey(rid))
            {
                string AccountID = PositionRefSubscr[rid];
                On_PS_Resetsubscription(rid, AccountID);
            }
        }
        /// <summary>
        /// Unlike the balance reset, this overload has no empty-AccountID guard, so it always
        /// unsubscribes and waits before it tries the account lookup.
        /// </summary>
        private void On_PS_Resetsubscription(string rid, string AccountID)
        {
            Log(string.Format("On_PS_Resetsubscription {0} {1}", rid, AccountID));
            UnsubscribePositionEvents(rid);
            WaitForUnsubscribed(rid, PositionRefSubscr);
            CancelledSubscr[rid] = "";
            string AccountKey = GetAccountNameByID(AccountID);
            Log(string.Format("On_PS_Resetsubscription {0}", AccountKey));
            if ("" != AccountKey)
            {
                SubscribePositionEvents(client_info.ClientKey, AccountKey, AccountID);
            }
        }
        /// <summary>
        /// Same lookup as the position reset, but it uses the closed-position map.
        /// </summary>
        private void On_CPS_Resetsubscription(string rid)
        {
            Log(string.Format("CPS_Resetsubscription {0}", rid));
            if (ClosedPositionRefSubscr.ContainsKey(rid))
            {
                string AccountID = ClosedPositionRefSubscr[rid];
                On_CPS_Resetsubscription(rid, AccountID);
            }
        }
        /// <summary>
        /// Same unsubscribe, wait, mark and resubscribe sequence as the position reset, applied to
        /// closed-position events.
        /// </summary>
        private void On_CPS_Resetsubscription(string rid, string AccountID)
        {
            Log(string.Format("On_CPS_Resetsubscription {0} {1}", rid, AccountID));
            UnsubscribeClosedPositionEvents(rid);
            WaitForUnsubscribed(rid, ClosedPositionRefSubscr);
            CancelledSubscr[rid] = "";
            string AccountKey = GetAccountNameByID(AccountID);
            Log(string.Format("On_CPS_Resetsubscription {0}", AccountKey));
            if ("" != AccountKey)
            {
                SubscribeClosedPositionEvents(client_info.ClientKey, AccountKey, AccountID);
            }
        }
        /// <summary>
        /// Routes on GetRefIDPrefix, for example "CPS12" gives "CPS", so the closed-position case
        /// is kept apart from "PS". A prefix that matches no case does nothing. Exceptions are
        /// logged and not rethrown, so the END line is still written.
        /// </summary>
        private void CancelSubscription(string rid)
        {
            Log(string.Format("CancelSubscription {0}", rid));
            try
            {
                switch (GetRefIDPrefix(rid))
                {
                    case "RT":
                        On_RT_CancelSubscription(rid);
                        break;
                    case "IP":
                        On_IP_CancelSubscription(rid);
                        break;
                    case "AS":
                        On_AS_CancelSubscription(rid);
                        break;
                    case "OS":
                        On_OS_CancelSubscription(rid);
                        break;
                    case "BS":
                        On_BS_CancelSubscription(rid);
                        break;
                    case "PS":
                        On_PS_CancelSubscription(rid);
                        break;
                    case "CPS":
                        On_CPS_CancelSubscription(rid);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log("CancelSubscription", ex);
            }
            Log(string.Format("CancelSubscription {0} END", rid));
        }
        /// <summary>
        /// Holds the trade-price reference ID; a new instance starts with an empty ID, so
        /// IsSubscribed is false until an ID is assigned.
        /// </summary>
        class CRTSubscrInfo
        {
            public string tradePricesSubscrRefID;
            public CRTSubscrInfo()
            {
                tradePricesSubscrRefID = "";
            }
            public bool IsSubscribed()
            {
                return 0 < tradePricesSubscrRefID.Length;
            }
        }
        private void On_RT_CancelSubscription(string rid)
        {
            _UnsubscribeREFID_RT(rid);
        }
        private void On_IP_CancelSubscription(string rid)
        {
            Unsubscribe_InfoPricesRT(rid);
        }
        private void On_AS_CancelSubscription(string rid)
        {
            UnsubscribeAccountEvents(rid);
        }
        private void On_OS_CancelSubscription(string rid)
        {
            UnsubscribeOpenOrdersEvents(rid);
        }
        private void On_BS_CancelSubscription(string rid)
        {
            UnsubscribeBalancesEvents(rid);
        }
        private void On_PS_CancelSubscription(string rid)
        {
            UnsubscribePositionEvents(rid);
        }
        private void On_CPS_CancelSubscription(string rid)
        {
            UnsubscribeClosedPositionEvents(rid);
        }
        /// <summary>
        /// First reports the disconnect through OnError, if a handler is attached. Then it
        /// refreshes the token, drops all subscriptions and closes the socket, in that order.
        /// </summary>
        private void OnDisconnectControlMessageCallBack(WebSocketMessage webSocketMessage)
        {
            string s = string.Format("MessageId= {0} - Disconnect control message received.",
                webSocketMessage.MessageId);
            Log(s);
            if (OnError != null)
            {
                OnError(s);
            }

            DoRefreshToken();
            UnsubscribeAll();
            Close();

            Log("Disconnect finish.");
        }
        /// <summary>
        /// Collects characters up to the first digit: "RT5" gives "RT", a string with no digits
        /// comes back whole, and one that starts with a digit gives "". A null rid throws on
        /// rid.Length.
        /// </summary>
        private static string GetRefIDPrefix(string rid)
        {
            string prefix = "";
            for (int i=0; i< rid.Length; i++)
            {
                if(Char.IsDigit(rid[i]))
                {                    
                    break;
                }
                prefix += rid[i];
            }
            return prefix;
        }
        #region WSS Events
        /// <summary>
        /// The payload is a bare JSON array; wrapping it as {"Data": ...} lets it deserialize into
        /// the wrapper type's Data collection. Parse errors are not caught here and reach the
        /// caller.
        /// </summary>
        private void OnWSOpenOrderEvent(WebSocketMessage parsedMessage)
        {
            string responseString = Encoding.UTF8.GetString(parsedMessage.Payload);
            RestApi20.DataTypes.OpenOrderActivity_v1 parsedData = JsonConvert.DeserializeObject<RestApi20.DataTypes.OpenOrderActivity_v1>("{\"Data\": " + responseString + "}");
            if (null != parsedData && null != parsedData.Data)
            {
                foreach (RestApi20.DataTypes.OpenOrderActivityRec_v1 order in parsedData.Data)
                {
                    OnNewOrderState(order);
                }
            }
        }
        /// <summary>
        /// Only items whose ActivityType is "Orders" are passed on. An exception from one item is
        /// swallowed so that the remaining items are still processed.
        /// </summary>
        private void OnWSOrderEvent(WebSocketMessage parsedMessage)
        {
            string responseString = Encoding.UTF8.GetString(parsedMessage.Payload);
            RestApi20.DataTypes.TradingActivityUpdate_v1 parsedData = JsonConvert.DeserializeObject<RestApi20.DataTypes.TradingActivityUpdate_v1>("{\"Data\": " + responseString + "}");
            if (null != parsedData && null != parsedData.Data)
            {
                foreach (RestApi20.DataTypes.TradingActivityRec_v1 order in parsedData.Data)
                {
                    Log("TRADING_ACTIVITY!!!! AccountId= " + order.AccountId + " ActivityType= " + order.ActivityType);
                    try
                    {
                        if (order.ActivityType == "Orders")
                        {
                            OnNewOrderState(order);
                        }
                    }
                    catch (Exception)
                    {
                    }

                }
            }
        }

        /// <summary>
        /// Acts only on JSON objects whose reference ID is in BalanceRefSubscr. Any exception,
        /// including a parse error, is swallowed and the update is lost.
        /// </summary>
        private void OnWSBalanceEvent(WebSocketMessage parsedMessage)
        {
            try
            {
                string responseString = Encoding.UTF8.GetString(parsedMessage.Payload);

                Log("Balance!!!! " + responseString);
                JContainer jArr = JsonConvert.DeserializeObject(responseString) as JContainer;
                if (null != jArr && jArr.Type == JTokenType.Object)
                {
                    IDictionary<string, JToken> dictJson = jArr as IDictionary<string, JToken>;
                    if (null != dictJson && BalanceRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        if (dictJson.ContainsKey(BALANCE_CLOSED_POS_COUNT) || dictJson.ContainsKey(BALANCE_OPEN_POS_COUNT))
                        {
                            long vClosedPosCount = 0;
                            long vOpenPosCount = 0;
                            if (dictJson.ContainsKey(BALANCE_OPEN_POS_COUNT))
                            {
                                vOpenPosCount = GetLongValue(dictJson, BALANCE_OPEN_POS_COUNT);
                            }
                            // PrevClosedPosCount is overwritten before the comparison, so the next
                            // message is compared with this one.
                            if (dictJson.ContainsKey(BALANCE_CLOSED_POS_COUNT))
                            {
                                long iPrevCount = PrevClosedPosCount;
                                vClosedPosCount = GetLongValue(dictJson, BALANCE_CLOSED_POS_COUNT);
                                PrevClosedPosCount = vClosedPosCount;
                                // Client info is refreshed only when the closed-position count
                                // moves to or from zero. For example, 0 to 3 refreshes it, while 2
                                // to 5 or 4 to 4 does not.
                                if (0 == iPrevCount || 0 == vClosedPosCount)
                                {
                                    if (iPrevCount != vClosedPosCount)
                                    {
                                        bool bfIDMNeeded = IsIntradayNettingMode();
                                        UpdateClientInfo();
                                        // The netting mode is read before and after
                                        // UpdateClientInfo, so a mode change shows up as a
                                        // difference between the two reads.
                                        if (bfIDMNeeded != IsIntradayNettingMode())
                                        {                                            
                                            Log("!!!!!UpdateClientInfo IsIntradayNettingMode= "+ IsIntradayNettingMode()+" CLOSED_POS_COUNT= "+ vClosedPosCount+" OPEN_POS_COUNT= "+vOpenPosCount);
                                            PrevPositions.Clear();
                                            PlacedOrderContracts.Clear();
                                            OnResetALLSubscriptions();
                                            // Returns without raising OnAvgPositionChanged,
                                            // because every subscription is being rebuilt.
                                            return;
                                        }
                                    }                                    
                                }
                            }
                        }

                        // The contract is cleared, so the event describes the account balance and
                        // not one instrument.
                        TORLAFENAvgPositionChangedEvent refitem = BalanceRefSubscr[parsedMessage.ReferenceId];
                        refitem.m_Contract = "";
                        InitBalanceAccountInfo(refitem.m_Account, dictJson, ref refitem);
                        BalanceRefSubscr[parsedMessage.ReferenceId] = refitem;
                        // The alias is set only after the item is stored back under its reference
                        // ID, and the alias is what OnAvgPositionChanged receives.
                        refitem.m_Account = GetAccountAliasByID(refitem.m_Account);
                        if (OnAvgPositionChanged != null)
                        {
                            OnAvgPositionChanged(refitem);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Non-array payloads are ignored. Balances are recomputed after each position object, not
        /// once per message. An exception stops the remaining elements and is swallowed.
        /// </summary>
        private void OnWSPositionEvent(string RefID, WebSocketMessage parsedMessage)
        {
            try
            {
                JContainer jArr = JsonConvert.DeserializeObject(Encoding.UTF8.GetString(parsedMessage.Payload)) as JContainer;
                if (null != jArr && jArr.Type == JTokenType.Array)
                {
                    for (int i = 0; i < jArr.Count; i++)
                    {
                        IDictionary<string, JToken> dictJson = jArr[i] as IDictionary<string, JToken>;
                        if (null != dictJson)
                        {
                            UpdatePosInfo(RefID, dictJson);
                            UpdateBalances();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Logs the raw payload at most once per message, on the first object that contains
        /// POSITION_ID. Each object then updates the closed positions and the balances. Exceptions
        /// are swallowed.
        /// </summary>
        private void OnWSClosedPositionEvent(string RefID, WebSocketMessage parsedMessage)
        {
            try
            {
                string sjson = Encoding.UTF8.GetString(parsedMessage.Payload);
                JContainer jArr = JsonConvert.DeserializeObject(sjson) as JContainer;
                if (null != jArr && jArr.Type == JTokenType.Array)
                {
                    bool bFirstClosePos = false;
                    for (int i = 0; i < jArr.Count; i++)
                    {
                        IDictionary<string, JToken> dictJson = jArr[i] as IDictionary<string, JToken>;
                        if (null != dictJson)
                        {
                            if (false == bFirstClosePos)
                            {
                                if (dictJson.ContainsKey(POSITION_ID))
                                {
                                    bFirstClosePos = true;
                                    Log(parsedMessage.MessageId.ToString() + "  referenceId= " + parsedMessage.ReferenceId + " : " + sjson);
                                }
                            }
                            UpdateClosedPosInfo(RefID, dictJson);
                            UpdateBalances();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Closes only an open socket; a null or not-yet-open socket is left alone.
        /// </summary>
        private void Close()
        {
            if (null != wbs && wbs.ReadyState == WebSocketState.Open)
            {
                wbs.Close();
            }
        }
        /// <summary>
        /// Logs the open and forwards it to OnConnected when a handler is attached.
        /// </summary>
        private void wbs_OnOpen(object sender, EventArgs e)
        {
            Log("wbs_OnOpen");
            if (OnConnected != null)
            {
                OnConnected();
            }
        }
        #region WebSocket control message structure
        /// <summary>
        /// The handlers in this class decode Payload as UTF-8 JSON and use ReferenceId to match it
        /// with a subscription.
        /// </summary>
        public class WebSocketMessage
        {
            public long MessageId { get; set; }
            public string ReferenceId { get; set; }
            public int PayloadFormat { get; set; }
            public byte[] Payload { get; set; }
        }

        /// <summary>
        /// Each Heartbeat_v1 entry names an originating subscription reference ID and a reason.
        /// </summary>
        public class HeartbeatControlMessage
        {
            public string ReferenceId { get; set; }
            public Heartbeat_v1[] Heartbeats { get; set; }
        }

        public class Heartbeat_v1
        {
            public string OriginatingReferenceId { get; set; }
            public string Reason { get; set; }
        }

        /// <summary>
        /// TargetReferenceIds lists the subscription reference IDs that the reset message applies
        /// to.
        /// </summary>
        public class ResetSubscriptionsControlMessage
        {
            public string ReferenceId { get; set; }
            public string[] TargetReferenceIds { get; set; }
        }

        /// <summary>
        /// Carries only a reference ID; OnDisconnectControlMessageCallBack handles the disconnect
        /// itself.
        /// </summary>
        public class DisconnectControlMessage
        {
            public string ReferenceId { get; set; }
        }
        #endregion
        #endregion
    }
}
