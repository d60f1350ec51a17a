/*
 * Declares managed wrappers for three COM classes of a trading proxy, plus the enums that their
 * calls and events use. Each wrapper class has a CLSID, so constructing it creates the COM object.
 * Its extern members have no managed body, and the runtime forwards every call through the COM
 * interfaces the class lists. Events on the wrappers are raised through the source interfaces
 * named in ComSourceInterfaces, so a handler runs only after it is attached. Enum values cross as
 * plain integers, so the explicit numbers carry the meaning, not the declaration order.
 */
namespace ATCenterProxy.interop {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Wraps the profile coclass. ClassInterfaceType.None means no class interface is generated, so
    /// callers reach the members through the listed interfaces. The ComSourceInterfaces string is a
    /// null-separated list of interface names ended by a double null. Here it names one source
    /// interface, which feeds the six events below.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("6A127643-4A8E-41E4-94E3-1CF1F8BEA686")]
    [ComSourceInterfaces("ATCenterProxy.interop.ITC_TradingProfileDataChange\0\0")]
    public class CProfileClass : ITC_TradingProfile, CProfile, ITC_TradingProfileDataChange_Event, ITC_ManualTrading, ITC_ATMTrading, ITC_ATMTradingContext, ITS_ProfileDataChanged, ITS_DataChanged, ITS_RTDataSink {
        /// <summary>
        /// The runtime supplies each event's add and remove. Adding a handler makes the runtime
        /// hook a sink onto the COM object's connection point for the source interface.
        /// </summary>
        public virtual extern event ITC_TradingProfileDataChange_OnRealTimeEventHandler OnRealTime;
        public virtual extern event ITC_TradingProfileDataChange_OnConnectionChangedEventHandler OnConnectionChanged;
        public virtual extern event ITC_TradingProfileDataChange_OnEzirohtuaChangedEventHandler OnEzirohtuaChanged;
        public virtual extern event ITC_TradingProfileDataChange_OnSymbolMappingChangedEventHandler OnSymbolMappingChanged;
        public virtual extern event ITC_TradingProfileDataChange_OnRealTime2EventHandler OnRealTime2;
        public virtual extern event ITC_TradingProfileDataChange_OnRealTime3EventHandler OnRealTime3;

        
        /// <summary>
        /// Each InternalCall extern here has no managed body, and the runtime dispatches it to the
        /// COM object. DispId gives the dispatch number used when the member is called late-bound
        /// through IDispatch. Members without it carry no DispId in this declaration.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void Connect([In()] int cmdID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void Disconnect([In()] int cmdID);

        /// <summary>
        /// The parent window handle arrives as a 64-bit unsigned integer, so a managed IntPtr must
        /// be converted first, for example with (ulong)handle.ToInt64().
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern void ShowSettings([In()] ulong ParentHWND);

        /// <summary>
        /// Both results come back as out parameters. The BStr marshalling turns the returned BSTR
        /// into a new managed string, so the caller gets no buffer to free.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(18)]
        public virtual extern void AutoFitBrokerSymbol([In()] MTPA_MCSymbolInfo2 MCSymbol, out MTPA_MCSymbolInfo2 pBrokerSymbol, [MarshalAs(UnmanagedType.BStr)] out string BrokerSymbolName);

        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT, so the boxed
        /// value's runtime type decides the VARIANT type that crosses over.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern void PutSymbolMappingData([In()] int cmdID, [In()] [MarshalAs(UnmanagedType.Struct)] object pVal);

        /// <summary>
        /// This is one of two PlaceOrder overloads. It takes the order fields one by one and passes
        /// the good-till date as a VARIANT. The other overload takes a single MTPA_SOrder3.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlaceOrder([In()] int cmdID, [In()] MTPA_OrdrActn _action, [In()] MTPA_OrdrCtgry _category, [In()] int _contracts, [In()] double stop_price, [In()] double limit_price, [In()] ETM_OrderTIF _tif_t, [In()] [MarshalAs(UnmanagedType.Struct)] object _GTD_date);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlaceOrder2([In()] int cmdID, [In()] MTPA_SOrder3 _order);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void GetCurrentSymbolEx(out MTPA_MCSymbolInfo2 Symbol, [MarshalAs(UnmanagedType.BStr)] out string DataFeed);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutCurrentSymbolEx([In()] MTPA_MCSymbolInfo2 Symbol, [In()] [MarshalAs(UnmanagedType.BStr)] string DataFeed);

        /// <summary>
        /// Takes the same arguments as PlaceOrder2, but this call returns an int from the COM side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int PlaceOrder3([In()] int cmdID, [In()] MTPA_SOrder3 _order);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ModifyOrder([In()] int cmdID, [In()] int _id, [In()] MTPA_SOrder3 _order, [In()] MTPA_ModifiableOrderFields _flds);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void CancelOrder([In()] int cmdID, [In()] int _id);

        /// <summary>
        /// The whole orders array goes across in one call, and an int array comes back.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int[] PlaceOCOGroupOrders([In()] int cmdID, [In()] MTPA_OCOGroupType _type, [In()] MTPA_SOrder3[] orders);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutCurrentSymbolExSync([In()] MTPA_MCSymbolInfo2 Symbol, [In()] [MarshalAs(UnmanagedType.BStr)] string DataFeed);

        /// <summary>
        /// Bid and ask cross as VARIANTs, so each can be any boxed value the VARIANT marshaller
        /// accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PutProxyBidAskValues([In()] [MarshalAs(UnmanagedType.Struct)] object _vtBid, [In()] [MarshalAs(UnmanagedType.Struct)] object _vtAsk);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern int[] GetSupportedTIFs([In()] MTPA_OrdrCtgry _order_category);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlaceOrder([In()] int cmdID, [In()] MTPA_SOrder3 _order);

        /// <summary>
        /// UnmanagedType.Interface means the argument must be an object implementing
        /// ITC_ATMStrategyItem, and the runtime passes its COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void PlaceATM([In()] int cmdID, [In()] [MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _atm);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachATM2Order([In()] int cmdID, [In()] [MarshalAs(UnmanagedType.Interface)] ITC_OrderItem _order, [In()] [MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _atm);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void AttachATM2Position([In()] int cmdID, [In()] [MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _atm);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnATMPlaced([In()] [MarshalAs(UnmanagedType.Interface)] ITC_ATMStrategyItem _atm);

        /// <summary>
        /// SpecialName marks get_TogglePause and set_TogglePause as the accessor pair of a
        /// property. The setter takes its value by reference, so a caller passes ref to an int
        /// variable.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern int get_TogglePause();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [SpecialName()]
        public virtual extern void set_TogglePause([In()] ref int _val);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnConnectionChange([In()] MTPA_ConnectionState _data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnEzirohtuaChange([In()] bool _val);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnAdded([In()] [MarshalAs(UnmanagedType.Struct)] object _data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnRemoved([In()] [MarshalAs(UnmanagedType.Struct)] object _data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnChanged([In()] [MarshalAs(UnmanagedType.Struct)] object _data);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnPaused([In()] int _bPaused);

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void OnRT([In()] [MarshalAs(UnmanagedType.Struct)] object _data);
    }

    /// <summary>
    /// Wraps the strategy positions collection coclass. Its null-separated source list names two
    /// interfaces before the closing double null, one for OnDataChanged and one for OnItemChanged.
    /// Apply, ApplySync and Clear are argument-free calls dispatched to the COM object.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("729585ED-6B06-4CAA-97B0-43DA59703A9C")]
    [ComSourceInterfaces("ATCenterProxy.interop.ITC_ListItemsChanged\0ATCenterProxy.interop.ITC_ItemsChanged\0\0")]
    public class CStrategyPositionsCollClass : ITC_OpenPositionList, CStrategyPositionsColl, ITC_ListItemsChanged_Event, ITC_PositionListFilter, ITC_Clearable, ITC_ItemContent, ITC_ItemsChanged_Event {
        public virtual extern event ITC_ItemsChanged_OnItemChangedEventHandler OnItemChanged;
        public virtual extern event ITC_ListItemsChanged_OnDataChangedEventHandler OnDataChanged;


        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Apply();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void ApplySync();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
    }

    /// <summary>
    /// Wraps the command coclass, whose single OnChange event comes from one source interface.
    /// fromCommandExecute2 takes the same cmdID as fromCommandExecute plus a showDialog int.
    /// </summary>
    [ComImport()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("432378B4-EB6C-373F-B206-1CA59D0F81E2")]
    [ComSourceInterfaces("ATCenterProxy.interop.ITC_CommandChanged\0\0")]
    public class CmdBaseClass : ITC_Command, CmdBase, ITC_CommandChanged_Event {
        public virtual extern event ITC_CommandChanged_OnChangeEventHandler OnChange;


        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void Execute();

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void fromCommandExecute([In()] int cmdID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern void fromEventExecute([In()] int eventID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern void fromCommandExecute2([In()] int cmdID, [In()] int showDialog);
    }

    public enum EATM_OffsetType {
        eATM_OT_Price = 0,
        eATM_OT_Points = 1,
        eATM_OT_Cash = 2,
        eATM_OT_Percent = 3
    }

    public enum EOCOGroupType {
        eOCOGT_None = 0,
        eOCOGT_CancelOthers = 1,
        eOCOGT_ReduceSize = 2
    }

    public enum EPyramidingOptions {
        eNoPyramiding = 0,
        eAllowDifferent = 1,
        eAllowSame = 2
    }

    /// <summary>
    /// No member has the value 0, so default(ETM_ATMStrategyType) or an unset field holds 0, which
    /// matches no named member. The same holds for ETM_ChangeTypeOfEvent, ETM_OrderAction,
    /// ETM_OrderType, ETM_DataSourceTypes, ETM_FilterOrdersSources and ETM_TurnATOptions.
    /// </summary>
    public enum ETM_ATMStrategyType {
        eATMST_Stop = 1,
        eATMST_Limit = 2,
        eATMST_StopLimit = 3,
        eATMST_BreakOut = 4,
        eATMST_Fade = 5,
        eATMST_BOutFadeLong = 6,
        eATMST_BOutFadeShort = 7,
        eATMST_Brackets = 8,
        eATMST_BreakEven = 9,
        eATMST_TrailingStop = 10,
        eATMST_StopLoss = 11,
        eATMST_ProfitTarget = 12,
        eATMST_MASTER = 13
    }

    public enum ETM_ChangeTypeOfEvent {
        eTM_CTOE_Added = 1,
        eTM_CTOE_Deleted = 2,
        eTM_CTOE_Updated = 3,
        eTM_CTOE_ReloadComplete = 4,
        eTM_CTOE_ReloadStart = 5,
        eTM_CTOE_DeletedAll = 6,
        eTM_CTOE_Moved = 7,
        eTM_CTOE_TestMsgAdded = 8
    }

    /// <summary>
    /// UnknownCmd is -1 and the other commands run from 0 to 33 without gaps, so any value outside
    /// -1 to 33 names no command.
    /// </summary>
    public enum ETM_Commands {
        eTM_Cmd_UnknownCmd = -1,
        eTM_Cmd_CancelOrder = 0,
        eTM_Cmd_CancelAllOrdersForProfile = 1,
        eTM_Cmd_CancelAllOrdersForSymbol = 2,
        eTM_Cmd_CancelAllOrdersForSymbolSimple = 3,
        eTM_Cmd_CancelAllOrdersByPosition = 4,
        eTM_Cmd_ClosePosition = 5,
        eTM_Cmd_ClosePositionSimple = 6,
        eTM_Cmd_ChangeOrder = 7,
        eTM_Cmd_ChangeOrderQuantity = 8,
        eTM_Cmd_ChangeOrderLimitPrice = 9,
        eTM_Cmd_ChangeOrderStopPrice = 10,
        eTM_Cmd_CancelAllOrders = 11,
        eTM_Cmd_CloseAllPositions = 12,
        eTM_Cmd_FlattenEverything = 13,
        eTM_Cmd_CancelAllOrdersFromOrderList = 14,
        eTM_Cmd_CloseAllPositionsFromPositionsList = 15,
        eTM_Cmd_ReverseAllPositionsFromPositionsList = 16,
        eTM_Cmd_ReversePosition = 17,
        eTM_Cmd_CancelAsks = 18,
        eTM_Cmd_CancelBids = 19,
        eTM_Cmd_AttachATM2Order = 20,
        eTM_Cmd_CancelAllATMsForPosition = 21,
        eTM_Cmd_CancelAllATMsForSymbol = 22,
        eTM_Cmd_CancelAllATMs = 23,
        eTM_Cmd_CancelAllATMsFromATMsList = 24,
        eTM_Cmd_CancelATM = 25,
        eTM_Cmd_AttachATM2Position = 26,
        eTM_Cmd_ShowOrderOnChart = 27,
        eTM_Cmd_ShowPositionOnChart = 28,
        eTM_Cmd_ShowStrategyPositionOnChart = 29,
        eTM_Cmd_ShowOrderInHistoryBrowser = 30,
        eTM_Cmd_ShowOrderExecutionSettings = 31,
        eTM_Cmd_ShowLogSettings = 32,
        eTM_Cmd_FormatOrderPrice = 33
    }

    /// <summary>
    /// These values are not separate bits. Connected, 768, equals Disconnected 256 | Connecting
    /// 512, so a bit test such as (v &amp; 256) != 0 is true for both Disconnected and Connected.
    /// Connecting is declared last although its value lies between the other two.
    /// </summary>
    public enum ETM_ConnectionChanged {
        eTM_CC_Disconnected = 256,
        eTM_CC_Connected = 768,
        eTM_CC_Connecting = 512
    }

    /// <summary>
    /// Each value is a single bit, so sources can be combined with |. For example, StrategyOrders 1
    /// | OpenPositions 16 gives 17, and each bit can still be tested on its own. The type has no
    /// [Flags] attribute, so ToString on a combined value prints the number.
    /// </summary>
    public enum ETM_DataSourceTypes {
        eTM_DST_StrategyOrders = 1,
        eTM_DST_StrategyPositions = 2,
        eTM_DST_Logs = 4,
        eTM_DST_Accounts = 8,
        eTM_DST_OpenPositions = 16,
        eTM_DST_ATMs = 32,
        eTM_DST_PositionHistory = 64,
        eTM_DST_Alerts = 128
    }

    public enum ETM_FilterOrdersSources {
        eTM_FOS2_Manual = 1,
        eTM_FOS2_Strategy = 2
    }

    /// <summary>
    /// Pending through Rejected are single bits, but Ignored 9 is 8 | 1 and Test 11 is 8 | 2 | 1.
    /// So a bit test for Rejected, (v &amp; 8) != 0, is also true for Ignored and Test.
    /// </summary>
    public enum ETM_FilterOrdersStates {
        eTM_FOS_Pending = 1,
        eTM_FOS_Filled = 2,
        eTM_FOS_Cancelled = 4,
        eTM_FOS_Rejected = 8,
        eTM_FOS_Ignored = 9,
        eTM_FOS_Test = 11
    }

    public enum ETM_MessageCategory {
        eTM_MC_Information = 0,
        eTM_MC_Warning = 1,
        eTM_MC_Error = 2
    }

    public enum ETM_OrderAction {
        eTM_OA_Buy = 1,
        eTM_OA_Sell = 2
    }

    /// <summary>
    /// Values are set explicitly, so MarketRange keeps 5 even though it is declared second.
    /// Unsupported, 0, is also the default value of the type.
    /// </summary>
    public enum ETM_OrderCategory {
        eTM_OC_Unsupported = 0,
        eTM_OC_Market = 1,
        eTM_OC_MarketRange = 5,
        eTM_OC_Stop = 2,
        eTM_OC_Limit = 3,
        eTM_OC_StopLimit = 4
    }

    /// <summary>
    /// Saved is -10, below every other state, and PartiallyFilled 7 is declared before PreCancelled
    /// 6. Ordering comparisons follow these numbers, not the declaration order.
    /// </summary>
    public enum ETM_OrderState {
        eTM_OS_Saved = -10,
        eTM_OS_PreSubmitted = 0,
        eTM_OS_Submitted = 1,
        eTM_OS_Cancelled = 2,
        eTM_OS_Filled = 3,
        eTM_OS_Rejected = 4,
        eTM_OS_Sent = 5,
        eTM_OS_PartiallyFilled = 7,
        eTM_OS_PreCancelled = 6,
        eTM_OS_PreChanged = 8,
        eTM_OS_Ignored = 9
    }

    /// <summary>
    /// Unsupported is -1 and UNSPECIFIED is 0, so an unset field of this type reads as UNSPECIFIED,
    /// not Unsupported.
    /// </summary>
    public enum ETM_OrderTIF {
        eTM_TIF_Unsupported = -1,
        eTM_TIF_UNSPECIFIED = 0,
        eTM_TIF_DAY = 1,
        eTM_TIF_GTC = 2,
        eTM_TIF_GTD = 3,
        eTM_TIF_IOC = 4,
        eTM_TIF_FOK = 5,
        eTM_TIF_AON = 6
    }

    public enum ETM_OrderType {
        eTM_OT_Entry = 1,
        eTM_OT_Exit = 2
    }

    /// <summary>
    /// Each value is a single bit and can be combined, for example CancelOrders 1 |
    /// ShowCancelOrdersDlg 4 = 5.
    /// </summary>
    public enum ETM_TurnATOptions {
        eTM_TATO_CancelOrders = 1,
        eTM_TATO_ClosePosition = 2,
        eTM_TATO_ShowCancelOrdersDlg = 4,
        eTM_TATO_ShowClosePositionDlg = 8
    }

    public enum ETradeSizeMode {
        eFixedShares = 0,
        eDollarsPerTrade = 1,
        ePercentOfEquity = 2
    }

    public enum ETraderEmulateOrderParam {
        eTEO_Native = 0,
        eTEO_BidAsk = 1,
        eTEO_Trade = 2,
        eTEO_BidAskM = 3,
        eTEO_TradeM = 4
    }
}
