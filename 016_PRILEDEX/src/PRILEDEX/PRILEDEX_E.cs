/*
 * Declares the contract between a client and a trading back end. ITS_APIInterface holds the calls
 * a client makes: setting up, connecting, subscribing to data, requesting history and contract
 * lists, and placing or cancelling orders. ITS_APIEvents holds the callbacks that bring results
 * back. Delegate types matching most callback signatures let handlers be stored as .NET delegates.
 * The structs and enums passed through both interfaces are declared in the other files of this
 * namespace. Every command returns an int.
 */
using PRILEDEX;
using System;
using System.Runtime.InteropServices;

namespace PRILEDEX
{
    /// <summary>
    /// Command side of the API. Each call takes plain values or the sequential-layout structs from
    /// PRILEDEX_S.cs, and struct arguments are passed by value.
    /// </summary>
    [Guid("69057eaa-7f66-4f32-b21d-ede883209628")]
    public interface ITS_APIInterface
    {
        int Initialize(
            TORLAFENConnectParams ConnectParams);

        int UnInitialize();

        int RequestAccountList();

        int Connect();

        int Disconnect();

        int IsContractReady(
            string strContract);

        /// <summary>
        /// Subscribe and Unsubscribe take the same TORLAFENDataInfo type that OnTicksReceived and
        /// OnBarsReceived hand back, so a handler can compare a received descriptor with the one it
        /// subscribed with.
        /// </summary>
        int Subscribe(
            TORLAFENDataInfo SubscrInfo);

        int Unsubscribe(
            TORLAFENDataInfo SubscrInfo);

        int RequestHistory(
            TORLAFENHistoryRequestParams HistoryRequestParams);

        /// <summary>
        /// TransID is a long, the same type as the TransID carried by OnSymbolList. ContrType is
        /// one of the TORLAFENContractType values, which start at 0 with BaseContract.
        /// </summary>
        int RequestSymbolList(
            long TransID,
            string strSymbol,
            string strExchange,
            TORLAFENContractType ContrType);

        int RequestContractList(
            TORLAFENContractData ContractData);

        int PlaceOrder(
            string strContract,
            TORLAFENOrderParams OrderParams);

        /// <summary>
        /// Sends several orders together: TORLAFENOrderCollParams pairs an array of
        /// TORLAFENOrderParams with a batch kind, OrderBatch or OCOBatch.
        /// </summary>
        int PlaceOrderColl(
            string strContract,
            TORLAFENOrderCollParams OrderCollParams);

        /// <summary>
        /// Takes an int order ID, the same type as m_IntOrderID in TORLAFENOrderParams and
        /// TORLAFENOrderBaseData.
        /// </summary>
        int CancelOrder(
            int IntOrderID);

        int RequestPositionInfo(
            string strContract);

        int SendCurrentPrices();

        int StartReplay(
            TORLAFENReplayType ReplayType);

        int SetReconnectPeriod(
            int ReconnectPeriod);

        int IsRemoteHostingEnabled();

        int IsConnectionClosed();

        /// <summary>
        /// Value is passed by ref, so the callee can replace the caller's string with the looked-up
        /// result.
        /// </summary>
        int GetConfigValue(
            string Name,
            ref string Value);

        /// <summary>
        /// RTData is passed by ref so the callee can fill the caller's column-wise price struct,
        /// the same OECRTDataArr type that OnPriceChanged delivers.
        /// </summary>
        int GetCurPrices(
            string strContract,
            ref OECRTDataArr RTData);

        int RequestOrderListHistory(
            TORLAFENHistoryRequestParams HistoryRequestParams);

        int SetCalcStatusLine(
            bool CalcStatusLine);

        /// <summary>
        /// Same options as m_bNativeStopPrice and m_bConvertSTLToLMT in TORLAFENConnectParams,
        /// settable after connecting.
        /// </summary>
        int SetConvertOptions(
            bool bNativeStopPrice,
            bool bConvertSTLToLMT);
    }

    /// <summary>
    /// Callback side. InterfaceIsDual exposes the methods through both IDispatch and a vtable, and
    /// the interface also extends IDisposable, so an implementer must provide Dispose alongside
    /// every handler.
    /// </summary>
    [Guid("fe844d6f-a61a-4edd-92a0-722c12fc1ba7")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface ITS_APIEvents : IDisposable
    {
        void OnConnected();

        void OnConnectFailed(
            string strReason);

        void OnDisconnected(
            bool Unexpected);

        /// <summary>
        /// Accounts and AccountNames arrive as two separate string arrays rather than one array of
        /// pairs.
        /// </summary>
        void OnAccountList(
            string[] Accounts,
            string[] AccountNames);

        void OnPriceChanged(
            OECRTDataArr RTData);

        void OnTicksReceived(
            TORLAFENDataInfo DataInfo,
            TORLAFENTickData TickData);

        void OnBarsReceived(
            TORLAFENDataInfo DataInfo,
            TORLAFENBarData BarData);

        void OnError(
            string strMessage);

        void OnContractData(
            TORLAFENContractData ContractData);

        void OnOrderState(
            TORLAFENOrderStateEvent OrderStateEvent);

        void OnOrderFilled(
            TORLAFENOrderFilledEvent OrderFilledEvent);

        void OnOrderConfirmed(
            TORLAFENOrderConfirmedEvent OrderConfirmedEvent);

        void OnAvgPositionChanged(
            TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);

        /// <summary>
        /// DOM updates arrive as OECDOMRowArr, a struct of per-column arrays whose Operation
        /// entries are E_DOMOperation values.
        /// </summary>
        void OnDOMChanged(
            string Contr,
            OECDOMRowArr DOMData);

        void OnContractStatus(
            string Contr,
            string FullName,
            bool bReady);

        void OnSymbolList(
            long TransID,
            TORLAFENContractData[] ContrData);

        /// <summary>
        /// Carries a TransID and an array of order state events, unlike OnOrderState, which carries
        /// a single event.
        /// </summary>
        void OnOrderHistoryState(
            long TransID,
            TORLAFENOrderStateEvent[] OrderStateEvent);
    }

    /// <summary>
    /// Each delegate below repeats the parameter list of the ITS_APIEvents method with the same
    /// name, so any method with that signature can be assigned to it.
    /// </summary>
    public delegate void OnConnectedDelegate();
    public delegate void OnConnectFailedDelegate(string strReason);
    public delegate void OnDisconnectedDelegate(bool Unexpected);
    public delegate void OnAccountListDelegate(string[] Accounts, string[] AccountNames);
    public delegate void OnPriceChangedDelegate(OECRTDataArr RTData);
    public delegate void OnTicksReceivedDelegate(TORLAFENDataInfo DataInfo, TORLAFENTickData TickData);
    public delegate void OnBarsReceivedDelegate(TORLAFENDataInfo DataInfo, TORLAFENBarData BarData);
    public delegate void OnErrorDelegate(string strMessage);
    public delegate void OnContractDataDelegate(TORLAFENContractData ContractData);
    public delegate void OnOrderStateDelegate(TORLAFENOrderStateEvent OrderStateEvent);
    public delegate void OnOrderFilledDelegate(TORLAFENOrderFilledEvent OrderFilledEvent);
    public delegate void OnOrderConfirmedDelegate(TORLAFENOrderConfirmedEvent OrderConfirmedEvent);
    public delegate void OnAvgPositionChangedDelegate(TORLAFENAvgPositionChangedEvent AvgPositionChangedEvent);
    public delegate void OnDOMChangedDelegate(string Contr, OECDOMRowArr DOMData);
    public delegate void OnContractStatusDelegate(string Contr, string FullName, bool bReady);
}
