/*
 * Connects the trading client to a streaming price and account service over a WebSocket, splits
 * each binary frame into messages and routes them by reference id to price, info-price, order,
 * position and balance handlers, and resolves contract names into instrument records. A timer
 * drives the housekeeping: OnTimedEvent calls ProcessDataOnTimer, which uses the tick counter
 * timer_n to space out history requests, token refresh, resubscription checks and the
 * heartbeat-based connection check. Heartbeat times are refreshed both by data messages and by
 * _heartbeat control messages, and CheckConnection reconnects when a tracked stream stays silent
 * for more than 60 seconds. Reset control messages tear down and resubscribe single or all
 * subscriptions, using ResetSubscr and CancelledSubscr to mark reference ids whose late data must
 * be dropped. WBSConnect sends the current access token, so it must run after authentication, and
 * it sets bLoginCompleted, which gates contract lookups and connection checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Security.Authentication;
using WebSocketSharp;
using System.Runtime.InteropServices;

using Newtonsoft.Json;

using RestApi20;
using RestApi20.DataTypes;


namespace SAXO_API
{
    public sealed partial class SAXO20_APIClass : ITS_APIInterface
    {
        /// <summary>
        /// Fills ContractData from an instrument record and returns true; returns false without
        /// touching it when Symbol is null, and also returns false if any step throws, such as a
        /// null Exchange or Format, in which case fields set before the throw stay written.
        /// </summary>
        private bool GetContrData(RestApi20.DataTypes.Instrument_v1 c, ref TORLAFENContractData ContractData)
        {
            if (null == c.Symbol) { return false; }
            try
            {
                // The full symbol is prefix + Symbol + postfix, while the base symbol drops only
                // the prefix, so both share the same postfix.
                string strPostfix = GetAssetPostfix(c);
                string strPrefix = GetAssetPrefix(c);
                ContractData.m_Symbol = strPrefix + c.Symbol + strPostfix; //"CME.ECLM123
                ContractData.m_BaseSymbol = c.Symbol + strPostfix;
                ContractData.m_Type = GetContrTypeByAssetType(c.AssetType);
                ContractData.m_Description = c.GetContractDescription();
                ContractData.m_ExpDate = c.GetExpiry();
                ContractData.m_ContrSize = c.GetPriceToContractFactor();
                ContractData.m_Exchange = GetMCExchangeName(c.Exchange.ExchangeId);

                // The price scale equals Format.Decimals except under "AllowDecimalPips", which
                // adds one digit; for example, Decimals 4 gives a scale of 5 under that format and
                // 4 otherwise, including when Format.Format is null.
                if (null == c.Format.Format)
                {
                    ContractData.m_PriceScale = c.Format.Decimals;
                }
                else if ("AllowDecimalPips" == c.Format.Format)
                {
                    ContractData.m_PriceScale = c.Format.Decimals + 1;
                }
                else
                {
                    ContractData.m_PriceScale = c.Format.Decimals;
                }

                // An explicit non-zero TickSize wins, then the scheme's default tick size when
                // IsNeedUseDefaultTickSize says so, and otherwise the tick is derived from the
                // decimals; for example, Decimals 2, OrderDecimals 2 and scale 2 give 100 / 100 /
                // 100 = 0.01.
                ContractData.m_TickSize = (0.0 != c.TickSize)
                    ? c.TickSize
                    : (c.IsNeedUseDefaultTickSize())
                        ? c.TickSizeScheme.DefaultTickSize
                        : Math.Pow(10, c.Format.Decimals) / Math.Pow(10, c.Format.OrderDecimals) / Math.Pow(10, ContractData.m_PriceScale);

                // These contracts carry no option data, so strike, put flag and id are always
                // reset to zero values.
                ContractData.m_Strike = 0.0f;
                ContractData.m_bPut = false;
                ContractData.m_ID = 0;
                
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Builds a JSON fragment naming the instrument; for asset type "Stock" and uic "211" it
        /// yields "AssetType": "Stock","Uic": 211, with the uic left unquoted so it reads as a
        /// number.
        /// </summary>
        private int GetSymbolInternalName(string strContract, ref string strInternalName) //_APICALL
        {
            int ret = 0;
            string strAssetType = "";
            string strUic = "";
            string strForwardDate = "";
            // Returns 1 only when the name parses; otherwise strInternalName keeps whatever value
            // the caller passed in and 0 is returned.
            if (Rest20.ParseSymbolName(strContract, ref strAssetType, ref strUic, ref strForwardDate))
            {
                strInternalName = "\"AssetType\": \"" + strAssetType + "\",\"Uic\": " + strUic;
                // Only forwards carry a delivery date, so the ForwardDate member is added for
                // "FxForwards" alone.
                if ("FxForwards" == strAssetType)
                {
                    strInternalName += ",\"ForwardDate\": \"" + strForwardDate + "\"";
                }
                ret = 1;
            }
            return ret;
        }

        private int GetSymbolDisplayName(string strInternalName, ref string strContract)  //_APICALL
        {
            return 0;   
        }

        /// <summary>
        /// Reports readiness through events rather than the return value, which is 1 whenever the
        /// login has completed and 0 before it.
        /// </summary>
        public int IsContractReady(string strContract) //_APICALL
        {
            if (false == bLoginCompleted) return 0;

            InfoRequestStatus status = new InfoRequestStatus();
            RestApi20.DataTypes.Instrument_v1 c = null;
            // A resolved instrument is pushed to OnContractData with the symbol replaced by the
            // caller's own string, so listeners see the name they asked for, and the status is
            // then reported as ready.
            if (1 == GetContractByString(strContract, ref c, ref status))
            {
                TORLAFENContractData ContractData = new TORLAFENContractData();
                if(GetContrData(c, ref ContractData))
                {
                    ContractData.m_Symbol = strContract;
                    OnContractData.Invoke(ContractData);
                }
                OnContractStatus.Invoke(strContract, strContract, true);
                return 1;
            }
            else
            {
                // ReqInfoContrs keeps a name from being requested again while an earlier request
                // for it is still recorded.
                if (false == ReqInfoContrs.ContainsKey(strContract))
                {
                    RequestContracts(strContract);
                }
                Log("OnContractStatusFALSE strContract= " + strContract); 
                // The second argument carries the contract name only when the lookup failed
                // because of too many requests, and is empty for every other failure.
                OnContractStatus.Invoke(strContract, status.tooManyReqs ? strContract : "", false);
                return 1;
            }
        }


        /// <summary>
        /// Returns the text between the last two dots; for "A.B.C" the last dot is at 3 and the one
        /// before it at 1, giving "B", and a name with fewer than two dots is returned unchanged.
        /// </summary>
        private string GetRootByName(string contr_name)
        {
            string root = contr_name;
            int nfp = contr_name.LastIndexOf('.');
            if (-1 != nfp)
            {
                int fp = contr_name.LastIndexOf('.', nfp - 1);
                if (-1 != fp)
                {
                    root = contr_name.Substring(fp + 1, nfp - fp - 1);
                }
            }
            return root;
        }

        /// <summary>
        /// Joins the last two dot-separated parts; for "A.B.C" the result is "B" + "C" = "BC", a
        /// name with one dot like "X.Y" yields "Y", and a name with no dot is returned unchanged.
        /// </summary>
        private string GetMCContrName(string contr_name)
        {
            string mc_contr_name = contr_name;
            int nfp = contr_name.LastIndexOf('.');
            if (-1 != nfp)
            {
                mc_contr_name = contr_name.Substring(nfp + 1);
                int fp = contr_name.LastIndexOf('.', nfp - 1);
                if (-1 != fp)
                {
                    mc_contr_name = contr_name.Substring(fp + 1, nfp - fp - 1) + mc_contr_name;
                }
            }
            return mc_contr_name;
        }

        /// <summary>
        /// Returns everything up to and including the second-to-last dot; for "A.B.C" that is "A.",
        /// while a name with fewer than two dots is returned whole, not as an empty prefix.
        /// </summary>
        private string GetSymbolPrefix(string contr_name)
        {
            string prefix = contr_name;
            int nfp = contr_name.LastIndexOf('.');
            if (-1 != nfp)
            {
                int fp = contr_name.LastIndexOf('.', nfp - 1);
                if (-1 != fp)
                {
                    prefix = contr_name.Substring(0, fp + 1);
                }
            }
            return prefix;
        }

        /// <summary>
        /// Resolves a contract name into an instrument record and returns 1 on success, 0
        /// otherwise; results are cached in ReqContrsToInstruments, and names already marked
        /// incorrect are never requested again.
        /// </summary>
        public int GetContractByString(string strContract, ref RestApi20.DataTypes.Instrument_v1 c, ref InfoRequestStatus status)
        {
            int iRes = 0;
            // Only names neither cached nor marked incorrect reach the network; everything else is
            // answered from the cache in the else branch.
            if (false == ReqContrsToInstruments.ContainsKey(strContract) && false == IsIncorrectContract(strContract))
            {
                string strAssetType = "";
                string strUic = "";
                string strForwardDate = "";
                if (Rest20.ParseSymbolName(strContract, ref strAssetType, ref strUic, ref strForwardDate))
                {
                    strUic = GetUIC(strUic); //reinvest Indexes 

                    // Up to six attempts are made, but only timeouts lead to a retry, each after a
                    // 100 ms pause, so six timeouts cost at least 600 ms of sleeping on the
                    // calling thread.
                    for (int i = 0; i < 6; i++)
                    {
                        c = Rest20.GetInstrumentInfo(strAssetType, strUic, strForwardDate, ref status);
                        if (null != c)
                        {
                            // Caching the record lets later calls, such as the repeated readiness
                            // checks, skip the service.
                            ReqContrsToInstruments[strContract] = c;
                            return 1;
                        }
                        else
                        {
                            if (status.reqTimeouted)
                            {
                                System.Threading.Thread.Sleep(100);
                            }
                            else
                            {
                                // A not-found answer marks the name incorrect so it is never
                                // requested again, while other failures just stop the loop and
                                // leave the name free for a later try.
                                if (status.notFounded)
                                {
                                    AddIncorrectContr(strContract, strContract);
                                }

                                break;
                            }
                        }
                    }
                }
                return 0;
            }
            else
            {
                // A name marked incorrect and never cached falls through here and returns 0, and a
                // cached null entry also yields 0.
                try
                {
                    if (ReqContrsToInstruments.ContainsKey(strContract))
                    {
                        c = ReqContrsToInstruments[strContract];
                        if (null != c)
                        {
                            iRes = 1;
                        }
                    }
                }
                catch (Exception) { };

                return iRes;
            }
        }

        /// <summary>
        /// Only the empty string is rejected; any other string, including whitespace, counts as
        /// valid.
        /// </summary>
        private static bool IsValidSymbolName(string sn) 
        {
            if ("" == sn)
                return false;
            return true;
        }
        /// <summary>
        /// bInTimer makes a tick that arrives while an earlier one is still processing return at
        /// once, and timer_n advances only after a full pass, so the modulo schedules below count
        /// completed passes.
        /// </summary>
        private void OnTimedEvent(Object source, EventArgs e)
        {
            if (bInTimer)
            {
                return;
            }
            bInTimer = true;
            ProcessDataOnTimer();
            timer_n = timer_n + 1;
            bInTimer = false;
        }

        /// <summary>
        /// Runs the same per-pass work as ProcessDataOnTimer minus the timer_n schedules, and it
        /// recalculates the status line on every call rather than every 305th tick; any exception
        /// is swallowed so the caller is never interrupted.
        /// </summary>
        private void ProcessAllData()
        {
            try
            {
                //closed position subscr
                CheckNeedReplay();

                if (ConnParams.m_bCalcStatusLine)
                    UpdateRealTimeCalcs();

                //Update RT  
                UpdateRT();

                //Check needs & timeouts
                if (bNeedSendConnected)
                {
                    bNeedSendConnected = false;
                    UpdateAccountList(true);
                    return;
                }

                if (bLoginCompleted)
                {
                    //Check whether connection was lost
                    CheckConnection();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each block runs on its own multiple of timer_n; for example, tick 30 runs both the
        /// 10-tick and 15-tick blocks, tick 300 runs the 10-, 15- and 100-tick blocks, and tick 0
        /// runs all of them.
        /// </summary>
        private void ProcessDataOnTimer()
        {
            try
            {
                //closed position subscr
                CheckNeedReplay();

                //Check if Refresh needed 
                if (0 == (timer_n % 10))
                {
                    CheckTimeotedHTRequests();
                    CheckNeedReSubscribeInfoPricesRT();
                }

                //Refresh Token if needed
                if (0 == (timer_n % 100))
                {
                    if (IsNeedRefreshAccessToken())
                    {
                        DoRefreshToken();
                    }
                }

                // Resubscription is checked only every 305 ticks, and CheckNeedReSubscribe leaves
                // its flag set until accounts are known, so it keeps retrying on this cadence.
                if (0 == (timer_n % 305))
                {
                    if (ConnParams.m_bCalcStatusLine)
                        UpdateRealTimeCalcs();

                    CheckNeedReSubscribe();
                }

                //Start History Reqs
                if (0 == (timer_n % 15))
                {
                    StartHTReqs();
                }

                //Update RT  
                UpdateRT();

                //Check needs & timeouts
                if (bNeedSendConnected)
                {
                    // Sending the connected notice ends the pass early, so CheckConnection is
                    // skipped on that tick and runs again on the next.
                    bNeedSendConnected = false;
                    UpdateAccountList(true);
                    return;
                }

                if (bLoginCompleted)
                {
                    //Check whether connection was lost
                    CheckConnection();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Compares the time since the last message or heartbeat of each tracked stream with a 60
        /// second limit and starts a reconnect on the first silent one; if nothing is wrong, it may
        /// replay positions instead.
        /// </summary>
        private void CheckConnection()
        {
            DateTime curDate = DateTime.Now;
            // A clock earlier than the stored heartbeat times, as after a system clock change,
            // resets all four times to now instead of being read as a stall.
            if (curDate < last_hbeat_time || curDate < last_order_hbeat_time)
            {
                last_order_hbeat_time = last_hbeat_time = last_pos_hbeat_time = last_bal_hbeat_time = curDate;
                return;
            }
            else
            {
                //activity lost more then 60 sec 
                bool bNo_hbeat = (RTSubscr.Count > 0 && 0 < last_hbeat_time.Ticks && new TimeSpan(0, 0, 60) < curDate - last_hbeat_time && IsTradeSubscriptionExist());
                bool bNo_order_hbeat = (0 < last_order_hbeat_time.Ticks && new TimeSpan(0, 0, 60) < curDate - last_order_hbeat_time);
                bool bNo_pos_hbeat = (0 < last_pos_hbeat_time.Ticks && new TimeSpan(0, 0, 60) < curDate - last_pos_hbeat_time);
                bool bNo_bal_hbeat = (0 < last_bal_hbeat_time.Ticks && new TimeSpan(0, 0, 60) < curDate - last_bal_hbeat_time);

                // need_reconnect on the price or order heartbeat state forces a reconnect even
                // when the times are fresh.
                if (bNo_hbeat || last_hbeat.need_reconnect || bNo_order_hbeat || last_order_hbeat.need_reconnect || bNo_pos_hbeat || bNo_bal_hbeat)
                {
                    Log("CONNECTION_LOST No_hbeat= " + bNo_hbeat.ToString() + " last_hbeat_time= " + last_hbeat_time
                        + " last_hbeat_time.Ticks= " + last_hbeat_time.Ticks
                        + " No_order_hbeat = " + bNo_order_hbeat.ToString() + " No_pos_hbeat= " + bNo_pos_hbeat.ToString() + " No_bal_hbeat= " + bNo_bal_hbeat.ToString());
                    // Heartbeat times are reset before reconnecting so the next pass does not
                    // detect the same silence again while the reconnect is in progress.
                    ResetHeartbeatTime();
                    StartReconnect();

                    return;
                }
            }

            // Position replay is tried every 30 ticks, and only when no replay is already running.
            if(0 == (timer_n % 30))
            {
                if (bNeedReplayPositions && !bInReplayPositions)
                {
                    bNeedReplayPositions = false;
                    Log("~UpdatePositions on Timer");
                    UpdatePositions();
                    return;
                }
            }
            else if (timer_n % 100 == 0) bInReplayPositions = false;
        }

        /// <summary>
        /// Resubscription waits until acc_list is loaded; the flag is cleared only then, so a
        /// request made before accounts arrive is not lost.
        /// </summary>
        private void CheckNeedReSubscribe()
        {
            if (true == bNeedCheckReSubscribe)
            {
                if (null != acc_list)
                {
                    bNeedCheckReSubscribe = false;
                    ReSubscribeSymbols();
                }
            }
        }

        private void CheckTimeotedHTRequests()
        {
            rest_api?.CheckTimeotedHTRequests();
        }

        /// <summary>
        /// Opens the streaming socket against the demo or live endpoint, tagged with the session's
        /// context id so server messages reach this session's subscriptions.
        /// </summary>
        private void WBSConnect(bool bDemoMode)
        {
            wbs = new WebSocketSharp.WebSocket(((bDemoMode) ? _webSocketConnectionUrl : _webSocketConnectionUrl_LIVE)
                + "?contextId=" + Rest20.GetContextID(), new string[0]);

           // With EmitOnPing set, WebSocketSharp also raises OnMessage for ping frames.
           wbs.EmitOnPing = true;

            wbs.WaitTime = TimeSpan.FromSeconds(40);

            // The bearer token is read once here, so a token refreshed later does not reach an
            // open socket; a new connection picks up the new token.
            wbs.CustomHeaders = new Dictionary<string, string>
              {
                   { "Authorization", "BEARER " + saxo_auth.GetAccessToken() },                 
                   { "Host", "ab.orange.saxobank.com"}
              };

            // Only TLS 1.2 is enabled for the handshake.
            wbs.SslConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            Log("EnabledSslProtocols= " + wbs.SslConfiguration.EnabledSslProtocols);

            // This later assignment overrides the 40 second WaitTime set above, so one minute is
            // the value in effect.
            wbs.WaitTime = new TimeSpan(0, 1, 0);

            // Handlers are attached before Connect so that open, message and error events raised
            // during connection are not missed.
            wbs.OnError += wbs_OnError;
            wbs.OnMessage += wbs_OnMessage;
            wbs.OnClose += wbs_OnClose;
            wbs.OnOpen += wbs_OnOpen;

            try
            {
                // On success the heartbeat clocks start from now, so CheckConnection does not see
                // stale times from an earlier session; a failed connect leaves bLoginCompleted
                // unchanged.
                wbs.Connect();
                ResetHeartbeatTime();
                bLoginCompleted = true;
            }
            catch (Exception e)
            {
                Log("wbs.Connect", e);
            }
        }

        /// <summary>
        /// One frame can hold several messages back to back, each laid out as an 8-byte message id,
        /// 2 reserved bytes, a 1-byte reference id length, the ASCII reference id, a 1-byte payload
        /// format, a 4-byte payload size and the payload; for example, the id "_heartbeat" gives a
        /// 26-byte header before its payload.
        /// </summary>
        private void wbs_OnMessage(object sender, MessageEventArgs e)
        {
            int index = 0;

            try
            {
                while (index < e.RawData.Length)
                {
                    // BitConverter reads the integers in the machine's byte order.
                    var messageId = BitConverter.ToInt64(e.RawData, index);
                    index += 8;

                    index += 2;//Reserved

                    var referenceIdSize = e.RawData[index];
                    index++;
                    var referenceId = System.Text.Encoding.ASCII.GetString(e.RawData, index, referenceIdSize);
                    index += referenceIdSize;

                    var payloadFormat = e.RawData[index];
                    index++;

                    var payloadSize = BitConverter.ToInt32(e.RawData, index);
                    index += 4;

                    var payload = new byte[payloadSize];
                    Array.Copy(e.RawData, index, payload, 0, payloadSize);
                    index += payloadSize;

                    var parsedMessage = new WebSocketMessage
                    {
                        MessageId = messageId,
                        ReferenceId = referenceId,
                        PayloadFormat = payloadFormat,
                        Payload = payload
                    };

                    DispatchParsedMessage(parsedMessage);
                }
            }
            catch (Exception ex)
            {
                Log($"OnMessage WebSocket. Error: {ex.Message}");
                this.Close();
            }
        }

        /// <summary>
        /// Hands each message to m_Events.Invoke, so all handlers below run on the thread that owns
        /// m_Events, one at a time and in arrival order, rather than on the socket thread.
        /// </summary>
        public void DispatchParsedMessage(WebSocketMessage parsedMessage)
        {
            m_Events.Invoke((MethodInvoker)delegate
            {
                _DispatchParsedMessage(parsedMessage);
            });
        }

        //////////////////////////////////////////////////////
        public void _DispatchParsedMessage(WebSocketMessage parsedMessage)
        {
            try
            {
                // Reference ids starting with "_" are control messages and go to
                // ControlMessageCallBack whatever their payload format; data messages are handled
                // only when PayloadFormat is 0, meaning UTF-8 JSON text, and others are dropped.
                if (IsControlMessage(parsedMessage))
                {
                    Log("!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!ControlMessage");

                    if (parsedMessage.PayloadFormat == 0)
                    {
                        var msg = System.Text.Encoding.UTF8.GetString(parsedMessage.Payload);
                        Log(parsedMessage.MessageId.ToString() + " : " + msg);
                    }
                    ControlMessageCallBack(parsedMessage);
                }
                else if (parsedMessage.PayloadFormat == 0)
                {
                    var messagePayload = System.Text.Encoding.UTF8.GetString(parsedMessage.Payload);

                    // Closed-position data is never logged, and price and info-price data are
                    // logged only when _LogLevel is the default level; the && binds before ||, so
                    // any other message is always logged.
                    if (false == ClosedPositionRefSubscr.ContainsKey(parsedMessage.ReferenceId)) //avoid logging
                    {
                        if (false == RTRefSubscr.ContainsKey(parsedMessage.ReferenceId) && false == infoPricesRefIDAssetTypes.ContainsKey(parsedMessage.ReferenceId) || default(LogLevel) == _LogLevel)  //avoid logging
                        {
                            Log(parsedMessage.MessageId.ToString() + "  referenceId= " + parsedMessage.ReferenceId + " : " + messagePayload);
                        }
                    }

                    // Cancelled ids are checked first, so the first late message from a
                    // subscription being reset is dropped, its mark cleared and the server
                    // subscription cancelled, instead of being read as live data.
                    if (CancelledSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        Log("CANCELLED_DATA!!!! referenceId= " + parsedMessage.ReferenceId + " messagePayload= " + messagePayload);
                        CancelledSubscr.Remove(parsedMessage.ReferenceId);
                        CancelSubscription(parsedMessage.ReferenceId);
                    }
                    else if (RTRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        UpdateHeartbeatTime();
                        OnWSRealTime(parsedMessage);
                    }
                    else if (infoPricesRefIDAssetTypes.ContainsKey(parsedMessage.ReferenceId))
                    {
                        UpdateHeartbeatTime();
                        OnWSInfoPricesRealTime(parsedMessage);
                    }
                    else if (AccountRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        OnWSOrderEvent(parsedMessage);
                    }
                    else if (OpenOrderRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        Log("OPEN_ORDER_ACTIVITY!!!! referenceId= " + parsedMessage.ReferenceId + " messagePayload= " + messagePayload);
                        UpdateOrderHeartbeatTime();
                        OnWSOpenOrderEvent(parsedMessage);
                    }
                    else if (BalanceRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        UpdateBalHeartbeatTime();
                        OnWSBalanceEvent(parsedMessage);
                    }
                    else if (PositionRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        UpdatePosHeartbeatTime();
                        OnWSPositionEvent(parsedMessage.ReferenceId, parsedMessage);
                    }
                    else if (ClosedPositionRefSubscr.ContainsKey(parsedMessage.ReferenceId))
                    {
                        OnWSClosedPositionEvent(parsedMessage.ReferenceId, parsedMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                Log("!!!DispatchParsedMessage error= " + ex.Message);
            }
        }

        /// <summary>
        /// Clears every subscription record and marks accounts for a full update, and clearing
        /// bLoginCompleted stops connection checks and makes IsContractReady return 0 until the
        /// next connect.
        /// </summary>
        private void wbs_OnClose(object sender, CloseEventArgs e)
        {
            Log("wbs_OnClose");
            if (e.Code != (ushort)CloseStatusCode.NoStatus)
            {
                Log($"WebSocket Closed message: {e.Reason}");
            }
            ClearSubscr();

            OnDisconnected?.Invoke(true);
            NeedUpdateAllAccounts();
            bLoginCompleted = false;
        }

        private void wbs_OnError(object sender, ErrorEventArgs e)
        {
            Log("wbs_OnError");
        }

        /// <summary>
        /// The server marks control messages by a reference id starting with an underscore.
        /// </summary>
        private bool IsControlMessage(WebSocketMessage webSocketMessage)
        {
            return webSocketMessage.ReferenceId.StartsWith("_");
        }

        /// <summary>
        /// Payloads are UTF-8 JSON, so this decode applies only to messages of payload format 0.
        /// </summary>
        private T DecodeWebSocketMessagePayload<T>(WebSocketMessage webSocketMessage)
        {
            return JsonConvert.DeserializeObject<T>(System.Text.Encoding.UTF8.GetString(webSocketMessage.Payload));
        }

        /// <summary>
        /// Turns a chart update for a subscribed symbol into real-time records, merging in the
        /// symbol's info-price record for the default account when one exists.
        /// </summary>
        private void OnWSRealTime(WebSocketMessage parsedMessage)
        {
            string strPayload = System.Text.Encoding.UTF8.GetString(parsedMessage.Payload);
            if (false == RTRefSubscr.ContainsKey(parsedMessage.ReferenceId))
            {
                return;
            }
            // While a reference id is marked in ResetSubscr, its data is logged and dropped so
            // that the resubscription starts from fresh data.
            if (true == ResetSubscr.ContainsKey(parsedMessage.ReferenceId))
            {
                //RT_RESETSUBSCRIPTION_DATA
                Log(string.Format("!!!!!RESET_RT_DATA {0}", parsedMessage.ReferenceId));
                return;
            }

            string symbolName = RTRefSubscr[parsedMessage.ReferenceId];
            // Any data arriving proves the subscription alive, so the symbol no longer needs
            // resubscribing.
            NeedResubscrSymbols.Remove(symbolName);

            // The payload is wrapped as {"Data": ...} so it deserializes into the Data member of
            // ChartUpdate_v1.
            ChartUpdate_v1 chartUpdate = JsonConvert.DeserializeObject<ChartUpdate_v1>("{\"Data\": " + strPayload + "}");
            if (null != chartUpdate)
            {
                string assetType = "";
                string uic = "";
                string forwardDate = "";
                Rest20.ParseSymbolName(symbolName, ref assetType, ref uic, ref forwardDate);
                // long.Parse throws on a uic that is not numeric; the dispatcher's catch logs that
                // and the message is dropped.
                long uicl = long.Parse(uic);

                string accKey = GetDefaultAccount();
                InfoPricesRec_v1 infoPricesRec = null;
                string infoPricesAssetType = "";
                // The value stored in assetTypeInfoPricesRT for this account and asset type is
                // used as the key into infoPricesRefIDAssetTypes; if either lookup misses,
                // infoPricesRec stays null and the calculation runs without it.
                if (assetTypeInfoPricesRT.ContainsKey(accKey))
                {
                    infoPricesAssetType = (assetTypeInfoPricesRT[accKey].ContainsKey(assetType)) ? assetTypeInfoPricesRT[accKey][assetType] : "";
                    if (infoPricesRefIDAssetTypes.ContainsKey(infoPricesAssetType) && infoPricesRefIDAssetTypes[infoPricesAssetType].ContainsKey(uicl))
                    {
                        infoPricesRec = infoPricesRefIDAssetTypes[infoPricesAssetType][uicl];
                    }
                }

                // Chart data is not tied to an account, so its prices are kept and published under
                // the empty account key.
                string account_id = "";
                OECRTData rtd = new OECRTData();
                if (false == CurPrices.ContainsKey(symbolName))
                {
                    CurPrices[symbolName] = new Dictionary<string, OECRTData>();
                }
                if (CurPrices[symbolName].ContainsKey(account_id))
                {
                    rtd = CurPrices[symbolName][account_id];
                }
                List<OECRTData> updates = realTimeCalcManager.UpdateOnRealTime(symbolName, "", assetType, rtd, chartUpdate, infoPricesRec);
                UpdateRT(symbolName, "", updates);
            }
        }

        /// <summary>
        /// Merges incremental info-price updates into the stored record for each known uic, then
        /// feeds the merged record to the real-time calculations; updates for unknown uics are
        /// ignored.
        /// </summary>
        private void OnWSInfoPricesRealTime(WebSocketMessage parsedMessage)
        {
            // The reference id must be known both as an info-price subscription and in
            // ridAssetTypes, which supplies the account and asset type.
            if (false == infoPricesRefIDAssetTypes.ContainsKey(parsedMessage.ReferenceId) || false == ridAssetTypes.ContainsKey(parsedMessage.ReferenceId))
            {
                return;
            }
            InfoPricesSubscrInfo info = ridAssetTypes[parsedMessage.ReferenceId];
            string accKey = info.Account;

            string strPayload = System.Text.Encoding.UTF8.GetString(parsedMessage.Payload);
            InfoPricesSnapshot_v1 infoPricesSnapshot = JsonConvert.DeserializeObject<InfoPricesSnapshot_v1>("{\"Data\": " + strPayload + "}");
            if (null != infoPricesSnapshot)
            {
                if (infoPricesSnapshot.Data != null)
                {
                    foreach (RestApi20.DataTypes.InfoPricesRec_v1 e in infoPricesSnapshot.Data)
                    {
                        if (infoPricesRefIDAssetTypes[parsedMessage.ReferenceId].ContainsKey(e.Uic))
                        {
                            RestApi20.DataTypes.InfoPricesRec_v1 rec = infoPricesRefIDAssetTypes[parsedMessage.ReferenceId][e.Uic];

                            // Missing sub-objects are created first so that the field-by-field
                            // merge below never dereferences null.
                            if (null == rec.PriceInfo) rec.PriceInfo = new PriceInfo_v1();
                            if (null == rec.PriceInfoDetails) rec.PriceInfoDetails = new PriceInfoDetails_v1();
                            if (null == rec.Quote) rec.Quote = new QuoteRT();
                            if (null == rec.PriceSource) rec.PriceSource = "";

                            if (null != e.PriceInfoDetails)
                            {
                                rec.PriceInfoDetails.Volume = e.PriceInfoDetails.Volume;
                            }

                            // Updates are deltas, so a zero High, Low, Ask, Bid or Mid means
                            // unchanged and keeps the stored value; for example, High 105 with Low
                            // 0 updates only High.
                            if (null != e.PriceInfo)
                            {
                                if (0.0 != e.PriceInfo.High)
                                {
                                    rec.PriceInfo.High = e.PriceInfo.High;
                                }

                                if (0.0 != e.PriceInfo.Low)
                                {
                                    rec.PriceInfo.Low = e.PriceInfo.Low;
                                }

                                // A zero NetChange is accepted only when High and Low are also
                                // zero; an update of 0, 0, 0 therefore sets NetChange to 0, while
                                // High 105 with NetChange 0 keeps the old NetChange.
                                if (0.0 != e.PriceInfo.NetChange || (0.0 == e.PriceInfo.High && 0.0 == e.PriceInfo.Low))
                                {
                                    rec.PriceInfo.NetChange = e.PriceInfo.NetChange;
                                }
                            }
                            if (null != e.PriceInfoDetails)
                            {
                                rec.PriceInfoDetails.Volume = e.PriceInfoDetails.Volume;
                            }


                            if (null != e.Quote)
                            {
                                if (0.0 != e.Quote.Ask)
                                {
                                    rec.Quote.Ask = e.Quote.Ask;
                                }

                                if (0.0 != e.Quote.Bid)
                                {
                                    rec.Quote.Bid = e.Quote.Bid;
                                }

                                if (0.0 != e.Quote.Mid)
                                {
                                    rec.Quote.Mid = e.Quote.Mid;
                                }
     }
                            // LastUpdated is always taken from the update, even when no price
                            // field changed.
                            rec.LastUpdated = e.LastUpdated;  
                       
                            if (ridAssetTypes.ContainsKey(parsedMessage.ReferenceId))
                            {                         
                                string strAssetType = info.AssetType;

                                // FX forwards are also fed to the main calculation manager with no
                                // chart update, reading the account's last prices but publishing
                                // under the empty account key, as chart data does.
                                if ("FxForwards" == strAssetType && uicAssetContractNames.ContainsKey(e.Uic))
                                {                                   
                                    string strInstrumentName = uicAssetContractNames[e.Uic][strAssetType];                                   
                                    OECRTData rtd = new OECRTData();
                                    if (false == CurPrices.ContainsKey(strInstrumentName))
                                    {
                                        CurPrices[strInstrumentName] = new Dictionary<string, OECRTData>();
                                    }
                                    if (CurPrices.ContainsKey(strInstrumentName) && CurPrices[strInstrumentName].ContainsKey(accKey))
                                    {
                                        rtd = CurPrices[strInstrumentName][accKey];
                                    }

                                    List<OECRTData> updates = realTimeCalcManager.UpdateOnRealTime(strInstrumentName, "", strAssetType, rtd, null, rec);
                                    UpdateRT(strInstrumentName, "", updates);
                                }

                                // A per-account info-price calculation manager, when present,
                                // produces the account-specific records published under accKey.
                                if(infoPricesCalcManagers.ContainsKey(accKey))
                                {
                                    RealTimeCalcManager20 infoPricesCalcManager = infoPricesCalcManagers[accKey];
                                    if (uicAssetContractNames.ContainsKey(e.Uic))
                                    {
                                        string strInstrumentName = uicAssetContractNames[e.Uic][strAssetType];                                     
                                        OECRTData rtd = new OECRTData();
                                        if (CurPrices.ContainsKey(strInstrumentName) && CurPrices[strInstrumentName].ContainsKey(accKey))
                                        {
                                            rtd = CurPrices[strInstrumentName][accKey];
                                        }
                                        List<OECRTData> updates = infoPricesCalcManager.UpdateOnInfoPrices(strInstrumentName, accKey, strAssetType, rtd, rec);
                                        UpdateRT(strInstrumentName, accKey, updates);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes the three known control messages by reference id; any other id is only logged.
        /// </summary>
        private void ControlMessageCallBack ( WebSocketMessage webSocketMessage )
        {
            switch (webSocketMessage.ReferenceId)
            {
                case "_heartbeat":
                    OnHeartbeatControlMessageCallBack(webSocketMessage);
                    break;

                case "_resetsubscriptions":
                    OnResetsubscriptionsControlMessageCallBack(webSocketMessage);
                    break;

                case "_disconnect":
                    OnDisconnectControlMessageCallBack(webSocketMessage);
                    break;

                default:
                    Log($"Unknown control message reference id: {webSocketMessage.ReferenceId}");
                    break;
            }
        }

        /// <summary>
        /// Each control message lists the reference ids it vouches for; they are flattened and
        /// deduplicated, so if two messages both name "RT1" and one names "OS1", the distinct set
        /// is {RT1, OS1} with a count of 2.
        /// </summary>
        private void OnHeartbeatControlMessageCallBack(WebSocketMessage webSocketMessage)
        {
            var hartBeatControlMessage = from hearbeatMessage in this.DecodeWebSocketMessagePayload<HeartbeatControlMessage[]>(webSocketMessage)
                                         from reason in hearbeatMessage.Heartbeats
                                         select reason.OriginatingReferenceId;

            var distinct = (from reason in hartBeatControlMessage
                           select reason).Distinct();

            var str_reason = string.Join(",", distinct);

            Log($"MessageId= {webSocketMessage.MessageId} - HeartBeat control message received for reference ids {str_reason}. Count= {distinct.Count()}");
          
            // Each id refreshes the heartbeat of the stream that owns it, and ids found in no
            // subscription map are ignored.
            foreach (var id in distinct)
            {
                if (RTRefSubscr.ContainsKey(id) || infoPricesRefIDAssetTypes.ContainsKey(id))
                {
                    Log("RT_HEARTBEAT rid= " + id);
                    UpdateHeartbeatTime();
                }
                else if (OpenOrderRefSubscr.ContainsKey(id))
                {
                    Log("ORDER_HEARTBEAT rid= " + id);
                    UpdateOrderHeartbeatTime();
                }
                else if (PositionRefSubscr.ContainsKey(id))
                {
                    Log("POS_HEARTBEAT rid= " + id);
                    UpdatePosHeartbeatTime();
                }
                else if (BalanceRefSubscr.ContainsKey(id))
                {
                    Log("BAL_HEARTBEAT rid= " + id);
                    UpdateBalHeartbeatTime();
                }
            }      
        }
 
        /// <summary>
        /// Reports the reset through OnError as well as the log, then handles each message in the
        /// payload: listed target ids are reset one by one, and a message with no targets resets
        /// everything.
        /// </summary>
        private void OnResetsubscriptionsControlMessageCallBack(WebSocketMessage webSocketMessage)
        {

            String logString = string.Format("MessageId= {0} - Reset Subscription control message received.", webSocketMessage.MessageId);
            Log(logString);
            OnError?.Invoke(logString);

            foreach (var resetSubscriptionsControlMessage in (ResetSubscriptionsControlMessage[])this.DecodeWebSocketMessagePayload<ResetSubscriptionsControlMessage[]>(webSocketMessage))
            {
                if (resetSubscriptionsControlMessage.TargetReferenceIds != null && resetSubscriptionsControlMessage.TargetReferenceIds.Length > 0)
                {
                    foreach (string rid in resetSubscriptionsControlMessage.TargetReferenceIds)
                        OnResetsubscription(rid);
                }
                else
                {
                    OnResetALLSubscriptions();
                }
            }
            Log("Reset Subscription finish.");
        }

        /// <summary>
        /// Marks every RT reference id so its data is dropped during the reset, drops all
        /// account-side streams, waits for them to close, then resubscribes prices, info prices and
        /// the five event streams; the waiting comes before resubscribing so new subscriptions are
        /// not made while old ones are still being removed.
        /// </summary>
        private void OnResetALLSubscriptions()
        {
            Log("OnResetsubscriptionsALL");
            foreach (string rid in RTRefSubscr.Keys)
            {
                ResetSubscr[rid] = ""; //Mark that resseting
            }

            UnsubscribePositionEvents();
            UnsubscribeClosedPositionEvents();
            UnsubscribeBalancesEvents();
            UnsubscribeOpenOrdersEvents();
            UnsubscribeAccountEvents();

            WaitForUnsubscribed();


            ResubscribeRTSubscriptions();
            ReSubscribeInfoPricesRT();

            // Each Subscribe call returns 1 on success, and any single failure triggers a full
            // reconnect.
            bool bAccountOk = (1 == SubscribeAccountEvents());
            bool bOrdersOk = (1 == SubscribeOpenOrdersEvents());
            bool bPosOk = (1 == SubscribePositionEvents());
            bool bClosedPosOk = (1 == SubscribeClosedPositionEvents());
            bool bBalOk = (1 == SubscribeBalancesEvents());

            if (false == bAccountOk || false == bOrdersOk || false == bPosOk || false == bClosedPosOk || false == bBalOk)
            {
                ReconnectOnSubscrFailed();
            }

            Log("OnResetsubscriptionsALL END");
        }

        /// <summary>
        /// The reference id prefix chooses the handler, and an unknown prefix does nothing;
        /// exceptions are caught and logged so the closing log line is always written.
        /// </summary>
        private void OnResetsubscription(string rid)
        {           
            Log(string.Format("Resetsubscription {0}", rid));
            try
            {
                switch (GetRefIDPrefix(rid))
                {
                    case "RT":
                        {
                            // The RT id is marked in ResetSubscr before unsubscribing, so price
                            // data still in flight is dropped by OnWSRealTime.
                            ResetSubscr[rid] = "";
                            On_RT_Resetsubscription(rid); //move on request was made
                        }
                        break;

                    case "IP":
                        {
                            On_IP_Resetsubscription(rid);
                        }
                        break;

                    case "AS":
                        {
                            On_AS_Resetsubscription(rid);
                        }
                        break;

                    case "OS":
                        {
                            On_OS_Resetsubscription(rid);                      
                        }
                        break;

                    case "BS":
                        {
                            On_BS_Resetsubscription(rid);
                        }
                        break;

                    case "PS":
                        {
                            On_PS_Resetsubscription(rid);                           
                        }
                        break;

                    case "CPS":
                        {
                            On_CPS_Resetsubscription(rid);
                        }
                        break;
                }
            }
            catch(Exception e)
            {
                Log("OnResetsubscription", e);
            }
            Log(string.Format("Resetsubscription {0} END", rid));
        }

        /// <summary>
        /// The symbol is read before unsubscribing because the wait below is on RTRefSubscr; the id
        /// is then marked cancelled so any late data triggers a server-side cancel, and
        /// NewInstrument resubscribes the symbol.
        /// </summary>
        private void On_RT_Resetsubscription(string rid)
        {
            if (true == RTRefSubscr.ContainsKey(rid))
            {
                string symbolName = RTRefSubscr[rid];
                Log(string.Format("On_RT_Resetsubscription {0} {1}", rid, symbolName));
                _UnsubscribeREFID_RT(rid);
                WaitForUnsubscribed(rid, RTRefSubscr);
                CancelledSubscr[rid] = ""; //time for process Cancelled data
                NewInstrument(symbolName, true); //resubscr
            }
        }

        /// <summary>
        /// The account and asset type are read from ridAssetTypes before unsubscribing, and unlike
        /// the other resets no wait step comes before resubscribing.
        /// </summary>
        private void On_IP_Resetsubscription(string rid)
        {
            if (true == ridAssetTypes.ContainsKey(rid))
            {
                string accountId = ridAssetTypes[rid].Account;
                string assetType = ridAssetTypes[rid].AssetType;

                Log(string.Format("On_IP_Resetsubscription {0} {1} {2}", rid, accountId, assetType));

                Unsubscribe_InfoPricesRT(rid);

                CancelledSubscr[rid] = ""; //time for process Cancelled data
                Subscribe_InfoPricesRT(accountId, assetType); //resubscr            
            }
        }

        /// <summary>
        /// Follows the same pattern as the RT reset: unsubscribe, wait for the id to leave
        /// AccountRefSubscr, mark it cancelled, then subscribe again.
        /// </summary>
        private void On_AS_Resetsubscription(string rid)
        {
            if (true == AccountRefSubscr.ContainsKey(rid))
            {
                Log(string.Format("On_AS_Resetsubscription {0}", rid));

                UnsubscribeAccountEvents(rid);
                WaitForUnsubscribed(rid, AccountRefSubscr);
                CancelledSubscr[rid] = ""; //time for process Cancelled data

                SubscribeAccountEvents(); //resubscr
            }
        }

        /// <summary>
        /// Follows the same unsubscribe, wait, mark and resubscribe steps for open-order events,
        /// keyed by OpenOrderRefSubscr.
        /// </summary>
        private void On_OS_Resetsubscription(string rid)
        {
            if (true == OpenOrderRefSubscr.ContainsKey(rid))
            {
                Log(string.Format("On_OS_Resetsubscription {0}", rid));

                UnsubscribeOpenOrdersEvents(rid);
                WaitForUnsubscribed(rid, OpenOrderRefSubscr);
                CancelledSubscr[rid] = ""; //time for process Cancelled data
                    
                SubscribeOpenOrdersEvents(); //resubscr                
            }
        }

        /// <summary>
        /// Takes the account from the balance subscription entry and forwards it to the
        /// two-argument overload; an unknown id is only logged.
        /// </summary>
        private void On_BS_Resetsubscription(string rid)
        {
            Log(string.Format("BS_Resetsubscription {0}", rid));
            if (true == BalanceRefSubscr.ContainsKey(rid))
            {
                string accKey = BalanceRefSubscr[rid].m_Account;
                On_BS_Resetsubscription(rid, accKey);
            }
        }

    }
}
