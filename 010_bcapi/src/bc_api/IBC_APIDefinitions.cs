using System;
using System.Runtime.InteropServices;

using ddfplus;

namespace bc_api
{
    #region Interfaces
    [Guid("e8b54857-4a7a-4eb7-b6b6-da46c7ca6ae2")]
    public interface IBC_APIInterface 
    {

        /// <summary>
        /// Connects to BC API.
        /// </summary>
        /// <param name="strServer">server to connect</param>
        /// <param name="numPort">server port</param>
        /// <param name="strLogin">login</param>
        /// <param name="strPassword">password</param>
        int Connect(string strServer, ushort numPort, string strLogin, string strPassword);

        /// <summary>
        /// Sets the history server name
        /// </summary>
        /// <param name="strServer">specific server name</param>
        int SetHistoryServer(string strServer);

        /// <summary>
        /// Set Connection timeout
        /// </summary>
        /// <param name="Timeout">connection timeout</param>
        int SetHistoryTimeout(ushort Timeout);

        /// <summary>
        /// Breaks connection with the BC server.
        /// </summary>
        int Disconnect();

        /// <summary>
        /// Subscribe on contract
        /// </summary>
        /// <param name="strContract">contract symbol</param>
        int Subscribe(string strContract);

        /// <summary>
        /// Unsubscribe contract
        /// </summary>
        /// <param name="strContract">contract symbol</param>
        int Unsubscribe(string strContract);

        /// <summary>
        /// Request ticks
        /// </summary>
        /// <param name="TransID">Transaction ID</param>
        /// <param name="strContract">Contract</param>
        /// <param name="strExchange">Exchange</param>
        /// <param name="StartTime">From datetime</param>
        /// <param name="FinishTime">Till datetime</param>
        int RequestTicks(long TransID, String strContract, String strExchange, DateTime StartTime, DateTime FinishTime);

        /// <summary>
        /// Request minutes
        /// </summary>
        /// <param name="TransID">Transaction ID</param>
        /// <param name="strContract">Contract</param>
        /// <param name="strExchange">Exchange</param>
        /// <param name="StartTime">From datetime</param>
        /// <param name="FinishTime">Till datetime</param>
        int RequestMinutes(long TransID, String strContract, String strExchange, DateTime StartTime, DateTime FinishTime);

        /// <summary>
        /// Request days
        /// </summary>
        /// <param name="TransID">Transaction ID</param>
        /// <param name="strContract">Contract</param>
        /// <param name="strExchange">Exchange</param>
        /// <param name="StartTime">From datetime</param>
        /// <param name="FinishTime">Till datetime</param>
        int RequestDays(long TransID, String strContract, String strExchange, DateTime StartTime, DateTime FinishTime);

        /// <summary>
        /// Cancel history request
        /// </summary>
        int CancelHistoryRequest(long TransID);

        /// <summary>
        /// Called when calss is destroyed
        /// </summary>
        int OnDestroy();

        /// <summary>
        /// Used in history reconnect to send RT data reqeusts from the very begining
        /// </summary>
        int SendRTRequests();

        /// <summary>
        /// Requests symbol list
        /// </summary>
        int RequestSymbolList(String strSymbol, String strExchange);

        /// <summary>
        /// Call this function to restart SID logic in case storage disconnect
        /// </summary>
        int StartDisconnect();

    }
    #endregion

    #region Events delegates

    public delegate void OnConnectionReadyDelegate();
    public delegate void OnConnectionErrorDelegate();
    public delegate void OnConnectionLostDelegate();
    public delegate void OnDisconnectedDelegate();
    public delegate void OnErrorDelegate(String strError);
    /// <summary>
    /// Prices arrive in batches; one call may carry updates for several symbols.
    /// </summary>
    public delegate void OnPriceChangedDelegate(BCRTData[] RTData);
    public delegate void OnSymbolListDelegate(String strSymbol, String strExchange, BCContractData[] ContrData);

    #endregion

    #region Events interfaces
    /// <summary>
    /// Dual interface lets COM clients bind either early through the vtable or late through
    /// IDispatch, so method order and signatures are part of the contract and must not change.
    /// </summary>
    [Guid("a1c41b21-75e9-429d-bd3b-62ddd0f0bf0e")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IBC_APIEvents : IDisposable
    {
        void OnConnectionReady();

        void OnConnectionError();

        void OnConnectionLost();

        void OnDisconnected();

        void OnError(String strError);

        /// <summary>
        /// Receives the whole batch of real-time records in one call rather than one call per
        /// symbol.
        /// </summary>
        void OnPriceChanged(BCRTData[] RTData);

        /// <summary>
        /// Returns the symbol and exchange that were passed to RequestSymbolList, together with the
        /// matching contract records.
        /// </summary>
        void OnSymbolList(String strSymbol, String strExchange, BCContractData[] ContrData);
    }
    #endregion

    #region Event delegates
    /// <summary>
    /// The time, price and size arrays are parallel: index i of each describes the same tick, so
    /// they must have equal length.
    /// </summary>
    public delegate void OnTicksReceivedDelegate(long TransID, string strSymbol, DateTime[] TickTime, float[] TickPrice, int[] TickSize);
    /// <summary>
    /// All bar arrays are parallel, one entry per minute bar at the same index.
    /// </summary>
    public delegate void OnMinutesReceivedDelegate(long TransID, string strSymbol, DateTime[] MinuteTime, float[] Open, float[] High, float[] Low, float[] Close, int[] Volume);
    /// <summary>
    /// Same parallel layout as minute bars, plus an open interest array of equal length.
    /// </summary>
    public delegate void OnDaysReceivedDelegate(long TransID, string strSymbol, DateTime[] DayTime, float[] Open, float[] High, float[] Low, float[] Close, int[] Volume, int[] OI);
    public delegate void OnHistoryRequestCanceledDelegate(long TransID, string strSymbol);
    public delegate void OnHistoryRequestCompletedDelegate(long TransID, string strSymbol);

    #endregion

    #region Event interfaces

    /// <summary>
    /// First version of the history event interface; its OnDaysReceived has no open interest array,
    /// unlike the day delegate.
    /// </summary>
    [Guid("ad99bc1f-c099-4982-acae-540c4c8a1612")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IBC_APIHTEvents : IDisposable
    {
        void OnConnectionReady();

        void OnConnectionError();

        void OnConnectionLost();

        void OnDisconnected();

        void OnError(String strError);

        void OnTicksReceived(long TransID, string strSymbol, DateTime[] TickTime, float[] TickPrice, int[] TickSize);

        void OnMinutesReceived(long TransID, string strSymbol, DateTime[] MinuteTime, float[] Open, float[] High, float[] Low, float[] Close, int[] Volume);

        /// <summary>
        /// Lacks the OI array that OnDaysReceivedDelegate carries, so open interest cannot reach
        /// sinks that implement only this interface.
        /// </summary>
        void OnDaysReceived(long TransID, string strSymbol, DateTime[] DayTime, float[] Open, float[] High, float[] Low, float[] Close, int[] Volume);

        void OnHistoryRequestCanceled(long TransID, string strSymbol);

        void OnHistoryRequestCompleted(long TransID, string strSymbol);
    }
    #endregion

    #region Event interfaces version 2.

    /// <summary>
    /// A separate GUID keeps the first interface's layout intact for existing sinks, and the only
    /// change is open interest on daily bars.
    /// </summary>
    [Guid("76f5d54f-de89-4d82-a6ec-a7fd37ea0ace")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual), ComVisible(true)]
    public interface IBC_APIHTEvents2 : IDisposable
    {
        void OnConnectionReady();

        void OnConnectionError();

        void OnConnectionLost();

        void OnDisconnected();

        void OnError(String strError);

        void OnTicksReceived(long TransID, string strSymbol, DateTime[] TickTime, float[] TickPrice, int[] TickSize);

        void OnMinutesReceived(long TransID, string strSymbol, DateTime[] MinuteTime, float[] Open, float[] High, float[] Low, float[] Close, int[] Volume);

        /// <summary>
        /// Adds the OI array, parallel to the other day arrays.
        /// </summary>
        void OnDaysReceived(long TransID, string strSymbol, DateTime[] DayTime, float[] Open, float[] High, float[] Low, float[] Close, int[] Volume, int[] OI);

        void OnHistoryRequestCanceled(long TransID, string strSymbol);

        void OnHistoryRequestCompleted(long TransID, string strSymbol);
    }
    #endregion

    #region Helper Interfaces

    /// <summary>
    /// TransID is the key that ties each history callback and cancel back to the request that
    /// started it.
    /// </summary>
    public interface IBC_HistoryRequest
    {
        /// <summary>
        /// Sets transaction id for the request
        /// </summary>
        void SetTransID(long TransID);

        /// <summary>
        /// Gets transaction id for the request
        /// </summary>
        long GetTransID();

        /// <summary>
        /// Gets contract symbol for the request
        /// </summary>
        string GetReqSymb();
    }

    #endregion //helper interfaces

    #region History Data

    /// <summary>
    /// Picks which history callback is used: ticks, minutes or days.
    /// </summary>
    public enum EHistoryRequestType
    {
        HT_Tick,
        HT_Minute,
        HT_Day
    } 
    #endregion
}
