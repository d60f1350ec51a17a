/*
 * Declares the COM contract between a trading plugin and its host, along with the order, symbol
 * and status types that cross that boundary. The host passes a MTPA_HOST_ITradingPluginEvents
 * callback object to the plugin's Initialize, and the plugin reports ticks and messages back
 * through it. The optional info, serialization, properties-window and symbology interfaces carry
 * account lists, persisted parameters, trader properties and broker symbol names. Structs use
 * sequential layout with explicit marshal types so their memory matches the native side, and
 * several enums are bit sets combined with OR.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ATPluginInterfaceInterop
{
    /// <summary>
    /// Dual interface, so callers can bind through the vtable or late-bind through IDispatch using
    /// the DispId values. Reordering members or changing a DispId breaks existing callers.
    /// </summary>
    [ComVisibleAttribute(true)]
    [GuidAttribute("6106559D-856E-42BF-AC56-54A8E16774DB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPlugin
    {   
        /// <summary>
        /// The host callback object is marshalled as a COM interface pointer, and it is the object
        /// OnRealTime and OnMessage are later invoked on.
        /// </summary>
        [DispId(1)]
        void Initialize([In, MarshalAs(UnmanagedType.Interface)]  MTPA_HOST_ITradingPluginEvents Host);

        [DispId(2)]
        void Uninitialize();

        /// <summary>
        /// Marked UnmanagedType.Struct on an object, so the parameters arrive as a VARIANT whose
        /// contents the plugin interprets itself.
        /// </summary>
        [DispId(3)]
        void Connect([In, MarshalAs(UnmanagedType.Struct)] object ConnectionParams);

        [DispId(4)]
        void Disconnect();

        [DispId(5)]
        bool IsConnected { get; }

        [DispId(6)]
        void CreateTrader([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In] int _TraderID);

        [DispId(7)]
        void DeleteTrader([In] int _TraderID);

        /// <summary>
        /// MTPA_SOrder is passed by value in its sequential layout. AdditionalParams is a VARIANT,
        /// like ConnectionParams.
        /// </summary>
        [DispId(8)]
        int PlaceOrder([In] int TraderId, [In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In, MarshalAs(UnmanagedType.Struct)] object AdditionalParams, [In] MTPA_SOrder Order);

        [DispId(9)]
        void CancelOrder([In] int TraderId, [In] int OrderID);        
    }

    /// <summary>
    /// DispIds start at 4 here. Late-bound callers rely on 4 and 5 exactly.
    /// </summary>
    [ComVisibleAttribute(true)]
    [GuidAttribute("2ABD4203-452A-48D1-9B9E-C9B29454EDA0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_HOST_ITradingPluginEvents
    {           
        /// <summary>
        /// TickType says whether TickValue is an ask, bid or trade price for the named broker
        /// symbol.
        /// </summary>
        [DispId(4)]
        void OnRealTime([In, MarshalAs(UnmanagedType.BStr)] string BrokerSymbolName, [In] MTPA_RTPriceType TickType, [In] double TickValue);

        [DispId(5)]
        void OnMessage([In] MTPA_MessageType MessageType, [In] MTPA_ErrorCodes ErrorCode, [In, MarshalAs(UnmanagedType.BStr)] string MessageText);        
    }

    [ComVisibleAttribute(true)]
    [GuidAttribute("85B71D00-8880-430A-B80E-47618ECF14EB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_HOST_ITradingPlugin
    {        
        /// <summary>
        /// Both accessors marshal the value as a VARIANT, so the host can store opaque parameter
        /// objects it does not understand.
        /// </summary>
        [DispId(1)]
        object ConnectionParams { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }

        [DispId(2)]
        object TraderAdditionalParams { [return: MarshalAs(UnmanagedType.Struct)] get; [param: In, MarshalAs(UnmanagedType.Struct)] set; }        

        [DispId(3)]
        int TraderId { get; }
    }

    [ComVisibleAttribute(true)]
    [GuidAttribute("597255F2-0D81-49E5-B6D3-7D48078A88AA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginInfo
    {
        [DispId(1)]
        MTPA_OrdrsProcessingBasis OrdresProcessingBasis { get; }

        [DispId(2)]
        string PropertyWindowCLSID { [return: MarshalAs(UnmanagedType.BStr)] get; }        
    }

    [ComVisibleAttribute(true)]
    [GuidAttribute("8FD5A87C-DE59-4AEC-A4D8-9602834CF214")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginInfo2
    {        
        /// <summary>
        /// Returned as a SAFEARRAY of BSTR. Accounts and AccountNames are separate arrays of
        /// strings.
        /// </summary>
        [DispId(1)]
        string[] Accounts { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] get; }
        [DispId(2)]
        string[] AccountNames { [return: MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] get; }
    }

    [ComVisibleAttribute(true)]
    [GuidAttribute("7D05F064-1A39-4D49-9857-A78F62C3BADA")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITPSerializable
    {
        /// <summary>
        /// Each Serialize/DeSerialize pair turns a VARIANT parameter object into a byte array and
        /// back. A byte[] on a COM interface method marshals by default as a SAFEARRAY of unsigned
        /// bytes.
        /// </summary>
        [DispId(1)]
        byte[] SerializeConnectionParams([In, MarshalAs(UnmanagedType.Struct)] object Val);

        [DispId(2)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DeSerializeConnectionParams([In] byte[] Stream);

        [DispId(3)]
        byte[] SerializeTraderAdditionalParams([In, MarshalAs(UnmanagedType.Struct)] object Val);

        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object DeSerializeTraderAdditionalParams([In] byte[] Stream);
    }

    /// <summary>
    /// Exposes a single read of a per-trader property, keyed by trader id, that trader's additional
    /// parameters and the requested property.
    /// </summary>
    [ComVisibleAttribute(true)]
    [GuidAttribute("026A9EF7-FBEA-4CAE-8B02-DF8644BAF1F4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITraderPropertiesInfo
    {        
        /// <summary>
        /// The "Property" member of the type library, seen from .NET as its get_ accessor.
        /// </summary>
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object get_Property([In] int TraderId, [In, MarshalAs(UnmanagedType.Struct)] object _additional_params, [In] MTPA_TraderProperties _property);
    }        

    [ComVisibleAttribute(true)]
    [GuidAttribute("B8B4C8D9-E0EF-433B-8CF2-820651FA9671")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginPropertiesWindow
    {
        /// <summary>
        /// The parent window handle is fixed as an unsigned 64-bit integer, so the signature is the
        /// same whether the process is 32- or 64-bit. Both methods get the host interface for
        /// reading and writing ConnectionParams and TraderAdditionalParams.
        /// </summary>
        [DispId(1)]        
        bool ShowProperties([In, MarshalAs(UnmanagedType.U8)]  ulong ParentHWND, [In, MarshalAs(UnmanagedType.Interface)]  MTPA_HOST_ITradingPlugin Host, [In] MTPA_MCSymbolInfo MCSymbolInfo);

        [DispId(2)]
        bool SetDefaultProperties([In, MarshalAs(UnmanagedType.Interface)]  MTPA_HOST_ITradingPlugin Host, [In] MTPA_MCSymbolInfo MCSymbolInfo);
    }

    [ComVisibleAttribute(true)]
    [GuidAttribute("971EB6E2-7356-40D9-835D-3BBBCBC8D517")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface MTPA_ITradingPluginSymbology3
    {
        /// <summary>
        /// Takes the extended symbol description and returns the broker's name for that symbol as a
        /// BSTR.
        /// </summary>
        [DispId(2)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string get_BrokerSymbolName([In] MTPA_MCSymbolInfo2 MCSymbolName);
    }

    /// <summary>
    /// Field order and Pack = 8 define the native layout; adding, removing or reordering fields
    /// misaligns every field after the change. Unlike MTPA_SOrder it carries separate stop and
    /// limit prices plus ReplacedOrderID.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 8)]
    [GuidAttribute("C6CEA8C3-8220-4246-B4AA-5A7DE246A906")]
    public struct MTPA_SOrder2
    {
        /// <summary>
        /// Enum fields are forced to 4-byte integers so their size does not depend on the enum's
        /// underlying type.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_OrdrActn Action;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_OrdrType Type;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_OrdrCtgry Category;  
        [MarshalAsAttribute(UnmanagedType.I4)]
        public int Quantity;        
        [MarshalAsAttribute(UnmanagedType.R8)]
        public double StopPrice;
        [MarshalAsAttribute(UnmanagedType.R8)]
        public double LimitPrice;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public int FromEntryID;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public int ReplacedOrderID;
        /// <summary>
        /// A 64-bit value marshalled as I8.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.I8)]
        public long tag;
    }

    /// <summary>
    /// Older order layout with a single Price field instead of separate stop and limit prices.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 8)]
    [GuidAttribute("2B3F9F03-78F6-4C16-AE6C-FFDC6F456631")]
    public struct MTPA_SOrder
    {
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_OrdrActn Action;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_OrdrType Type;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_OrdrCtgry Category;        
        [MarshalAsAttribute(UnmanagedType.I4)]
        public int Quantity;        
        [MarshalAsAttribute(UnmanagedType.R8)]
        public double Price;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public int FromEntryID;
        [MarshalAsAttribute(UnmanagedType.I8)]
        public long tag;
    }

    /// <summary>
    /// SymbolExpiry has no MarshalAs, so it uses the default DateTime marshalling, which is an OLE
    /// DATE.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 8)]
    [GuidAttribute("636CB21A-0915-4A4A-8578-818319F72868")]
    public struct MTPA_MCSymbolInfo
    {
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolName;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolRoot;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolDescription;        
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolExchange;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_MCSymbolCategories SymbolCategory;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_MCSymbolCurrency SymbolCurrency;
        public DateTime SymbolExpiry;
    }

    /// <summary>
    /// Repeats the first seven MTPA_MCSymbolInfo fields in the same order, then appends the
    /// contract specification fields. Keep the shared prefix identical.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential, Pack = 8)]
    [GuidAttribute("93DDF733-EDBB-4FD3-8092-4E59B3EF9370")]
    public struct MTPA_MCSymbolInfo2
    {
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolName;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolRoot;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolDescription;
        [MarshalAsAttribute(UnmanagedType.BStr)]
        public string SymbolExchange;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_MCSymbolCategories SymbolCategory;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_MCSymbolCurrency SymbolCurrency;
        public DateTime SymbolExpiry;
        [MarshalAsAttribute(UnmanagedType.I4)]
        public int MinMove;
        [MarshalAsAttribute(UnmanagedType.R8)]
        public double PriceScale;
        [MarshalAsAttribute(UnmanagedType.R8)]
        public double BigPointValue;
        /// <summary>
        /// Marshalled as a 2-byte integer. Changing its type shifts the offsets of StrikePrice and
        /// UnsupportedFields.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.I2)]
        public short PutOrCall;
        [MarshalAsAttribute(UnmanagedType.R8)]
        public double StrikePrice;
        /// <summary>
        /// A bit set of MTPA_SymbolFields values combined with OR.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.I4)]
        public MTPA_SymbolFields UnsupportedFields;
    }

    /// <summary>
    /// Each base value is a separate bit, so values combine with OR: Price | Quantity gives 1 | 2 =
    /// 3. The MTPA_ aliases reuse existing bits except MTPA_TP, which takes its own bit 16.
    /// </summary>
    public enum MTPA_ModifiableOrderFields
    {
        eMTPA_MOF_Price        = 1 << 0,
        eMTPA_MOF_Quantity     = 1 << 1,
        eMTPA_MOF_Category     = 1 << 2,
        eMTPA_MOF_TimeInForce  = 1 << 3,
        MTPA_SL = eMTPA_MOF_Price,
        MTPA_TP = 1 << 4,
        MTPA_ORDER_QTY = eMTPA_MOF_Quantity,
        MTPA_EXPIRATION = eMTPA_MOF_TimeInForce,
    }

    /// <summary>
    /// One bit per symbol field, bits 0 through 11. For example MinMove | PriceScale = 8 | 16 = 24,
    /// and testing (mask &amp; eMTPA_Symbol_MinMove) != 0 checks a single field.
    /// </summary>
    public enum MTPA_SymbolFields
    {
        eMTPA_Symbol_SymbolName          = 1 << 0,
        eMTPA_Symbol_Root                = 1 << 1,
        eMTPA_Symbol_Description         = 1 << 2,
        eMTPA_Symbol_MinMove             = 1 << 3,
        eMTPA_Symbol_PriceScale          = 1 << 4,
        eMTPA_Symbol_Exchange            = 1 << 5,
        eMTPA_Symbol_PointValue          = 1 << 6,
        eMTPA_Symbol_Category            = 1 << 7,
        eMTPA_Symbol_Currency            = 1 << 8,
        eMTPA_Symbol_Expiry              = 1 << 9,
        eMTPA_Symbol_PutOrCall           = 1 << 10,
        eMTPA_Symbol_StrikePrice         = 1 << 11,
    }

    /// <summary>
    /// The numeric values cross the boundary as I4, so existing numbers must not be renumbered.
    /// </summary>
    public enum MTPA_MCSymbolCurrency
    {
        eMTPA_MCSC_NONE = 0,
        eMTPA_MCSC_USD = 1,
        eMTPA_MCSC_EUR = 2,
        eMTPA_MCSC_AUD = 3,
        eMTPA_MCSC_GBP = 4,
        eMTPA_MCSC_NZD = 5,
        eMTPA_MCSC_CAD = 6,
        eMTPA_MCSC_CHF = 7,
        eMTPA_MCSC_HKD = 8,
        eMTPA_MCSC_JPY = 9,
        eMTPA_MCSC_NOK = 10,
        eMTPA_MCSC_SEK = 11,
        eMTPA_MCSC_SGD = 12,
        eMTPA_MCSC_TRY = 13,
        eMTPA_MCSC_ZAR = 14,
    }

    /// <summary>
    /// The numbering has gaps (13 and 15–17 are unused), so values cannot be treated as a dense
    /// index.
    /// </summary>
    public enum MTPA_MCSymbolCategories
    {
        eMTPA_MCSC_FUTURE = 0,
        eMTPA_MCSC_FUTUREOPTION = 1,
        eMTPA_MCSC_STOCK = 2,
        eMTPA_MCSC_STOCKOPTION = 3,
        eMTPA_MCSC_INDEX = 4,
        eMTPA_MCSC_CURROPTION = 5,
        eMTPA_MCSC_MUTUALFUND = 6,
        eMTPA_MCSC_MONEYMKTFUND = 7,
        eMTPA_MCSC_INDEXOPTION = 8,
        eMTPA_MCSC_CASH = 9,
        eMTPA_MCSC_BOND = 10,
        eMTPA_MCSC_SPREAD = 11,
        eMTPA_MCSC_FOREX = 12,
        eMTPA_MCSC_COMPOSITE = 14,
        eMTPA_MCSC_CUSTOM_FUTURES = 18,
        eMTPA_MCSC_CMDTY = 19,
        eMTPA_MCSC_CRYPTO = 20,
    }

    /// <summary>
    /// The MTPA_ names are aliases with the same numbers as the three base values, not additional
    /// levels.
    /// </summary>
    public enum MTPA_MessageType
    {
        eMTPA_MT_Information = 0,
        eMTPA_MT_Warning = 1,
        eMTPA_MT_Error = 2,
        MTPA_MSG_INFO = eMTPA_MT_Information,
        MTPA_MSG_WARNING = eMTPA_MT_Warning,
        MTPA_MSG_FAIL = eMTPA_MT_Error,
    }

    /// <summary>
    /// Most MTPA_ names alias the base values, but MTPA_AvailableCash is a distinct value, 9.
    /// </summary>
    public enum MTPA_AccountAttribites
    {
        eMTPA_AA_None               = 0,
        eMTPA_AA_Balance            = 1,
        eMTPA_AA_Equity             = 2,
        eMTPA_AA_OpenPL             = 3,
        eMTPA_AA_BalancePrcnt       = 4,
        eMTPA_AA_EquityPrcnt        = 5,
        eMTPA_AA_Margin             = 6,
        eMTPA_AA_MarginPrcnt        = 7,
        eMTPA_AA_AvailableForTrade  = 8,
        MTPA_Balance = eMTPA_AA_Balance,
        MTPA_OpenGainLoss = eMTPA_AA_OpenPL,
        MTPA_InitMargin = eMTPA_AA_Margin,
        MTPA_MarginLevel = eMTPA_AA_MarginPrcnt,
        MTPA_B2Trade = eMTPA_AA_AvailableForTrade,
        MTPA_AvailableCash = 9,
    }

    /// <summary>
    /// Numbering starts at 1, so 0 is not a named attribute.
    /// </summary>
    public enum MTPA_PositionAttribites
    {
        eMTPA_PA_MarketPositionValue = 1,
        eMTPA_PA_AvgEntryPrice = 2,
        eMTPA_PA_OpenPL = 3,
        eMTPA_PA_RealizedPL = 4,
        MTPA_UnrealisedGainLoss = eMTPA_PA_OpenPL,
        MTPA_GainLoss = eMTPA_PA_RealizedPL,
    }

    /// <summary>
    /// eMTPA_EC_ConnectionLost has no MTPA_ alias.
    /// </summary>
    public enum MTPA_ErrorCodes
    {
        eMTPA_EC_Success            = 0,
        eMTPA_EC_ConnectionError    = 1,
        eMTPA_EC_ConnectionLost     = 2,
        MTPA_ERR_NO_ERROR = eMTPA_EC_Success,
        MTPA_ERR_CONNECT_FAIL = eMTPA_EC_ConnectionError,
    }

    /// <summary>
    /// States are multiples of 0x100, leaving the low byte clear.
    /// </summary>
    public enum MTPA_ConnectionState
    {
        eMTPA_CS_Disconnected  = 0x0100,
        eMTPA_CS_Connecting    = 0x0200,
        eMTPA_CS_Connected     = 0x0300,
        MTPA_DISCONNECTED = eMTPA_CS_Disconnected,
        MTPA_RECONNECTING = eMTPA_CS_Connecting,
        MTPA_CONNECTED = eMTPA_CS_Connected,
    }

    /// <summary>
    /// eMTPA_TIF_Unsupported is -1, which keeps it apart from 0, the unspecified value.
    /// </summary>
    public enum MTPA_OrdrTimeInForce
    {
        eMTPA_TIF_Unsupported = -1,
        eMTPA_TIF_UNSPECIFIED = 0,
        eMTPA_TIF_DAY     = 1,
        eMTPA_TIF_GTC     = 2,
        eMTPA_TIF_GTD     = 3,
        eMTPA_TIF_IOC     = 4,
        eMTPA_TIF_FOK     = 5,
        eMTPA_TIF_AON     = 6
    }

    /// <summary>
    /// Zero means unsupported, so a zero-initialized order has no valid category.
    /// </summary>
    public enum MTPA_OrdrCtgry
    {
        eMTPA_OC_Unsupported    = 0,
        eMTPA_OC_Market         = 1,
        eMTPA_OC_Stop           = 2,
        eMTPA_OC_Limit          = 3,
        eMTPA_OC_StopLimit      = 4,
        eMTPA_OC_MarketRange    = 5,
        MTPA_MARKET = eMTPA_OC_Market,
        MTPA_STOP = eMTPA_OC_Stop,
        MTPA_LIMIT = eMTPA_OC_Limit,
        MTPA_STOPLIMIT = eMTPA_OC_StopLimit,
    }

    public enum MTPA_OrdrType
    {
        eMTPA_OT_Entry = 1,
        eMTPA_OT_Exit = 2
    }

    /// <summary>
    /// The side and modifiers are bits. eMTPA_OA_Mask (3) extracts the side: Buy | TestOrder = 1 |
    /// 8 = 9, and 9 &amp; 3 = 1, Buy.
    /// </summary>
    public enum MTPA_OrdrActn
    {
        eMTPA_OA_Buy = 1,
        eMTPA_OA_Sell = 2,
        eMTPA_OA_Mask = 3,
        eMTPA_OA_IgnoreEmulator = 4,
        eMTPA_OA_TestOrder = 8
    }

    /// <summary>
    /// The status code sits in the low byte, read with eMTPA_OrdrsStatusMask, and flags sit above
    /// it. For example MTPA_OS_RejectByTS_fOrder = 4 | 0x800 = 0x804, and 0x804 &amp; 0xff = 4,
    /// eMTPA_OS_Rejected. Number 10 is unused.
    /// </summary>
    public enum MTPA_OrdrsStatus
    {
        eMTPA_OS_PreSubmitted       = 0,
        eMTPA_OS_Submitted          = 1,
        eMTPA_OS_Cancelled          = 2,
        eMTPA_OS_Filled             = 3,
        eMTPA_OS_Rejected           = 4,
        eMTPA_OS_Sent               = 5,
        eMTPA_OS_PreCancelled       = 6,
        eMTPA_OS_PartiallyFilled    = 7,
        eMTPA_OS_PreModified        = 8,
        eMTPA_OS_Ignored            = 9,
        eMTPA_OS_Test               = 11,
        eMTPA_OrdrsStatusMask       = 0xff,
        eMTPA_OS_InternalFlag       = 0x0100,
        MTPA_OS_Sent = eMTPA_OS_Sent,
        MTPA_OS_Submitted = eMTPA_OS_Submitted,
        MTPA_OS_PartiallyFilled = eMTPA_OS_PartiallyFilled,
        MTPA_OS_Filled = eMTPA_OS_Filled,
        MTPA_OS_Cancelled = eMTPA_OS_Cancelled,
        MTPA_OS_RejectByTS = eMTPA_OS_Rejected,
        MTPA_OS_fPseudo = 0x0200,
        MTPA_OS_fDelete = 0x0400,
        MTPA_OS_RejectByTS_fOrder = eMTPA_OS_Rejected | 0x0800,
        MTPA_OS_RejectByTS_fCancel = eMTPA_OS_Rejected | 0x1000,
    }

    /// <summary>
    /// MTPA_PROCESS_BY_ORDREQUESTID has the same value as per-trade processing.
    /// </summary>
    public enum MTPA_OrdrsProcessingBasis
    {
        eMTPA_OPB_PerPositionBasis = 0,
        eMTPA_OPB_PerTradeBasis = 1,
        MTPA_PROCESS_BY_ORDREQUESTID = eMTPA_OPB_PerTradeBasis,
    }

    /// <summary>
    /// Says which price a TickValue in OnRealTime represents.
    /// </summary>
    public enum MTPA_RTPriceType
    {
        eMTPA_RTPT_Ask      = 0,
        eMTPA_RTPT_Bid      = 1,
        eMTPA_RTPT_Trade    = 2
    }
}
