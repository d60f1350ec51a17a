namespace ATCenterProxy.interop {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// This interface exists only to reference MTPA_OrdrsStatus from a COM type with a fixed GUID,
    /// which pulls the enum into the interop surface. Its method is an InternalCall declaration
    /// with no managed body. The GUID and the IUnknown base must stay as they are for the interface
    /// to keep matching the native definition.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("F8B3201A-0612-339D-9DAC-2A0032444423")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface __Dummy {
        
        /// <summary>
        /// The parameter is the full 32-bit value, so both the status in the low byte
        /// (eMTPA_OrdrsStatusMask = 255) and eMTPA_OS_InternalFlag (256) can be carried together.
        /// For example, Filled with the internal flag is 3 | 256 = 259, and 259 &amp; 255 gives
        /// back 3.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void M1([System.Runtime.InteropServices.InAttribute()] MTPA_OrdrsStatus __MIDL____Dummy0000);
    }
    
    /// <summary>
    /// Status of trading order: New, Accepted, Aborted, etc...
    /// </summary>
    public enum OrderStatus {
        
        /// <remarks/>
        osNew = 1,
        
        /// <summary>
        ///order was transmitted to server
        /// </summary>
        osTransmitted = 2,
        
        /// <summary>
        ///new order was aborted
        /// </summary>
        osAborted = 3,
        
        /// <summary>
        ///order was accepted by an exchange
        /// </summary>
        osAccepted = 4,
        
        /// <summary>
        ///order was filled by an exchange
        /// </summary>
        osFilled = 5,
        
        /// <summary>
        ///order is in transit to be canceled
        /// </summary>
        osPreCancelled = 6,
        
        /// <summary>
        ///order was canceled by an exchange
        /// </summary>
        osCancelled = 7,
        
        /// <summary>
        ///order was rejected by a backend
        /// </summary>
        osRejected = 8,
        
        /// <summary>
        ///order status are unknown yet
        /// </summary>
        osUnknown = 9,
        
        /// <summary>
        ///the local (GUI) order changes will not be applied, treat an order
        ///            as if the status is equal to STATUS_ACCEPTED
        ///        
        /// </summary>
        osUserIgnore = 10,
        
        /// <summary>
        ///order status is changed by LeaveBehind function
        /// </summary>
        osLeaveBehind = 11,
        
        /// <summary>
        ///order is in transit to be modified
        /// </summary>
        osPreChanged = 12,
        
        /// <summary>
        ///order was Partially filled by an exchange
        /// </summary>
        osPartiallyFilled = 13,
        
        /// <summary>
        ///order is a testing order. Internal only!
        /// </summary>
        osTest = 14,
        
        /// <summary>
        ///last valid order status value
        /// </summary>
        osLAST = 15,
    }
    
    /// <summary>
    /// is used to define which Order fields are modifiable by the trader
    /// </summary>
    public enum MTPA_ModifiableOrderFields {
        
        /// <remarks/>
        eMTPA_MOF_Price = 1,
        
        /// <remarks/>
        eMTPA_MOF_Quantity = 2,
        
        /// <remarks/>
        eMTPA_MOF_Category = 4,
        
        /// <remarks/>
        eMTPA_MOF_TimeInForce = 8,
    }
    
    /// <summary>
    /// is used to define valid symbol Currency
    /// </summary>
    public enum MTPA_MCSymbolCurrency {
        
        /// <remarks/>
        eMTPA_MCSC_NONE = 0,
        
        /// <remarks/>
        eMTPA_MCSC_USD = 1,
        
        /// <remarks/>
        eMTPA_MCSC_EUR = 2,
        
        /// <remarks/>
        eMTPA_MCSC_AUD = 3,
        
        /// <remarks/>
        eMTPA_MCSC_GBP = 4,
        
        /// <remarks/>
        eMTPA_MCSC_NZD = 5,
        
        /// <remarks/>
        eMTPA_MCSC_CAD = 6,
        
        /// <remarks/>
        eMTPA_MCSC_CHF = 7,
        
        /// <remarks/>
        eMTPA_MCSC_HKD = 8,
        
        /// <remarks/>
        eMTPA_MCSC_JPY = 9,
        
        /// <remarks/>
        eMTPA_MCSC_NOK = 10,
        
        /// <remarks/>
        eMTPA_MCSC_SEK = 11,
        
        /// <remarks/>
        eMTPA_MCSC_SGD = 12,
        
        /// <remarks/>
        eMTPA_MCSC_TRY = 13,
        
        /// <remarks/>
        eMTPA_MCSC_ZAR = 14,
    }
    
    /// <summary>
    /// describes a symbol: name, root, exchange, category, currency, expiry and price multipliers
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("93DDF733-EDBB-4FD3-8092-4E59B3EF9370")]
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct MTPA_MCSymbolInfo2 {
        
        /// <remarks/>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string SymbolName;
        
        /// <remarks/>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string SymbolRoot;
        
        /// <remarks/>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string SymbolDescription;
        
        /// <remarks/>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public string SymbolExchange;
        
        /// <remarks/>
        public MTPA_MCSymbolCategories SymbolCategory;
        
        /// <remarks/>
        public MTPA_MCSymbolCurrency SymbolCurrency;
        
        /// <remarks/>
        public System.DateTime SymbolExpiry;
        
        /// <remarks/>
        public int MinMove;
        
        /// <remarks/>
        public double PriceScale;
        
        /// <remarks/>
        public double BigPointValue;
        
        /// <remarks/>
        public short PutOrCall;
        
        /// <remarks/>
        public double StrikePrice;
        
        /// <summary>
        ///fields that are not supported for this symbol
        /// </summary>
        public MTPA_SymbolFields UnsupportedFields;
    }
    
    /// <summary>
    /// is used to define which symbol fields are supported by a plug-in
    /// </summary>
    public enum MTPA_SymbolFields {
        
        /// <summary>
        ///is used if all fields are supported by a Data Broker
        /// </summary>
        eMTPA_SF_ALL = -1,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.SymbolRoot
        /// </summary>
        eMTPA_SF_Root = 1,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.SymbolExchange
        /// </summary>
        eMTPA_SF_Exchange = 4,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.SymbolDescription
        /// </summary>
        eMTPA_SF_Description = 8,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.SymbolCategory
        /// </summary>
        eMTPA_SF_Category = 16,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.SymbolExpiry
        /// </summary>
        eMTPA_SF_Expiry = 32,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.PutOrCall
        /// </summary>
        eMTPA_SF_PutOrCall = 64,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.StrikePrice
        /// </summary>
        eMTPA_SF_StrikePrice = 128,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.PriceScale and MTPA_MCSymbolInfo.BigPointValue
        /// </summary>
        eMTPA_SF_Multiplier = 256,
        
        /// <summary>
        ///indicate support for MTPA_MCSymbolInfo.SymbolCurrency
        /// </summary>
        eMTPA_SF_Currency = 512,
    }
    
    /// <summary>
    /// is used to indicate how a order must be applied to an account position
    /// </summary>
    public enum MTPA_OrdrActn {
        
        /// <remarks/>
        eMTPA_OA_Buy = 1,
        
        /// <remarks/>
        eMTPA_OA_Sell = 2,
        
        /// <remarks/>
        eMTPA_OA_Mask = 3,
        
        /// <remarks/>
        eMTPA_OA_IgnoreEmulator = 4,
        
        /// <remarks/>
        eMTPA_OA_TestOrder = 8,
    }
    
    /// <summary>
    /// describes processing orders by emulator i.e the way how we treat orders using Realistic Order Execution Emulator
    /// </summary>
    public enum MTPA_OrdrType {
        
        /// <remarks/>
        eMTPA_OT_Entry = 1,
        
        /// <remarks/>
        eMTPA_OT_Exit = 2,
    }
    
    /// <summary>
    /// indicates what type of Order will be placed
    /// </summary>
    public enum MTPA_OrdrCtgry {
        
        /// <remarks/>
        eMTPA_OC_Unsupported = 0,
        
        /// <remarks/>
        eMTPA_OC_Market = 1,
        
        /// <remarks/>
        eMTPA_OC_Stop = 2,
        
        /// <remarks/>
        eMTPA_OC_Limit = 3,
        
        /// <remarks/>
        eMTPA_OC_StopLimit = 4,
        
        /// <remarks/>
        eMTPA_OC_MarketRange = 5,
    }
    
    /// <summary>
    /// Time In Force for an Order. If MTPA_OrdrTimeInForce == eMTPA_TIF_GTD then the OrderTIFGTDDate attribute also should be defined.
    /// </summary>
    public enum MTPA_OrdrTimeInForce {
        
        /// <remarks/>
        eMTPA_TIF_Unsupported = -1,
        
        /// <remarks/>
        eMTPA_TIF_UNSPECIFIED = 0,
        
        /// <remarks/>
        eMTPA_TIF_DAY = 1,
        
        /// <remarks/>
        eMTPA_TIF_GTC = 2,
        
        /// <remarks/>
        eMTPA_TIF_GTD = 3,
        
        /// <remarks/>
        eMTPA_TIF_IOC = 4,
        
        /// <remarks/>
        eMTPA_TIF_FOK = 5,
        
        /// <remarks/>
        eMTPA_TIF_AON = 6,
    }
    
    /// <summary>
    /// describes OCO Group type
    /// </summary>
    public enum MTPA_OCOGroupType {
        
        /// <remarks/>
        eMTPA_OCOGT_CancellOthers = 0,

        /// <remarks/>
        eMTPA_OCOGT_ReduceSize = 1,
    }

    /// <summary>
    /// status of Order in W2 (new, acted, filled, ..., etc.)
    /// </summary>
    public enum MTPA_OrdrsStatus {

        /// <remarks/>
        eMTPA_OS_PreSubmitted = 0,

        /// <remarks/>
        eMTPA_OS_Submitted = 1,

        /// <remarks/>
        eMTPA_OS_Cancelled = 2,

        /// <remarks/>
        eMTPA_OS_Filled = 3,

        /// <remarks/>
        eMTPA_OS_Rejected = 4,

        /// <remarks/>
        eMTPA_OS_Sent = 5,

        /// <remarks/>
        eMTPA_OS_PreCancelled = 6,

        /// <remarks/>
        eMTPA_OS_PartiallyFilled = 7,

        /// <remarks/>
        eMTPA_OS_PreModified = 8,

        /// <remarks/>
        eMTPA_OS_Ignored = 9,

        /// <remarks/>
        eMTPA_OS_Test = 11,

        /// <remarks/>
        eMTPA_OrdrsStatusMask = 255,

        /// <remarks/>
        eMTPA_OS_InternalFlag = 256,
    }

    /// <summary>
    /// plug-in properties
    /// </summary>
    public enum MTPA_PluginProperties {

        /// <remarks/>
        eMTPA_PP_DataFeed = 0,
    }

    /// <summary>
    /// The field order, the types and Pack=8 define the native layout, so any change here shifts
    /// every later offset and corrupts the data the native component reads. The two uint/int pairs
    /// (orderType/Quantity and iogExit/iogTimesPerBar) each fill 8 bytes, which keeps the following
    /// 64-bit and double fields aligned without padding. OrderName is marshalled inline as exactly
    /// 32 bytes; a managed array that is shorter or longer than 32 does not fit that slot.
    /// orderGenerationDT is a raw count of 100 ns ticks rather than a DateTime, so it crosses the
    /// boundary as a plain 64-bit integer with no date conversion.
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("B94F7EB2-A527-47B0-BAE5-DAACE174DAC0")]
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct SOrder {

        /// <remarks/>
        public System.UInt64 orderID;

        /// <remarks/>
        public int orderType;

        /// <remarks/>
        public uint Quantity;

        /// <remarks/>
        public double StopPrice;

        /// <remarks/>
        public double LimitPrice;

        /// <summary>
        ///implemented by UI ticket only, litle confusing
        /// </summary>
        public double amount;

        /// <remarks/>
        public double percent;

        /// <remarks/>
        public int iogEntry;

        /// <remarks/>
        public int iogExit;

        /// <remarks/>
        public uint iogTimesPerBar;
 
        /// <summary>
        ///order id of the position that will be targeted
        /// </summary>
        public System.UInt64 correspondingEntryID;

        /// <remarks/>
        public int calcContractsMode;

        /// <summary>
        ///tag for stop-limit future
        /// </summary>
        public System.UInt64 lltag;

        /// <remarks/>
        public int kill_exit_after_fill;

        /// <summary>
        ///source contract
        /// </summary>
        public int src_contracts;

        /// <summary>
        ///order generation date (UTC0 in [100ns])
        /// </summary>
        public System.Int64 orderGenerationDT;

        /// <summary>
        ///fill price of the order, used for Wave2.order.getOrder
        /// </summary>
        public double fillPrice;

        /// <summary>
        ///backtest generation id, only applicable to
        ///          backtest orders
        /// </summary>
        public System.UInt64 genID;

        /// <remarks/>
        [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=32, ArraySubType=(System.Runtime.InteropServices.UnmanagedType)80)]
        public sbyte[] OrderName;
    }

    [System.Runtime.InteropServices.GuidAttribute("3DE207E2-1CCF-4108-B663-53E71730E3B1")]
    [StructLayout(LayoutKind.Sequential, Pack=8)]
    public struct MTPA_SOrder3 {
        /// <summary>
        /// contains information about what kind of position this order will affect (buy/sell)
        /// </summary>
        public MTPA_OrdrActn Action;

        /// <summary>
        /// is used to notify pro.Best how this order must be processed by emulator
        /// </summary>
        public MTPA_OrdrType Type;

        /// <summary>
        /// is a symbol category like: market, stop, limit, etc
        /// </summary>
        public MTPA_OrdrCtgry Category;
        /// <summary>
        ///number of symbol pieces of the symbol position
        /// </summary>
        public int Quantity;
        /// <summary>
        ///eMTPA_OC_Stop category value, the order will activate when the symbol price reaches it
        /// </summary>
        public double StopPrice;

        /// <summary>
        ///eMTPA_OC_Limit, eMTPA_OC_StopLimit and eMTPA_OC_MarketRange category values
        /// </summary>
        public double LimitPrice;

        /// <summary>
        /// indicates related Entry ID (usefull for exit Order only else must be = -1)
        /// </summary>
        public int FromEntryID;
        /// <summary>
        /// should be equal to -1 for not replacement orders. Informs back end server about the order it should replace.
        /// </summary>
        public int ReplacedOrderID;
        /// <summary>
        /// should be equal to -1 for now. Future use: defines automatic actions (like entry of exit orders) that should be activated after order execution.
        /// </summary>
        public long tag;

        /// <summary>
        /// is used to access Time In Force order attributes. See more about <a href="MTPA_OrdrTimeInForce.html">MTPA_OrdrTimeInForce</a> type.
        /// </summary>
        public MTPA_OrdrTimeInForce TIFType;

        /// <summary>
        /// is used to define GTD (Good Till Date) order attribute, paired with TIFType = eMTPA_TIF_GTD
        /// </summary>
        public System.DateTime TIFGTDDate;
    }
}
