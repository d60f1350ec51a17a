/*
 * Defines the enum values and one order-fill struct used by the API's structs and calls. The
 * COM-visible enums cross the interop boundary as their underlying integers, so reordering or
 * renumbering members changes what the other side receives. Some enums number their members in
 * sequence from 0 or 1. Others use distinct powers of two so that several values can be combined
 * in one int.
 */
using System;
using System.Runtime.InteropServices;

namespace PRILEDEX
{
    [Guid("684b0c40-52c2-4dd7-963c-d63e9509aa0a")]
    [ComVisible(true)]
    public enum TORLAFENHistoryType
    {
        /// <summary>
        /// Numbered implicitly: TickHistory is 0 and OrderHistory is 9, and 0 is also what a
        /// defaulted m_Type field holds.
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

    [Guid("d31b756d-f5ec-406b-99d8-e6d8110f13ca")]
    [ComVisible(true)]
    public enum TORLAFENContractType
    {
        BaseContract,
        FutureContract,
        OptionContract,
        ForexContract,
        EquityContract,
        IndexContract,
    }

    [Guid("2e88bb6e-739f-4dd9-9b9b-8a7e7ab3f119")]
    [ComVisible(true)]
    public enum TORLAFENOrderTIF
    {
        OrderDAY,
        OrderGTC,
        OrderFOK,
        OrderIOC,
        OrderAON,
        OrderGTD,
    }

    [Guid("1ff4e485-bac8-4728-a50f-4f285c123a71")]
    [ComVisible(true)]
    public enum TORLAFENOrderType
    {
        MarketOrder,
        LimitOrder,
        StopOrder,
        StopLimitOrder,
    }

    [Guid("6638b7ac-fb25-4671-9156-da2c2419c3a1")]
    [ComVisible(true)]
    public enum TORLAFENOrderState
    {
        OrderNone,
        OrderSent,
        OrderAccepted,
        OrderHeld,
        OrderWorking,
        OrderCompleted,
        OrderCancelled,
        OrderRejected,
        OrderUnknown,
    }

    [Guid("397DA4E0-E19F-4b09-8F23-E48CD9E8F547")]
    [ComVisible(true)]
    public enum TORLAFENTradeType
    {
        /// <summary>
        /// Every named value except Unknown is a distinct power of two, from 2048 (2^11) up to
        /// 131072 (2^17). One position value and one trend value can therefore be OR-ed together
        /// without overlap, as PriceTrendInfo.Update does, and Unknown, being 0, adds nothing to
        /// such a combination.
        /// </summary>
        TradeType_Unknown = 0,

        TradeType_ASK = 2048,
        TradeType_BID = 4096,
        TradeType_ABOVE_ASK = 8192,
        TradeType_BELOW_BID = 16384,
        TradeType_BETWEEN_ASK_BID = 32768,

        TradeType_TREND_UP = 65536,
        TradeType_TREND_DOWN = 131072,
    }

    [Guid("0c4eebed-1358-4971-8a77-8164cf7781f3")]
    [ComVisible(true)]
    public enum TORLAFENOrderCollType
    {
        OrderBatch,
        OCOBatch,
    }

    [Guid("3e4d9481-c0e5-40b7-b046-259a8339b2b1")]
    [ComVisible(true)]
    public enum TORLAFENSubscrType
    {
        /// <summary>
        /// SubscrType_Status is 0, so a TORLAFENDataInfo created with default values holds Status
        /// unless m_SubscrType is set.
        /// </summary>
        SubscrType_Status = 0,
        SubscrType_Tick = 1,
        SubscrType_Minute = 2,
        SubscrType_DOM = 3,
        SubscrType_TickFromStatus = 4,
    }

    public enum E_PositionChanged_Type
    {
        /// <summary>
        /// Starts at 1, so a zero value is not a named member.
        /// </summary>
        PosChangedAccount = 1,
        ClearingPosClosedPnL = 2,
    }

    /// <summary>
    /// Uses bits 0 through 10, one per field, so several changes can be combined in one value:
    /// DOMAsk | DOMAskSize is 1 | 2 = 3.
    /// </summary>
    public enum E_DOMFlag
    {
        // Valid flags in update notifications
        DOMAsk = 1 << 0,     // New ask value
        DOMAskSize = 1 << 1,     // New ask size
        DOMAskTime = 1 << 2,     // New ask time
        DOMBid = 1 << 3,     // New bid value
        DOMBidSize = 1 << 4,    // New bid size
        DOMBidTime = 1 << 5,    // New bid time
        DOMRowID = 1 << 6,    // The row has been updated
        DOMBestAsk = 1 << 7,
        DOMBestBid = 1 << 8,
        DOMLast = 1 << 9,    // New last value
        DOMLastSize = 1 << 10,   // New last size
    }

    public enum E_DOMOperation
    {
        /// <summary>
        /// Starts at 1, and each row's value is carried in OECDOMRowArr.Operation as a 4-byte
        /// integer.
        /// </summary>
        DOMInsert = 1,
        DOMUpdate = 2,
        DOMDelete = 3
    }

    /// <summary>
    /// Pack = 1 lays the fields out with no padding between them when marshaled, and m_Comments
    /// crosses as a BSTR.
    /// </summary>
    [Guid("1f55fee9-8dd4-411e-a0ab-98b9bfc84a1d")]
    [ComVisible(true)]
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
    public struct TORLAFENOrderFill
    {
        public bool m_Active;
        [MarshalAs(UnmanagedType.BStr)]
        public string m_Comments;
        public double m_Commission;
        public double m_Price;
        public int m_Quantity;
        public DateTime m_Timestamp;
    }

    [Guid("597342a6-e3f2-4ca3-bd1c-fb5270d6d648")]
    [ComVisible(true)]
    public enum TORLAFENReplayType
    {
        /// <summary>
        /// ReplayType_All is 3, which is the bitwise OR of PnL (1) and Orders (2).
        /// </summary>
        ReplayType_PnL = 1,
        ReplayType_Orders = 2,
        ReplayType_All = 3
    }
}
