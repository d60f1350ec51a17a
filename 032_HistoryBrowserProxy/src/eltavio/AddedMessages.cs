// Message classes that this part reads from the logs and its own copy lacked: the members and
// field order of the copies in 046_eltavio, in the style of this copy (typed auto-properties).
using CSGeneratorEnums;

namespace eltavio
{
	/// <summary>
	/// Each class here pairs typed auto-properties with a static properties array that names them
	/// as strings. The strings match the property names character for character and follow their
	/// declaration order, so renaming or reordering one side needs the same change on the other.
	/// </summary>
	public class ATAcceptedOrdersColl : IAutoTradingObject
	{
		public int m_controller_id { get; set; }
		public uint packageID { get; set; }
		public double packageDelay { get; set; }
		public ATInternalOrder[] orders { get; set; }

		/// <summary>
		/// Four names for four properties, with orders, the ATInternalOrder array, last as
		/// declared.
		/// </summary>
		public static string[] properties = new string[] { "m_controller_id", "packageID", "packageDelay", "orders" };
	}

	/// <summary>
	/// TalogCodes maps the code T1 to this class, so TypeByCode("T1") returns
	/// typeof(ATPOrderStatus) and CodeByType(typeof(ATPOrderStatus)) returns "T1". That entry has
	/// no order-history group, so GroupHistoryOrderByCode("T1") returns null.
	/// </summary>
	public class ATPOrderStatus : IEvent, IProfileObject, IMCOrderID, IMCOrderVsRealOrderID
	{
		public int eventID { get; set; }
		public int realID { get; set; }
		public int mcID { get; set; }
		public string brokerOrderID { get; set; }
		public COrder order { get; set; }
		/// <summary>
		/// status is written with its full CSGeneratorEnums qualifier, although that namespace is
		/// also imported at the top.
		/// </summary>
		public CSGeneratorEnums.MTPA_OrdrsStatus status { get; set; }
		public string symbol { get; set; }
		public string accountName { get; set; }
		public string ocoID { get; set; }
		public double filled { get; set; }
		public double avgPrice { get; set; }
		public double fillPrice { get; set; }
		public int profileID { get; set; }

		/// <summary>
		/// Thirteen names, one for each property above, from eventID to profileID in the same
		/// order.
		/// </summary>
		public static string[] properties = new string[] { "eventID", "realID", "mcID", "brokerOrderID", "order", "status", "symbol", "accountName", "ocoID", "filled", "avgPrice", "fillPrice", "profileID" };
	}

	/// <summary>
	/// The TalogCodes table has no code for this class, so CodeByType(typeof(ATPRealOrderCancel))
	/// returns null.
	/// </summary>
	public class ATPRealOrderCancel : IMCCommand, IProfileObject, IMCOrderID
	{
		public int traderID { get; set; }
		public int cmdID { get; set; }
		public int mcID { get; set; }
		public int profileID { get; set; }

		public static string[] properties = new string[] { "traderID", "cmdID", "mcID", "profileID" };
	}

	public class AddOrderStatusForSendToATCServerEvent : IEvent, IMCOrderID
	{
		public int eventID { get; set; }
		public int mcID { get; set; }
		public CMTStrategyOrder order { get; set; }

		public static string[] properties = new string[] { "eventID", "mcID", "order" };
	}

	/// <summary>
	/// TalogCodes maps B6 to this class and B4 to CBrokerPlaceOrderCmd. Neither entry has a group,
	/// so GroupHistoryOrderByCode("B6") returns null.
	/// </summary>
	public class CBrokerCancelOrderCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public int orderID { get; set; }

		public static string[] properties = new string[] { "cmdID", "orderID" };
	}

	/// <summary>
	/// Unlike the cancel command, this one carries both an orderID and the COrder itself, plus
	/// symbol and accountName.
	/// </summary>
	public class CBrokerPlaceOrderCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public string symbol { get; set; }
		public string accountName { get; set; }
		public int orderID { get; set; }
		public COrder order { get; set; }

		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "orderID", "order" };
	}

	/// <summary>
	/// CPlaceATMOrderCmd and CPlaceOrderCmd declare the same four members in the same order and
	/// differ only in class.
	/// </summary>
	public class CPlaceATMOrderCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public string symbol { get; set; }
		public string accountName { get; set; }
		public COrder order { get; set; }

		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "order" };
	}

	public class CPlaceATMStrategyCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public string symbol { get; set; }
		public string accountName { get; set; }
		public int type { get; set; }
		public string name { get; set; }

		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "type", "name" };
	}

	public class CPlaceOrderCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public string symbol { get; set; }
		public string accountName { get; set; }
		public COrder order { get; set; }

		public static string[] properties = new string[] { "cmdID", "symbol", "accountName", "order" };
	}

	/// <summary>
	/// generated_orders and orders_for_send are both ATInternalOrder arrays and come after reason
	/// and m_need_confirm, in properties as in the declarations.
	/// </summary>
	public class CPlaceOrdersActionCmd : IAutoTradingObject
	{
		public int m_controller_id { get; set; }
		public uint packageID { get; set; }
		public CSGeneratorEnums.EATActionReason reason { get; set; }
		public double m_need_confirm { get; set; }
		public ATInternalOrder[] generated_orders { get; set; }
		public ATInternalOrder[] orders_for_send { get; set; }

		public static string[] properties = new string[] { "m_controller_id", "packageID", "reason", "m_need_confirm", "generated_orders", "orders_for_send" };
	}

	public class CTBObjectCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public int dlgID { get; set; }
		public string name { get; set; }

		public static string[] properties = new string[] { "cmdID", "dlgID", "name" };
	}

	/// <summary>
	/// Both offsets are CATMOffset, and properties must keep triger_offset spelled exactly as the
	/// property is.
	/// </summary>
	public class CreateATMStrategyBreakEvenExecutorCmd : IMCCommand, IATMHostID
	{
		public int cmdID { get; set; }
		public CATMOffset triger_offset { get; set; }
		public CATMOffset breakeven_offset { get; set; }
		public int atmHostID { get; set; }
		public string ATMID { get; set; }

		public static string[] properties = new string[] { "cmdID", "triger_offset", "breakeven_offset", "atmHostID", "ATMID" };
	}

	/// <summary>
	/// This is the only class here that declares no interface. SrcProcessID is a uint, while the
	/// two event ids are int.
	/// </summary>
	public class FromProcessEventGenEvent
	{
		public uint SrcProcessID { get; set; }
		public int SrcEventID { get; set; }
		public int NewEventID { get; set; }

		public static string[] properties = new string[] { "SrcProcessID", "SrcEventID", "NewEventID" };
	}

	/// <summary>
	/// TalogCodes maps "TO" (letter O) to this class. Its ordinal table treats that as a different
	/// key from "T0" (digit zero), which maps to OrderStatusEvent.
	/// </summary>
	public class OnATMOrderStatusEvent : IEvent, IMCOrderID, IATMHostID
	{
		public int eventID { get; set; }
		public int atmHostID { get; set; }
		public int mcID { get; set; }
		public CMTStrategyOrder order { get; set; }

		public static string[] properties = new string[] { "eventID", "atmHostID", "mcID", "order" };
	}

	/// <summary>
	/// The DOM, TB and TFC button and menu events share traderObjectID, eventID and profileName.
	/// They differ in the state type (CDOMState, CTBState or CTFCState) and in carrying name or
	/// menuItem.
	/// </summary>
	public class OnDOMButtonEvent : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public string name { get; set; }
		public string profileName { get; set; }
		public CDOMState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "name", "profileName", "state" };
	}

	/// <summary>
	/// Only the DOM and TFC menu events carry selected, a double; OnTBMenuEvent has no such member.
	/// </summary>
	public class OnDOMMenuEvent : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public string menuItem { get; set; }
		public double selected { get; set; }
		public string profileName { get; set; }
		public CDOMState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "menuItem", "selected", "profileName", "state" };
	}

	/// <summary>
	/// state is a CTFCState, the same type the TFC button and menu events use.
	/// </summary>
	public class OnMTGraphAction : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public int typeID { get; set; }
		public string profileName { get; set; }
		public string strategyID { get; set; }
		public int objType { get; set; }
		public double price { get; set; }
		public CTFCState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "typeID", "profileName", "strategyID", "objType", "price", "state" };
	}

	public class OnTBButtonEvent : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public string name { get; set; }
		public string profileName { get; set; }
		public CTBState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "name", "profileName", "state" };
	}

	public class OnTBMenuEvent : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public string menuItem { get; set; }
		public string profileName { get; set; }
		public CTBState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "menuItem", "profileName", "state" };
	}

	public class OnTFCButtonEvent : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public string name { get; set; }
		public string profileName { get; set; }
		public CTFCState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "name", "profileName", "state" };
	}

	public class OnTFCMenuEvent : IEvent
	{
		public int traderObjectID { get; set; }
		public int eventID { get; set; }
		public string menuItem { get; set; }
		public double selected { get; set; }
		public string profileName { get; set; }
		public CTFCState state { get; set; }

		public static string[] properties = new string[] { "traderObjectID", "eventID", "menuItem", "selected", "profileName", "state" };
	}

	/// <summary>
	/// Carries only the mcID and a tick type and value; no COrder is attached.
	/// </summary>
	public class OrderEmulatorPlaceRealOrderCmd : IMCCommand, IMCOrderID
	{
		public int cmdID { get; set; }
		public int mcID { get; set; }
		public MTPA_RTPriceType tickType { get; set; }
		public double tickValue { get; set; }

		public static string[] properties = new string[] { "cmdID", "mcID", "tickType", "tickValue" };
	}

	/// <summary>
	/// The order is held in _order, and properties names it "_order" with the underscore, so the
	/// string and the property must change together.
	/// </summary>
	public class OrderPlaced2tradingPluginEvent : IMCCommand, IProfileObject, IMCOrderID
	{
		public int cmdID { get; set; }
		public int mcID { get; set; }
		public int m_is_fromBroker_mcID { get; set; }
		public COrder _order { get; set; }
		public int profileID { get; set; }

		public static string[] properties = new string[] { "cmdID", "mcID", "m_is_fromBroker_mcID", "_order", "profileID" };
	}

	/// <summary>
	/// The smallest command here, so its properties array holds just "cmdID".
	/// </summary>
	public class PlaceSimpleCmd : IMCCommand
	{
		public int cmdID { get; set; }

		public static string[] properties = new string[] { "cmdID" };
	}

	/// <summary>
	/// TalogCodes maps A0 to this class, which is distinct from StartAutoTradingCmd under the code
	/// aB.
	/// </summary>
	public class StartAutoTradingEvent : IMCCommand, IAutoTradingObject, IProfileObject
	{
		public int cmdID { get; set; }
		public int m_controller_id { get; set; }
		public CATSymbolCtx m_symbol_ctx { get; set; }
		public double priceScale { get; set; }
		public double bigPointValue { get; set; }
		public double minMovement { get; set; }
		public EPyramidingOptions pyramidingOptions { get; set; }
		public int maxPyramidingPos { get; set; }
		public int maxSharesPerPosition { get; set; }
		public ETradeSizeMode tradeSizeMode { get; set; }
		public int defaultContracts { get; set; }
		public double dollarsPerTrade { get; set; }
		public double roundDownTo { get; set; }
		public int minShares { get; set; }
		public double monitorPricesForReplace { get; set; }
		public bool convertEntryPricedOrders { get; set; }
		public int convertEntryTimeOut { get; set; }
		public bool convertExitPricedOrders { get; set; }
		public int convertExitTimeOut { get; set; }
		public bool convertPartFillEntryPricedOrders { get; set; }
		public int convertPartFillEntryTimeOut { get; set; }
		public bool convertPartFillExitPricedOrders { get; set; }
		public int converPartFilltExitTimeOut { get; set; }
		public bool getRTfromChart { get; set; }
		public bool need_cancel_MarketOrders { get; set; }
		public int CancelMarketTimeOut { get; set; }
		public bool optimize_send_mode { get; set; }
		public double comission { get; set; }
		public double slippage { get; set; }
		public bool slippagePerContract { get; set; }
		public bool calcPnLInSymbolCurrency { get; set; }
		public int accountCurrency { get; set; }
		public int symbolCurrency { get; set; }
		public bool m_is_slippage_for_all { get; set; }
		public bool m_disable_slippage_in_at { get; set; }
		public bool m_is_commission_for_spec_orders { get; set; }
		public bool IsGroupPlacingSupport { get; set; }
		public bool IsNeedCorrectOrdersPrice { get; set; }
		public EOrdersProcessingBasis ReversType { get; set; }
		public double SupportModify { get; set; }
		public eCurrMode m_currency_mode { get; set; }
		public int TraceRealtimePeriod { get; set; }
		public int profileID { get; set; }
		public double PercentOfEquity { get; set; }

		/// <summary>
		/// One name per property, all forty-four in declaration order from cmdID to
		/// PercentOfEquity. converPartFilltExitTimeOut and comission are spelled here exactly as
		/// declared, which the match depends on.
		/// </summary>
		public static string[] properties = new string[] { "cmdID", "m_controller_id", "m_symbol_ctx", "priceScale", "bigPointValue", "minMovement", "pyramidingOptions", "maxPyramidingPos", "maxSharesPerPosition", "tradeSizeMode", "defaultContracts", "dollarsPerTrade", "roundDownTo", "minShares", "monitorPricesForReplace", "convertEntryPricedOrders", "convertEntryTimeOut", "convertExitPricedOrders", "convertExitTimeOut", "convertPartFillEntryPricedOrders", "convertPartFillEntryTimeOut", "convertPartFillExitPricedOrders", "converPartFilltExitTimeOut", "getRTfromChart", "need_cancel_MarketOrders", "CancelMarketTimeOut", "optimize_send_mode", "comission", "slippage", "slippagePerContract", "calcPnLInSymbolCurrency", "accountCurrency", "symbolCurrency", "m_is_slippage_for_all", "m_disable_slippage_in_at", "m_is_commission_for_spec_orders", "IsGroupPlacingSupport", "IsNeedCorrectOrdersPrice", "ReversType", "SupportModify", "m_currency_mode", "TraceRealtimePeriod", "profileID", "PercentOfEquity" };
	}

}

namespace eltavio
{
	/// <summary>
	/// An order of a trading plug-in with the command that placed it. Read by the order-history
	/// combinator where a real-order cancel gathers the orders it cancels.
	/// </summary>
	public class ATPOrder
	{
		/// <summary>
		/// OrderID is the only id on the order itself; the placing command, with its own processId
		/// and cmdID, sits in mainCommand.
		/// </summary>
		public int OrderID { get; set; }
		public ATPOrderCommand mainCommand { get; set; }

		public static string[] properties = new string[] { "OrderID", "mainCommand" };
	}

	/// <summary>The command that placed an ATPOrder, and the log module it was read from.</summary>
	public class ATPOrderCommand : IMCCommand
	{
		public int processId { get; set; }
		public int cmdID { get; set; }
		/// <summary>
		/// Module is the only member not named in properties, which lists just processId and cmdID.
		/// </summary>
		public HistoryBrowserProxy.Interface.ILogsModuleBase Module { get; set; }

		public static string[] properties = new string[] { "processId", "cmdID" };
	}
}
