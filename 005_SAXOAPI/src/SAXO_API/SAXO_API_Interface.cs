using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace SAXO_API
{
    /// <summary>
    /// Service interface
    /// </summary>
    [Guid("6aa763d4-c484-4116-8e61-80e262ac01ec")]
    public interface ITS_APIInterface
    {
        /// <summary>
        /// Initialization
        /// </summary>
        /// <param name="ConnectParams">Initialization params</param>
        /// <returns>Success code + message when failed</returns>
        int Initialize(TORLAFENConnectParams ConnectParams);

        /// <summary>
        /// Uninitialization
        /// </summary>
        /// <returns>Uninitialization</returns>
        int UnInitialize();

        /// <summary>
        /// put a request to the server to obtain account list. Account list is returned 
        /// via event SAXO_API.ITS_APIEvents.OnAccountList
        /// </summary>
        /// <returns>true if the request is successfully put to the queue</returns>
        int RequestAccountList();

        /// <summary>
        /// connect to the server
        /// </summary>
        /// <returns>true if connection is successfully started</returns>
        int Connect();

        /// <summary>
        /// disconnect from the server
        /// </summary>
        /// <returns> true if disconnection is successfully started</returns>
        int Disconnect();

        /// <summary>
        /// determines if the contract settings are successfully obtained from the server. This operation has to be done prior
        /// any request to a particular contract is performed
        /// </summary>
        /// <param name="strContract">contract name</param>
        /// <returns>true if contract settings are already obtained or contract does not exist, false if settings are not obtained yet</returns>
        int IsContractReady(string strContract);

        /// <summary>
        /// subscribe for quotes for a contract
        /// </summary>
        /// <param name="SubscrInfo">quote subscription parameters</param>
        /// <returns>true if subscription is successfully requested</returns>
        int Subscribe(TORLAFENDataInfo SubscrInfo);

        /// <summary>
        /// unsubscribe from the quotes for a contract
        /// </summary>
        /// <param name="SubscrInfo">quote unsubscription parameters</param>
        /// <returns>true if unsubscription is successfully requested</returns>
        int Unsubscribe(TORLAFENDataInfo SubscrInfo);


        /// <summary>
        /// request historic data for a contract
        /// </summary>
        /// <param name="HistoryRequestParams">requested historic data parameters</param>
        /// <returns>true if history request is successfully sent</returns>
        int RequestHistory(TORLAFENHistoryRequestParams HistoryRequestParams);

        /// <summary>
        /// request a list of contracts that match the request
        /// </summary>
        /// <param name="TransID">id of the request</param>
        /// <param name="strSymbol">Contract symbol</param>
        /// <param name="strExchange">Exchange name</param>
        /// <param name="ContrType">Contract type</param>
        /// <returns>true if the requestis successfully sent</returns>
        int RequestSymbolList(Int64 TransID, string strSymbol, string strExchange, TORLAFENContractType ContrType);

        /// <summary>
        /// request contract settings from the server
        /// </summary>
        /// <param name="ContractData">requested contract name</param>
        /// <returns>true if request has been successfully sent</returns>
        int RequestContractList(TORLAFENContractData ContractData);

        /// <summary>
        /// submit an order for execution
        /// </summary>
        /// <param name="strContract">contract to send the order on</param>
        /// <param name="OrderParams">order params</param>
        /// <returns>true if order is successfully sent</returns>
        int PlaceOrder(string strContract, TORLAFENOrderParams OrderParams);

        /// <summary>
        /// submit a collective order for execution
        /// </summary>
        /// <param name="OrderCollParams">Array of individual orders to be submitted as collective</param>
        /// <returns>true if order is successfully sent</returns>
        int PlaceOrderColl(string strContract, TORLAFENOrderCollParams OrderCollParams);

        /// <summary>
        /// cancel either standalone order or all the child orders of collective one
        /// </summary>
        /// <param name="IntOrderID">server id of an order or collective order</param>
        /// <returns>true if order is successfully cancelled</returns>
        int CancelOrder(Int64 IntOrderID);

        /// <summary>
        /// put a request for position information
        /// </summary>
        /// <param name="strContract">position contract name</param>
        /// <returns>true if the request is successfully put to the queue</returns>
        int RequestPositionInfo(string strContract);

        /// <summary>
        /// sends the current prices to the monitoring control
        /// </summary>
        /// <returns>true if the operation is successfully put to the queue</returns>
        int SendCurrentPrices();

        /// <summary>
        /// Starts replay of the messages, received since the last Initialize call
        /// </summary>
        /// <param name="ReplayType">What has to be replayed, 1-PnL, 2-Orders, 3-ALL</param>
        /// <returns> True if the request was successful, false if there're no events to replay</returns>
        int StartReplay(TORLAFENReplayType ReplayType);

        /// <summary>
        /// Sets reconnect period after the recoonection has been succesfully performed
        /// </summary>
        /// <param name="ReconnectPeriod">Reconnect period in ms</param>
        /// <returns>True if success, false if the connection has not been yet established</returns>
        int SetReconnectPeriod(Int32 ReconnectPeriod);

        /// <summary>
        /// Determines if the hosting server is allowed for the current profile
        /// </summary>
        int IsRemoteHostingEnabled();

        /// <summary>
        /// Determines if the connection has been closed by the server. This is NOT an async call!     
        /// </summary>
        /// <returns>1 if connection has been explicitly closed by the server, 0 if disconnect is not finished yet or 
        /// the connection has been closed without notice</returns>
        int IsConnectionClosed();

        /// <summary>
        /// Request a configuration value 
        /// </summary>
        /// <param name="Name">Configuration name</param>
        /// <param name="Value">Result valiue</param>
        /// <returns>True if success, false if the config value does not exist</returns>
        int GetConfigValue(string Name, ref string Value);

        /// <summary>
        /// Gets current price(s)
        /// </summary>
        int GetCurPrices(string strContract, ref OECRTDataArr RTData);

        /// <summary>
        /// Gets profile ID from the server. Only valid after account list or RT data is received.
        /// </summary>
        int GetProfileID(ref string Value);

        /// <summary>
        /// Requests order list since the specified date
        /// </summary>
        int RequestOrderListHistory(TORLAFENHistoryRequestParams HistoryRequestParams);

        /// <summary>
        /// Switch ON/OFF calculated status line
        /// </summary>
        int SetCalcStatusLine(bool CalcStatusLine);

        /// <summary>
        /// Switch ON/OFF stop price conversion
        /// </summary>
        /// <param name="bNativeStopPrice">Determines whether platform supports STL ordders</param>
        /// <param name="bConvertSTLToLMT">Determines whether platform supports STL ordders</param>
        int SetConvertOptions(bool bNativeStopPrice, bool bConvertSTLToLMT);
    };

    /// <summary>
    /// Dual interface, so COM clients can call it through the vtable or through IDispatch. The
    /// method order is part of the vtable contract.
    /// </summary>
    [Guid("8c6041ba-d5af-4e3e-88bf-59e48274ca7f")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]

    /// <summary>
    /// Service event interface. Determines what events are exposed by the service
    /// 
    /// </summary>
    public interface ITS_APIEvents : IDisposable
    {
        /// <summary>
        /// Raised once the connection is established; it comes after Connect, which only starts the
        /// connection.
        /// </summary>
        void OnConnected();

        /// <summary>
        /// connection attempt failed
        /// </summary>
        /// <param name="strReason">Error description</param>
        void OnConnectFailed(string strReason);

        /// <summary>
        /// connection closed
        /// </summary>
        /// <param name="Unexpected">determines if the disconnection happened unexpectedly</param>
        void OnDisconnected(bool Unexpected);

        /// <summary>
        /// called either when request for account list is processed or the connection state is changed
        /// </summary>
        /// <param name="Accounts">array of account IDs</param>
        /// <param name="AccountNames">array of account names</param>
        void OnAccountList(string[] Accounts, string[] AccountNames);

        /// <summary>
        /// raised after contract data is received
        /// </summary>
        /// <param name="RTData">updated contract data</param>
        void OnPriceChanged(OECRTDataArr RTData);

        /// <summary>
        /// raised after tick data is received.
        /// </summary>
        /// <param name="DataInfo">instrument and subscription info relating to the ticks</param>
        /// <param name="TickData">received tick data</param>
        void OnTicksReceived(TORLAFENDataInfo DataInfo, TORLAFENTickData TickData);

        /// <summary>
        /// raised after bars data is received.
        /// </summary>
        /// <param name="DataInfo">instrument and subscription info relating to the bars</param>
        /// <param name="BarData">received bar data</param>
        void OnBarsReceived(TORLAFENDataInfo DataInfo, TORLAFENBarData BarData);

        /// <summary>
        /// Raised when an error is reported by the service.
        /// </summary>
        /// <param name="strMessage">Error description</param>
        void OnError(string strMessage);

        /// <summary>
        /// raised when contract settings are received
        /// </summary>
        /// <param name="ContractData">received contract settings</param>
        void OnContractData(TORLAFENContractData ContractData);

        /// <summary>
        /// raised when an order previously submitted via PlaceOrder or PlaceOrderColl is changed, for the 
        /// purposes of the service both standalone or collective orders are branded as "order". Please refer to order 
        /// flow in the service guide.
        /// </summary>
        /// <param name="OrderStateEvent">Post change order state and the reason behind</param>
        void OnOrderState(TORLAFENOrderStateEvent OrderStateEvent);

        /// <summary>
        /// raised when an order is filfilled
        /// </summary>
        /// <param name="OrderFilledEvent">Fill state and the reason behind</param>
        void OnOrderFilled(TORLAFENOrderFilledEvent OrderFilledEvent);

        /// <summary>
        /// fired when order completion mesage is sent. Only orders sent via PlaceOrderColl are confirmed, 
        /// completion messages of standalone orders are ignored.
        /// </summary>
        /// <param name="OrderConfirmedEvent">text of completion message</param>
        void OnOrderConfirmed(TORLAFENOrderConfirmedEvent OrderConfirmedEvent);

        /// <summary>
        /// raised when position list is changed in response to RequestPositionInfo call
        /// </summary>
        /// <param name="AvgPositionChangedEvent">Average position for a particular contract</param>
        void OnAvgPositionChanged(TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);


        /// <summary>
        /// Contains DOM data
        /// </summary>
        /// <param name="ContrID">Contract on which DOM is subscribed</param>
        /// <param name="DOMData">DOM data, can be null</param>
        void OnDOMChanged(string ContrID, OECDOMRowArr DOMData);

        /// <summary>
        /// Signals the contract state change
        /// </summary>
        /// <param name="Contr">Contract name</param>
        /// <param name="FullName">Contract fullname</param>
        /// <param name="bReady">True if the given contract is ready, otherwise false</param>
        void OnContractStatus(string Contr, string FullName, bool bReady);

        /// <summary>
        /// Signals the contract list is downloaded (RequestSymbolList)
        /// </summary>
        /// <param name="TransID">Cookie used to make the request</param>
        /// <param name="ContrData">List of the contracts attributes</param>
        void OnSymbolList(long TransID, TORLAFENContractData[] ContrData);

        /// <summary>
        /// Returns the order stete list (RequestOrderListHistory)
        /// </summary>
        void OnOrderHistoryState(long TransID, TORLAFENOrderStateEvent[] OrderStateEvent);

    };

    /// <summary>
    /// Raised when an access token is obtained. expires_in and refresh_token_expires_in are
    /// lifetimes passed through as long values; their unit is not set by the shown code.
    /// </summary>
    public delegate void OnAccessTokenReceivedEvent(string token, long expires_in, long refresh_token_expires_in);

    /// <summary>
    /// Same signature as OnAccessTokenReceivedEvent, so one handler method can serve both events.
    /// </summary>
    public delegate void OnAccessTokenRefreshedEvent(string token, long expires_in, long refresh_token_expires_in);

    /// <summary>
    /// Accounts and AccountNames are parallel arrays, matched by index, as in
    /// ITS_APIEvents.OnAccountList.
    /// </summary>
    public delegate void OnAccountListDelegate(string[] Accounts, string[] AccountNames);

    /// <summary>
    /// Reports authentication failures separately from OnError and OnConnectFailed.
    /// </summary>
    public delegate void OnAuthErrorEvent(string error);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnAvgPositionChanged so the event can be forwarded without conversion.
    /// </summary>
    public delegate void OnAvgPositionChangedDelegate(TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnBarsReceived; DataInfo tells which subscription the bars belong to.
    /// </summary>
    public delegate void OnBarsReceivedDelegate(TORLAFENDataInfo DataInfo, TORLAFENBarData BarData);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnConnectFailed; strReason is the error description.
    /// </summary>
    public delegate void OnConnectFailedDelegate(string strReason);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnConnected and carries no arguments.
    /// </summary>
    public delegate void OnConnectedDelegate();

    /// <summary>
    /// Mirrors ITS_APIEvents.OnContractData.
    /// </summary>
    public delegate void OnContractDataDelegate(TORLAFENContractData ContractData);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnContractStatus; bReady carries the contract's readiness.
    /// </summary>
    public delegate void OnContractStatusDelegate(string Contr, string FullName, bool bReady);

    /// <summary>
    /// ContrID is an int here but a string in ITS_APIEvents.OnDOMChanged, so forwarding between the
    /// two needs a conversion. DOMData may be null, as the interface notes.
    /// </summary>
    public delegate void OnDOMChangedDelegate(int ContrID, OECDOMRowArr DOMData);

    /// <summary>
    /// Unexpected tells whether the disconnect was unexpected, as in ITS_APIEvents.OnDisconnected.
    /// </summary>
    public delegate void OnDisconnectedDelegate(bool Unexpected);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnError.
    /// </summary>
    public delegate void OnErrorDelegate(string strMessage);

    /// <summary>
    /// Per the interface docs, only orders placed through PlaceOrderColl produce this confirmation.
    /// </summary>
    public delegate void OnOrderConfirmedDelegate(TORLAFENOrderConfirmedEvent OrderConfirmedEvent);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnOrderFilled; the event pairs base order data with the fill.
    /// </summary>
    public delegate void OnOrderFilledDelegate(TORLAFENOrderFilledEvent OrderFilledEvent);

    /// <summary>
    /// The event carries both the new and the old TORLAFENOrderState, so a handler can see the
    /// transition without keeping its own history.
    /// </summary>
    public delegate void OnOrderStateDelegate(TORLAFENOrderStateEvent OrderStateEvent);

    /// <summary>
    /// Receives the batched, column-wise quote struct rather than single OECRTData rows.
    /// </summary>
    public delegate void OnPriceChangedDelegate(OECRTDataArr RTData);

    /// <summary>
    /// Mirrors ITS_APIEvents.OnTicksReceived; the tick arrays are parallel by index.
    /// </summary>
    public delegate void OnTicksReceivedDelegate(TORLAFENDataInfo DataInfo, TORLAFENTickData TickData);
}
