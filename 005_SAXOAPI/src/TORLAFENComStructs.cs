// COM structs and enums of the API that 005's interface and structures use and no part of 005 holds.
// Written after the same-named declarations of 016 (PRILEDEX), with 005's own GUIDs from SAXO_UIDS.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Each struct here is laid out field by field with 1-byte packing and Unicode strings, so field
/// order and field types fix its binary form, and the GUID from SAXO_UIDS gives it its COM
/// identity. m_CollType says how the orders in m_Params are grouped.
/// </summary>
[Guid(SAXO_UIDS.UUID_DEFINE_SAXOOrderCollParams)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENOrderCollParams
{
    public TORLAFENOrderCollType m_CollType;
    public TORLAFENOrderParams[] m_Params;
}

/// <summary>
/// Asks for history of m_Type for m_Contract between m_StartTime and m_FinishTime, with m_ID
/// tagging the request. DateTime fields marshal as OLE Automation DATE values.
/// </summary>
[Guid(SAXO_UIDS.UUID_DEFINE_SAXOHistoryRequestParams)]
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

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOConnectParams)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENConnectParams
{
    /// <summary>
    /// Strings marshal as BSTR; the bool fields take the default 4-byte Win32 BOOL form.
    /// </summary>
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Server;
    public int m_numPort;
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Login;
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Password;
    public bool m_bAllowRemoting;
    public bool m_bNativeStopPrice;
    public bool m_bConvertSTLToLMT;
    public bool m_bCalcStatusLine;
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXODataInfo)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENDataInfo
{
    public TORLAFENHistoryType m_Type;
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Contract;
    public DateTime m_StartRange;
    public DateTime m_EndRange;
    public bool m_bUpdatable;
    /// <summary>
    /// The I4 attributes spell out the default 4-byte int form.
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
/// Bars are held column by column: element i of each array belongs to the same bar.
/// </summary>
[Guid(SAXO_UIDS.UUID_DEFINE_SAXOBarData)]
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

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOContractData)]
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
    public int m_PriceScale;
    public double m_TickSize;
    public double m_ContrSize;
    /// <summary>
    /// m_Strike is a 4-byte float while the prices around it are doubles; changing its type shifts
    /// every later field.
    /// </summary>
    public float m_Strike;
    public bool m_bPut;
    [MarshalAs(UnmanagedType.I4)]
    public int m_ID;
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOOrderConfirmedEvent)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENOrderConfirmedEvent
{
    /// <summary>
    /// The base data is embedded inline, not by reference, so its whole layout comes before
    /// m_OldOrderID.
    /// </summary>
    public TORLAFENOrderBaseData m_BaseData;
    [MarshalAs(UnmanagedType.I4)]
    public int m_OldOrderID;
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOAvgPositionChangedEvent)]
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

[Guid(SAXO_UIDS.UUID_DEFINE_SAXODOMData)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct OECDOMRowArr
{
    /// <summary>
    /// Rows are held column by column; MarketMaker and Operation are explicitly SAFEARRAYs of BSTR
    /// and of VT_I4 elements.
    /// </summary>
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
    [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_I4)]
    public E_DOMOperation[] Operation;
    public int[] Flags;
    public Int16[] bDepthL2;
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOContractType)]
[ComVisible(true)]
public enum TORLAFENContractType
{
    /// <summary>
    /// Members take implicit values from 0 upward, so inserting or reordering members changes the
    /// numbers that cross COM.
    /// </summary>
    BaseContract,
    FutureContract,
    OptionContract,
    ForexContract,
    EquityContract,
    IndexContract,
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOOrderAddParams)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENOrderAddParams
{
    /// <summary>
    /// m_Flags is typed TORLAFENOrderTIF, the same type as m_Flags in TORLAFENOrderBaseData.
    /// </summary>
    public TORLAFENOrderTIF m_Flags;
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Account;
    public DateTime m_Expiry;
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOOrderBaseData)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENOrderBaseData
{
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

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOOrderFill)]
[ComVisible(true)]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
public struct TORLAFENOrderFill
{
    public bool m_Active;
    [MarshalAs(UnmanagedType.BStr)]
    public string m_Comments;
    public double m_Commission;
    public double m_Price;
    /// <summary>
    /// m_Quantity has no I4 attribute, but a plain int marshals the same 4-byte way.
    /// </summary>
    public int m_Quantity;
    public DateTime m_Timestamp;
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOOrderCollType)]
[ComVisible(true)]
public enum TORLAFENOrderCollType
{
    /// <summary>
    /// OrderBatch is 0 and OCOBatch is 1.
    /// </summary>
    OrderBatch,
    OCOBatch,
}

[Guid(SAXO_UIDS.UUID_DEFINE_SAXOHistoryType)]
[ComVisible(true)]
public enum TORLAFENHistoryType
{
    /// <summary>
    /// Values run 0 to 9 in declared order: plain, ask and bid each come in tick, minute and day
    /// variants, and OrderHistory is 9.
    /// </summary>
    TickHistory,
    MinuteHistory,
    DayHistory,
    AskTickHistory,
    AskMinuteHistory,
    AskDayHistory,
    BidTickHistory,
    BidMinuteHistory,
    BidDayHistory,
    OrderHistory,
}

/// <summary>
/// Unlike the other types here it has no GUID and starts at 1, so 0 is not a member; it travels as
/// the VT_I4 elements of OECDOMRowArr.Operation.
/// </summary>
public enum E_DOMOperation
{
    DOMInsert = 1,
    DOMUpdate = 2,
    DOMDelete = 3
}
