/*
 * Defines the COM-visible value types and enums that the service interfaces pass around:
 * subscription, replay, order-type, order-state and time-in-force codes, plus structs for order
 * parameters, order events, real-time prices and ticks. Most structs are declared sequential with
 * Pack = 1 and Unicode strings, so their field order fixes the marshalled layout and must stay as
 * written. OECRTDataArr has the same fields as OECRTData, but each one is an array.
 */
using System;
using System.Runtime.InteropServices;


[Guid("8b0a0147-d288-4408-a65f-f206c2a45573")]
[ComVisible(true)]
public enum TORLAFENSubscrType : Int32
{
    /// <summary>
    /// Values are explicit because OECRTDataArr.m_SubscrType stores them as raw ints, so
    /// renumbering would change what stored entries mean.
    /// </summary>
    SubscrType_Status = 0,
    SubscrType_Tick = 1,
    SubscrType_Minute = 2,
    SubscrType_AskMinute = 3,
    SubscrType_BidMinute = 4,
    SubscrType_DOM = 5,
    SubscrType_AccountRT = 6,
    SubscrType_DefaultStatus = 7
};

[Guid("b1d5a499-9e1f-4d24-8c8a-046aeeda2a0e")]
[ComVisible(true)]
public enum TORLAFENReplayType : Int32
{
    ReplayType_PnL = 1,
    ReplayType_Orders = 2,
    /// <summary>
    /// All is the bitwise OR of PnL (1) and Orders (2), which gives 3; ClosedOrders (4) is a
    /// separate bit, so All does not include it.
    /// </summary>
    ReplayType_All = (ReplayType_PnL | ReplayType_Orders),
    ReplayType_ClosedOrders = 4
};

/// <summary>
/// Pack = 1 puts no padding between fields, so inserting or reordering a member shifts every later
/// field in the marshalled struct.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
[Guid("e786feaa-2381-4272-ad55-085c6bb25365")]
[ComVisible(true)]
public struct TORLAFENOrderParams
{
    /// <summary>
    /// Pinned to an 8-byte integer so the order id keeps its 64-bit width when marshalled.
    /// </summary>
    [MarshalAs(UnmanagedType.I8)]
    public Int64 m_IntOrderID;
    public TORLAFENOrderType m_Type;
    public bool m_bBuy;
    public double m_Price1;
    public double m_Price2;
    [MarshalAs(UnmanagedType.I4)]
    public int m_Quantity;
    public TORLAFENOrderAddParams m_AddParams;
    public bool m_bEntry;
    public bool m_bModify;
    public bool m_bManualTrading;
};

[Guid("f743498a-231e-4093-87d4-2d681d239abe")]
[ComVisible(true)]
public enum TORLAFENOrderType : Int32
{
    /// <summary>
    /// Implicit values run from MarketOrder = 0 to StopLimitOrder = 3.
    /// </summary>
    MarketOrder,
    LimitOrder,
    StopOrder,
    StopLimitOrder
};

[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
[Guid("8052403f-a7f1-4a5f-afbe-2a17ff8b5216")]
[ComVisible(true)]
public struct TORLAFENOrderFilledEvent
{
    /// <summary>
    /// Pairs the shared order data with the fill details, matching the layout of the state event
    /// below.
    /// </summary>
    public TORLAFENOrderBaseData m_BaseData;
    public TORLAFENOrderFill m_OrderFill;
};

[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
[Guid("7dfe3472-3da2-49d6-b5b8-25d31530f43c")]
[ComVisible(true)]
public struct TORLAFENOrderStateEvent
{
    public TORLAFENOrderBaseData m_BaseData;
    public TORLAFENOrderState m_OrderState;
    public TORLAFENOrderState m_OldOrderState;
    /// <summary>
    /// Marshalled as a BSTR, the COM string type, alongside the packed fields.
    /// </summary>
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Text;
};

/// <summary>
/// Values are implicit, from OrderNone = 0 to OrderUnknown = 8; the old and new state in
/// TORLAFENOrderStateEvent use this numbering, so members must not be reordered.
/// </summary>
[Guid("d7dfd867-6165-4bf5-b151-f57f37bdb73f")]
[ComVisible(true)]
public enum TORLAFENOrderState : Int32
{
    OrderNone,
    OrderSent,
    OrderAccepted,
    OrderHeld,
    OrderWorking,
    OrderCompleted,
    OrderCancelled,
    OrderRejected,
    OrderUnknown
};

[Guid("2cc556b9-bba4-44bf-b7ea-6963e9254c2e")]
[ComVisible(true)]
public enum TORLAFENOrderTIF : Int32
{
    /// <summary>
    /// Implicit values run from OrderDAY = 0 to OrderGTD = 5.
    /// </summary>
    OrderDAY,
    OrderGTC,
    OrderIOC,
    OrderFOK,
    OrderAON,
    OrderGTD
};

[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
[Guid("8769d544-b9fe-4197-bcf0-7ffc9734dbbd")]
[ComVisible(true)]
public struct OECRTDataArr
{
    /// <summary>
    /// Only the string arrays get an explicit SafeArray-of-BSTR mapping; the numeric and date
    /// arrays use default marshalling.
    /// </summary>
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
    /// Held as int rather than the enum so the array marshals as plain integers; cast each entry to
    /// TORLAFENSubscrType when reading it.
    /// </summary>
    public int[] m_SubscrType;   // item type = TORLAFENSubscrType
    public int[] m_UpVol;
    public int[] m_DownVol;
    public int[] m_UpTicks;
    public int[] m_DownTicks;
    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_BSTR)] 
    public string[] m_Account;
};

/// <summary>
/// Single-row form of OECRTDataArr with no layout or COM attributes; here m_SubscrType uses the
/// enum type directly instead of a raw int.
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
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Account;
};

[StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
[Guid("f4cd28d8-7ba7-4e76-92d8-39bf12341b5d")]
[ComVisible(true)]
    public struct TORLAFENTickData
{
    /// <summary>
    /// The tick fields are separate arrays, and m_Type is a plain int rather than an enum.
    /// </summary>
    public DateTime[] m_Time;
    public double[] m_Price;
    public int[] m_Size;
    public int[] m_Type;
};
