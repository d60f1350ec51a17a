/*
 * Declares the data structs passed through ITS_APIInterface and ITS_APIEvents. Most are
 * COM-visible with sequential layout, Pack = 1 and BSTR strings, so their field order sets the
 * marshaled layout. Order structs nest: TORLAFENOrderParams embeds TORLAFENOrderAddParams and is
 * collected into TORLAFENOrderCollParams for batches. The confirmed, filled and state events all
 * start with a shared TORLAFENOrderBaseData. Market data arrives in column-wise structs whose
 * every field is an array, and OECRTData is the single-record counterpart of OECRTDataArr.
 */
using System;
using System.Runtime.InteropServices;

namespace PRILEDEX
{
    /// <summary>
    /// Passed by value to Initialize. The port is an int, and the three strings cross as BSTRs.
    /// </summary>
    [Guid("5b27f623-6880-4f92-9642-1dbf5f0f220b")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENConnectParams
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Server;
        public int m_numPort;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Login;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Password;
        /// <summary>
        /// m_bCalcStatusLine has a bool parameter of the same name in SetCalcStatusLine.
        /// </summary>
        public bool m_bAllowRemoting;
        public bool m_bNativeStopPrice;
        public bool m_bConvertSTLToLMT;
        public bool m_bCalcStatusLine;
    }

    /// <summary>
    /// Describes a data stream. It is the argument of Subscribe and Unsubscribe and comes back with
    /// each OnTicksReceived and OnBarsReceived call. With default values, m_Type is TickHistory and
    /// m_SubscrType is SubscrType_Status, both enum value 0.
    /// </summary>
    [Guid("77d8427c-bc47-47dc-95fb-5b83ec56d829")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENDataInfo
    {
        public TORLAFENHistoryType m_Type;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Contract;
        /// <summary>
        /// Together these bound a time range, and a DateTime field left unset holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime m_StartRange;
        public DateTime m_EndRange;
        public bool m_bUpdatable;
        /// <summary>
        /// The three int fields are marshaled explicitly as 4-byte I4 values.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int m_ID;
        [MarshalAs(UnmanagedType.I4)]
        public int m_Interv;
        public TORLAFENSubscrType m_SubscrType;
        [MarshalAs(UnmanagedType.I4)]
        public int m_Field;
    }

    /// <summary>
    /// Argument of both RequestHistory and RequestOrderListHistory, with m_Type picking one of the
    /// ten TORLAFENHistoryType kinds.
    /// </summary>
    [Guid("9525f1cc-5342-4ef0-b189-75ab319ee44e")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENHistoryRequestParams
    {
        public int m_ID;
        public TORLAFENHistoryType m_Type;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Contract;
        public DateTime m_StartTime;
        public DateTime m_FinishTime;
    }

    /// <summary>
    /// Goes into RequestContractList and comes back through OnContractData and, as an array,
    /// through OnSymbolList.
    /// </summary>
    [Guid("875078f4-698c-479e-b99b-207616531f82")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENContractData
    {
        public TORLAFENContractType m_Type;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Symbol;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_BaseSymbol;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Description;
        public DateTime m_ExpDate;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Exchange;
        /// <summary>
        /// m_PriceScale is an int, m_TickSize and m_ContrSize are doubles, and m_Strike is a 4-byte
        /// float.
        /// </summary>
        public int m_PriceScale;
        public double m_TickSize;
        public double m_ContrSize;
        public float m_Strike;
        public bool m_bPut;
        [MarshalAs(UnmanagedType.I4)]
        public int m_ID;
    }

    /// <summary>
    /// One order as passed to PlaceOrder or inside TORLAFENOrderCollParams.
    /// </summary>
    [Guid("36987dce-519e-456f-9956-83b7b8875a17")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderParams
    {
        [MarshalAs(UnmanagedType.I4)]
        public int m_IntOrderID;
        /// <summary>
        /// m_Type selects Market, Limit, Stop or StopLimit (0 to 3). The two price slots m_Price1
        /// and m_Price2 are mirrored by m_Price and m_Price2 in TORLAFENOrderBaseData.
        /// </summary>
        public TORLAFENOrderType m_Type;
        public bool m_bBuy;
        public double m_Price1;
        public double m_Price2;
        [MarshalAs(UnmanagedType.I4)]
        public int m_Quantity;
        /// <summary>
        /// Embedded by value, so the TIF, account and expiry fields are laid out inline inside this
        /// struct rather than referenced.
        /// </summary>
        public TORLAFENOrderAddParams m_AddParams;
        public bool m_bEntry;
        public bool m_bModify;
        public bool m_bManualTrading;
    }

    /// <summary>
    /// m_Flags is typed as TORLAFENOrderTIF, whose members run 0 to 5 in sequence rather than as
    /// bits.
    /// </summary>
    [Guid("35cdbc9f-9708-4289-8b63-fce617a09985")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderAddParams
    {
        public TORLAFENOrderTIF m_Flags;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Account;
        public DateTime m_Expiry;
    }

    /// <summary>
    /// Groups orders for PlaceOrderColl. m_Params is a managed array of TORLAFENOrderParams, and
    /// each element carries its own m_IntOrderID.
    /// </summary>
    [Guid("f77cd820-f27d-4a71-b0f5-e084eb166d6f")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderCollParams
    {
        public TORLAFENOrderCollType m_CollType;
        public TORLAFENOrderParams[] m_Params;
    }

    /// <summary>
    /// Common order fields, embedded first in the confirmed, filled and state event structs, so all
    /// three expose the same IDs, quantities and prices through m_BaseData.
    /// </summary>
    [Guid("8a4c24c5-c6af-427d-accf-b471facbad9b")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderBaseData
    {
        /// <summary>
        /// m_IntOrderID, m_BrokerOrderID and m_OCOID are all marshaled as I4 ints.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int m_IntOrderID;
        [MarshalAs(UnmanagedType.I4)]
        public int m_BrokerOrderID;
        [MarshalAs(UnmanagedType.I4)]
        public int m_OCOID;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Contract;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Account;
        /// <summary>
        /// The filled and total quantities are both ints, and m_AvgPrice is a double.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int m_FilledQuantity;
        [MarshalAs(UnmanagedType.I4)]
        public int m_TotalQuantity;
        public double m_AvgPrice;
        public bool m_IsEntry;
        public bool m_IsBuy;
        public TORLAFENOrderType m_Type;
        public double m_Price;
        public double m_Price2;
        public TORLAFENOrderTIF m_Flags;
        public DateTime m_Expiry;
        public bool m_IsManual;
    }

    /// <summary>
    /// Adds m_OldOrderID, an int of the same type as the base data's m_IntOrderID.
    /// </summary>
    [Guid("5bcb6b97-8880-4a8f-a66b-00a587077074")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderConfirmedEvent
    {
        public TORLAFENOrderBaseData m_BaseData;
        [MarshalAs(UnmanagedType.I4)]
        public int m_OldOrderID;
    }

    /// <summary>
    /// Pairs the base order data with one TORLAFENOrderFill record.
    /// </summary>
    [Guid("d0a75ac5-2bf2-405e-83b5-6504a59e08f4")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderFilledEvent
    {
        public TORLAFENOrderBaseData m_BaseData;
        public TORLAFENOrderFill m_OrderFill;
    }

    /// <summary>
    /// Carries both m_OrderState and m_OldOrderState, so a handler sees the whole transition, for
    /// example OrderSent (1) to OrderWorking (4). It also carries a BSTR text.
    /// </summary>
    [Guid("eb78d347-328f-4dcb-81ec-570a65cb521d")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderStateEvent
    {
        public TORLAFENOrderBaseData m_BaseData;
        public TORLAFENOrderState m_OrderState;
        public TORLAFENOrderState m_OldOrderState;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Text;
    }

    /// <summary>
    /// Holds position and account figures in one struct. m_Size is an I4 int, the money values are
    /// doubles, and m_Currency and m_AccountCurrency are separate BSTRs.
    /// </summary>
    [Guid("4ad00841-a8e2-4ec7-978b-7c156b7bbf96")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENAvgPositionChangedEvent
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Contract;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Account;
        [MarshalAs(UnmanagedType.I4)]
        public int m_Size;
        public double m_OpenPL;
        public double m_AvgOpenFillPrice;
        public double m_AccountNetLiq;
        public double m_AccountCash;
        public double m_AccountOpenPL;
        public double m_PurchasingPower;
        public double m_TotalMargin;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Currency;
        public double m_RealizedPL;
        [MarshalAs(UnmanagedType.I4)]
        public int m_Flags;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_AccountCurrency;
    }

    /// <summary>
    /// Holds a batch of ticks as one array per field rather than an array of records. Each m_Type
    /// element is an int, wide enough for an OR of TORLAFENTradeType bits such as the value
    /// PriceTrendInfo.Update returns.
    /// </summary>
    [Guid("f373dd02-8de8-479f-b37a-b934e83c8e6c")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENTickData
    {
        public DateTime[] m_Time;
        public double[] m_Price;
        public int[] m_Size;
        public int[] m_Type;
        public double[] m_AskPrice;
        public double[] m_BidPrice;
    }

    /// <summary>
    /// Holds bars in the same column-wise form, with prices and volumes as double arrays and tick
    /// counts as int arrays.
    /// </summary>
    [Guid("0f80c3ab-2d5c-4028-9430-ab819b34f3ca")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENBarData
    {
        public DateTime[] m_Time;
        public double[] m_Open;
        public double[] m_High;
        public double[] m_Low;
        public double[] m_Close;
        public double[] m_Volume;
        public double[] m_UpVolume;
        public double[] m_DownVolume;
        public int[] m_Ticks;
        public int[] m_UpTicks;
        public int[] m_DownTicks;
    }

    /// <summary>
    /// Single-record counterpart of OECRTDataArr, holding the same real-time price fields as
    /// scalars.
    /// </summary>
    public struct OECRTData
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string m_ContractID;
        public double m_Last;
        public int m_LastVol;
        public double m_Ask;
        public int m_AskVol;
        public double m_Bid;
        public int m_BidVol;
        public double m_Open;
        public double m_High;
        public double m_Low;
        public double m_Prev;
        public int m_TotalVol;
        public DateTime m_LastTime;
        public int m_OpenInt;
        public DateTime m_LastTimeLocal;
        public double m_Change;
        public double m_ChangePercent;
        public bool m_RTTick;
        public int m_Interval;
        public TORLAFENSubscrType m_SubscrType;
        public int m_UpVol;
        public int m_DownVol;
        public int m_UpTicks;
        public int m_DownTicks;
    }

    /// <summary>
    /// Holds real-time prices for several contracts at once, one array per field. m_ContractID is
    /// marshaled explicitly as a SafeArray of BSTR strings.
    /// </summary>
    [Guid("375e893a-d8e4-4537-ac61-38ea67ccc30d")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct OECRTDataArr
    {
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public string[] m_ContractID;
        public double[] m_Last;
        public int[] m_LastVol;
        public double[] m_Ask;
        public int[] m_AskVol;
        public double[] m_Bid;
        public int[] m_BidVol;
        public double[] m_Open;
        public double[] m_High;
        public double[] m_Low;
        public double[] m_Prev;
        public int[] m_TotalVol;
        public DateTime[] m_LastTime;
        public int[] m_OpenInt;
        public DateTime[] m_LastTimeLocal;
        public double[] m_Change;
        public double[] m_ChangePercent;
        public bool[] m_RTTick;
        public int[] m_Interval;
        /// <summary>
        /// Stored as int rather than TORLAFENSubscrType in the array form.
        /// </summary>
        public int[] m_SubscrType;
        public int[] m_UpVol;
        public int[] m_DownVol;
        public int[] m_UpTicks;
        public int[] m_DownTicks;
    }

    /// <summary>
    /// Holds depth-of-market rows as one array per column. Sizes are 4-byte floats (System.Single),
    /// while prices are doubles.
    /// </summary>
    [Guid("63bd63bb-4017-4b93-804e-daf5947c5ba8")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct OECDOMRowArr
    {
        public int[] Id;
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)]
        public string[] MarketMaker;
        public double[] Ask;
        public System.Single[] AskSize;
        public double[] BestAsk;
        public DateTime[] AskTime;
        public double[] Bid;
        public System.Single[] BidSize;
        public double[] BestBid;
        public DateTime[] BidTime;
        public double[] Last;
        public System.Single[] LastSize;
        /// <summary>
        /// Forced to a SafeArray of VT_I4, so each E_DOMOperation crosses as its integer value, 1
        /// to 3.
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
        public E_DOMOperation[] Operation;
        /// <summary>
        /// A plain int array. If it holds E_DOMFlag bits, a row whose ask and ask size both changed
        /// would read 1 | 2 = 3.
        /// </summary>
        public int[] Flags;
        public Int16[] bDepthL2;
    }
}
