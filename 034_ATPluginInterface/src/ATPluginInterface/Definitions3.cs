using System.Runtime.InteropServices;

namespace ATPluginInterfaceInterop
{
    // The newer interfaces of the trading-plugin contract that 007, 022 and 045 implement or call.
    // Their members are taken from those callers; the host's type library that fixes their IIDs is
    // not in the code base, so the IIDs are the ones the CLR derives from the names. A host reaches
    // the plug-ins' members by name through their classes' dual class interface (AutoDual); the
    // host's own events interfaces below are dispatch interfaces, and 045 calls the first of them
    // by member name where the host doesn't answer to its IID.

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPlugin3
    {
        [DispId(1)]
        int PlaceOrder([In] int TraderId, [In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Account, [In, MarshalAs(UnmanagedType.Struct)] object AdditionalParams, [In] MTPA_SOrder3 Order);

        [DispId(2)]
        void RequestUpdates([In] MTPA_UpdatableItems _update_cat);

        [DispId(3)]
        void RequestMarketPosition([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginInfo3
    {
        /// <summary>
        /// The MTPA_OrdrExecRestriction values that an order of this category may carry.
        /// </summary>
        [DispId(1)]
        int[] get_SupportedTIFs([In] MTPA_OrdrCtgry OrderCategory);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginSymbology
    {
        [DispId(1)]
        void SubscribeToRT([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName);

        [DispId(2)]
        void UnsubscribeFromRT([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName);

        [DispId(3)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BrokerSymbolName([In] MTPA_MCSymbolInfo MCSymbolInfo);

        [DispId(4)]
        MTPA_MCSymbolInfo2 get_MCSymbolInfo([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginOrdersModify
    {
        [DispId(1)]
        void ModifyOrder([In] int TraderId, [In] int OrderID, [In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Account, [In, MarshalAs(UnmanagedType.Struct)] object AdditionalParams, [In] MTPA_SOrder Order, [In] MTPA_ModifiableOrderFields fFields);

        [DispId(2)]
        MTPA_ModifiableOrderFields ModifiableFields { get; }
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginOrders3Modify
    {
        [DispId(1)]
        void ModifyOrder([In] int TraderId, [In] int OrderID, [In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Account, [In, MarshalAs(UnmanagedType.Struct)] object AdditionalParams, [In] MTPA_SOrder3 Order, [In] MTPA_ModifiableOrderFields fFields);
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginPropertiesWindow2
    {
        [DispId(1)]
        bool ShowProperties([In, MarshalAs(UnmanagedType.U8)] ulong ParentHWND, [In, MarshalAs(UnmanagedType.Interface)] MTPA_HOST_ITradingPlugin Host, [In] MTPA_MCSymbolInfo2 MCSymbolInfo);

        [DispId(2)]
        bool SetDefaultProperties([In, MarshalAs(UnmanagedType.Interface)] MTPA_HOST_ITradingPlugin Host, [In] MTPA_MCSymbolInfo2 MCSymbolInfo);
    }

    /// <summary>
    /// Host callbacks for connection, order, account and position state.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MTPA_HOST_ITradingPluginEvents3
    {
        [DispId(1)]
        void OnConnectionState([In] MTPA_ConnectionState State, [In, MarshalAs(UnmanagedType.BStr)] string Message);

        [DispId(2)]
        void OnOrderState([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Account, [In] int OrderID, [In] MTPA_SOrder3 Order, [In] MTPA_OrdrsStatus State, [In] int FilledQuantity, [In] double AvgFilledPrice, [In] double LastFilledPrice, [In, MarshalAs(UnmanagedType.BStr)] string BrokerOrderID, [In, MarshalAs(UnmanagedType.BStr)] string Message);

        [DispId(3)]
        void OnMarketPosition([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Account, [In] int MarketPosition, [In] double AvgEntryPrice);

        [DispId(4)]
        void OnAccountUpdates([In, MarshalAs(UnmanagedType.BStr)] string Account, [In] MTPA_AccountAttribites Attribute, [In] double Value);

        [DispId(5)]
        void OnAccountUpdatesEx([In, MarshalAs(UnmanagedType.BStr)] string Account, [In, MarshalAs(UnmanagedType.BStr)] string Name, [In, MarshalAs(UnmanagedType.BStr)] string Value);

        [DispId(6)]
        void OnPositionUpdates2([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.BStr)] string Account, [In] MTPA_PositionAttribites Attribute, [In] double Value, [In, MarshalAs(UnmanagedType.BStr)] string Currency);
    }

    /// <summary>
    /// Real-time callback that carries the volume of the tick as well.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface MTPA_HOST_ITradingPluginEvents5
    {
        [DispId(1)]
        void OnRealTime([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In] MTPA_RTPriceType TickType, [In] double TickValue, [In] long Volume);
    }

    /// <summary>
    /// Execution restrictions a plugin reports through get_SupportedTIFs; the numbers are those of
    /// MTPA_OrdrTimeInForce.
    /// </summary>
    public enum MTPA_OrdrExecRestriction
    {
        MTPA_EXEC_NONE = MTPA_OrdrTimeInForce.eMTPA_TIF_UNSPECIFIED,
        MTPA_EXEC_DAY = MTPA_OrdrTimeInForce.eMTPA_TIF_DAY,
        MTPA_EXEC_IMMEDIATE_OR_CANCEL = MTPA_OrdrTimeInForce.eMTPA_TIF_IOC,
        MTPA_EXEC_FILL_OR_KILL = MTPA_OrdrTimeInForce.eMTPA_TIF_FOK,
    }
}
