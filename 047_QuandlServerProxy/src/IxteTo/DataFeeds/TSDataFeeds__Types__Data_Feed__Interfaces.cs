using System;
using ProtoBuf;
using IxteTo;

namespace IxteTo.DataFeeds
{
	/// <summary>
	/// Contains a set of flags that describe a bar.
	/// </summary>
	[System.Flags]
	public enum BarStatus
	{
		/// <summary>
		/// Inside Bar - this bar is 'inside' the previous bar. Bars that return this status are also doji bars.
		/// </summary>
		eBS_BAR_INSIDE = 0,
		/// <summary>
		/// Open Bar - This bar is still open (real-time), meaning that its information is still subject to change not closing bar.
		/// </summary>
		eBS_BAR_OPEN = 0x001,
		/// <summary>
		/// Real-Time Bar - This bar is a real-time bar.
		/// </summary>
		eBS_REAL_TIME_DATA = 0x002,
		/// <summary>
		/// Historical Bar - This bar is a historical bar.
		/// </summary>
		eBS_HISTORICAL_DATA = 0x004,
		/// <summary>
		/// Closing Bar - This bar is now closed, meaning that a new bar has appeared after this bar.
		/// </summary>
		eBS_BAR_CLOSE = 0x008,
		/// <summary>
		/// Full Milliseconds Time - can be direct observed
		/// </summary>
		eBS_BAR_TIME_WITH_MKS = 0x20,
		/// <summary>
		/// Price Trend is up - the close is higher than the previous close.
		/// </summary>
		eBS_BAR_TREND_UP = 0x00010000,
		/// <summary>
		/// Price Trend is down - the close is lower than the previous close.
		/// </summary>
		eBS_BAR_TREND_DOWN = 0x00020000,
		/// <summary>
		/// The tick occured on the ask.
		/// </summary>
		eBS_BAR_TRADE_ASK = 0x0800,
		/// <summary>
		/// The tick occured on the bid.
		/// </summary>
		eBS_BAR_TRADE_BID = 0x1000,
		/// <summary>
		/// The tick order price was above the ask.
		/// </summary>
		eBS_BAR_TRADE_ABOVE_ASK = 0x2000,
		/// <summary>
		/// The tick order price was below the bid.
		/// </summary>
		eBS_BAR_TRADE_BELOW_BID = 0x4000,
		/// <summary>
		/// The tick order price was between the ask and bid.
		/// </summary>
		eBS_BAR_TRADE_BETWEEN_ASK_BID = 0x8000,

	};

	// ===========================================================
	// Connection & status Strucutures
	// ===========================================================
	/// <summary>
	/// Connection status codes.
	/// </summary>
	public enum ConnectionStatus
	{
		/// <summary>
		/// Describes the condition where a connection to the DataServer could not created or was unexpectedly lost.
		/// </summary>
		eCS_OFFLINE = 0,
		/// <summary>
		/// Describes the condition where a connection to the DataServer was successfully made.
		/// </summary>
		eCS_ONLINE = 1,
		/// <summary>
		/// Describes the condition where a connection is in the process of connecting to the DataServer
		/// </summary>
		eCS_CONNECTING = 2,
		/// <summary>
		/// Describes the condition where a connection to the DataServer is OFF 
		/// because no symbol has been registered and requesting market data.
		/// </summary>
		eCS_No_SYMBOL = 3,
	};

	/// <summary>
	/// FieldKey of the feed.
	/// </summary>
    public enum Field
	{
		/// <summary>
		/// best bid
		/// </summary>
		eF_BID = 200,
		/// <summary>
		/// last trade
		/// </summary>
		eF_TRADE = 201,
		/// <summary>
		/// best ask
		/// </summary>
		eF_ASK = 202,
	};

    /// <summary>
    /// Bit flags naming market-depth columns; values are powers of two so they can be OR-ed, e.g.
    /// DOMAsk | DOMBid = 9.
    /// </summary>
    public enum E_DOMFlag
    {
        DOMAsk = 1,
        DOMAskSize = 2,
        DOMAskTime = 4,
        DOMBid = 8,
        DOMBidSize = 0x10,
        DOMBidTime = 0x20,
        DOMRowID = 0x40,
        DOMBestAsk = 0x80,
        DOMBestBid = 0x100,
        DOMLast = 0x200,
        /// <summary>
        /// Highest flag is 0x400, so all flags together make 0x7FF.
        /// </summary>
        DOMLastSize = 0x400
    }
}
