/*
 * Declares plain data classes for commands, events, orders and settings. Each class has only
 * public auto-properties plus a static string array named properties, which lists the names of the
 * class's own declared properties in declaration order. The classes nest: a switch-on command
 * carries a StrategyProperties, an order carries ATOrderID values, and a status event carries an
 * ATInternalOrder, so one message forms a tree of these objects. No class holds logic or shared
 * state, and every property keeps its type's default (null, 0 or false) until set. Subclasses list
 * only the properties they add, and the inherited names stay in the base class's array.
 */
using System;
using eltavio;

namespace eltavio
{
	/// <summary>
	/// Strategy-level settings carried by both StrategyATSwitchOnCmd and StrategyATSwitchOnCmd2.
	/// The properties keep their m_-prefixed spellings, and the array below repeats them exactly,
	/// so renaming a property means editing both places.
	/// </summary>
	public class StrategyProperties
	{
		public string CommissionName { get; set; }
		public double m_dSlippage { get; set; }
		/// <summary>
		/// Plain int here, while the matching StrategyExecuteOptions.SlippageType is typed as
		/// CSGeneratorEnums.ECommissionType, so moving a value between the two needs an explicit
		/// cast.
		/// </summary>
		public int m_lSlippageType { get; set; }
		/// <summary>
		/// The UInt32 properties in this class cannot hold negative values; assigning a negative
		/// int to one needs a cast and wraps (for example -1 becomes 4294967295).
		/// </summary>
		public UInt32 m_ulBarReference { get; set; }
		public double m_dInitCapital { get; set; }
		public double m_dInterestRate { get; set; }
		public bool m_bEnablePositionLimit { get; set; }
		public UInt32 m_ulAllowEntryCount { get; set; }
		public CSGeneratorEnums.EPositionLimitType m_lLimitType { get; set; }
		public UInt32 m_ulMaximumPerPosition { get; set; }
		public CSGeneratorEnums.ETradeSizeType m_lTradeSizeType { get; set; }
		public UInt32 m_ulFixedContracts { get; set; }
		public double m_dDollarsPerTrade { get; set; }
		public UInt32 m_ulRoundDown { get; set; }
		public UInt32 m_ulMinimumContracts { get; set; }
		public double m_dPercentOfEquity { get; set; }
		public CSGeneratorEnums.EBackTestingMode m_uBTMode { get; set; }
		public int m_lAskIndex { get; set; }
		public int m_lBidIndex { get; set; }
		public bool m_bLIBAvailable { get; set; }
		public bool m_LIB_Enabled { get; set; }
		public int m_LIB_unavailable_reason { get; set; }
		public int m_LIB_Res_type { get; set; }
		public int m_LIB_Res_size { get; set; }
		public int m_LIBSkipIdenticalTicks { get; set; }
		public int m_BTOFAMode { get; set; }
		public int m_BTOFAPoints { get; set; }
		public int m_BTOFA_TIF { get; set; }
		public bool m_LIBTimeDetalization { get; set; }
		public int m_Currency { get; set; }
		public bool m_CalcPnLInSymbolCurrency { get; set; }
		public bool m_CalcRealTimeAsHistory { get; set; }
		public bool m_IgnoreTickCache { get; set; }


		/// <summary>
		/// Names all 33 properties above in declaration order. Adding, removing or renaming a
		/// property without editing this array makes the two disagree.
		/// </summary>
		public static string[] properties = new string[] { "CommissionName", "m_dSlippage", "m_lSlippageType", "m_ulBarReference", "m_dInitCapital", "m_dInterestRate", "m_bEnablePositionLimit", "m_ulAllowEntryCount", "m_lLimitType", "m_ulMaximumPerPosition", "m_lTradeSizeType", "m_ulFixedContracts", "m_dDollarsPerTrade", "m_ulRoundDown", "m_ulMinimumContracts", "m_dPercentOfEquity", "m_uBTMode", "m_lAskIndex", "m_lBidIndex", "m_bLIBAvailable", "m_LIB_Enabled", "m_LIB_unavailable_reason", "m_LIB_Res_type", "m_LIB_Res_size", "m_LIBSkipIdenticalTicks", "m_BTOFAMode", "m_BTOFAPoints", "m_BTOFA_TIF", "m_LIBTimeDetalization", "m_Currency", "m_CalcPnLInSymbolCurrency", "m_CalcRealTimeAsHistory", "m_IgnoreTickCache" };
	};

	/// <summary>
	/// Pairs StrategyProperties with broker settings under one command id.
	/// </summary>
	public class StrategyATSwitchOnCmd : IMCCommand
	{
		public int cmdID { get; set; }
		public StrategyProperties StrategyProperties { get; set; }
		public ATBrokerSettings ATBrokerSetting { get; set; }


		public static string[] properties = new string[] { "cmdID", "StrategyProperties", "ATBrokerSetting" };
	};

	/// <summary>
	/// Carries the same three properties as StrategyATSwitchOnCmd plus DynamicTradingProps. The two
	/// classes are separate rather than one deriving from the other, so a change to the shared
	/// members has to be made in both.
	/// </summary>
	public class StrategyATSwitchOnCmd2 : IMCCommand
	{
		public int cmdID { get; set; }
		public StrategyProperties StrategyProperties { get; set; }
		public ATBrokerSettings ATBrokerSetting { get; set; }
		public DynamicTradingProps DynamicTradingProps { get; set; }


		public static string[] properties = new string[] { "cmdID", "StrategyProperties", "ATBrokerSetting", "DynamicTradingProps" };
	};

	/// <summary>
	/// Carries the dialog mode, whether the dialog was shown, its result and the entries active at
	/// the start.
	/// </summary>
	public class AssignInitialMarketPositionEvent : IEvent
	{
		public int eventID { get; set; }
		public CSGeneratorEnums.EMarketPosSyncDlgShowMode atmpsDialogMode { get; set; }
		public bool isDialogueWasShown { get; set; }
		public CSGeneratorEnums.EATMSResult atmpsResult { get; set; }
		/// <summary>
		/// An array reference that stays null until assigned; an empty array and null are different
		/// states. The misspelled name is also the string in the array below, so both must change
		/// together.
		/// </summary>
		public OrderPackOrder[] intialActiveEntries { get; set; }


		public static string[] properties = new string[] { "eventID", "atmpsDialogMode", "isDialogueWasShown", "atmpsResult", "intialActiveEntries" };
	};

	/// <summary>
	/// Holds only account and symbol, a subset of PositionID without the profile and plugin names.
	/// Nothing here converts between the two.
	/// </summary>
	public class PositionIDLite
	{
		public string account { get; set; }
		public ATCSSymbol symbol { get; set; }


		public static string[] properties = new string[] { "account", "symbol" };
	};

	/// <summary>
	/// Identifies a position by account, profile, plugin and symbol together. The events below that
	/// carry it hold only this reference and no copy of its fields.
	/// </summary>
	public class PositionID
	{
		public string account { get; set; }
		public string profileName { get; set; }
		public string pluginName { get; set; }
		public ATCSSymbol symbol { get; set; }


		public static string[] properties = new string[] { "account", "profileName", "pluginName", "symbol" };
	};

	/// <summary>
	/// Like OnATMPositionClosed, this event carries only an event id and a PositionID. They differ
	/// only by type, so receivers tell them apart by class, not by content.
	/// </summary>
	public class CreateATMtradingCtxEvent : IEvent
	{
		public int eventID { get; set; }
		public PositionID positionID { get; set; }


		public static string[] properties = new string[] { "eventID", "positionID" };
	};

	public class OnATMPositionClosed : IEvent
	{
		public int eventID { get; set; }
		public PositionID positionID { get; set; }


		public static string[] properties = new string[] { "eventID", "positionID" };
	};

	/// <summary>
	/// Same shape as the two position events above, but it is declared as a command with cmdID
	/// instead of eventID.
	/// </summary>
	public class OnATMAutoAttach2Position : IMCCommand
	{
		public int cmdID { get; set; }
		public PositionID positionID { get; set; }


		public static string[] properties = new string[] { "cmdID", "positionID" };
	};

	/// <summary>
	/// Shares mc_symbol, broker_symbol and broker_hash with SymbolMappingAutofitBrokerSymbolEvent.
	/// This class adds mappingLogID, while the event has eventID in its place.
	/// </summary>
	public class SymbolMappingRecord : IProfileObject, IMappingLog
	{
		public int mappingLogID { get; set; }
		public int profileID { get; set; }
		public ATCSSymbol mc_symbol { get; set; }
		public ATCSSymbol broker_symbol { get; set; }
		public string broker_hash { get; set; }


		public static string[] properties = new string[] { "mappingLogID", "profileID", "mc_symbol", "broker_symbol", "broker_hash" };
	};

	/// <summary>
	/// Wraps a CMTStrategyOrder together with a separate mcID. CManualOrder also declares its own
	/// mcID, so the order object carries one too, and nothing here keeps the two equal.
	/// </summary>
	public class ATCServerAcceptOrderEvent : IMCOrderID, IEvent
	{
		public int eventID { get; set; }
		public int mcID { get; set; }
		public CMTStrategyOrder order { get; set; }


		public static string[] properties = new string[] { "eventID", "mcID", "order" };
	};

	public class SymbolMappingAutofitBrokerSymbolEvent : IEvent, IProfileObject
	{
		public int eventID { get; set; }
		public int profileID { get; set; }
		public ATCSSymbol mc_symbol { get; set; }
		public ATCSSymbol broker_symbol { get; set; }
		public string broker_hash { get; set; }


		public static string[] properties = new string[] { "eventID", "profileID", "mc_symbol", "broker_symbol", "broker_hash" };
	};

	/// <summary>
	/// Carries only ids: the profile and the mapping log entry, with no mapping data itself.
	/// </summary>
	public class ChangeMapingEvent : IEvent, IProfileObject, IMappingLog
	{
		public int eventID { get; set; }
		public int profileID { get; set; }
		public int mappingLogID { get; set; }


		public static string[] properties = new string[] { "eventID", "profileID", "mappingLogID" };
	};

	/// <summary>
	/// mappingRecodrsCount is a UInt32 count, so it is zero or more; the records themselves are not
	/// part of this event.
	/// </summary>
	public class InitializeProfileEvent : IEvent, IProfileObject, IMappingLog
	{
		public int eventID { get; set; }
		public int profileID { get; set; }
		public string profileName { get; set; }
		public string tradingPluginName { get; set; }
		public int mappingLogID { get; set; }
		public UInt32 mappingRecodrsCount { get; set; }


		public static string[] properties = new string[] { "eventID", "profileID", "profileName", "tradingPluginName", "mappingLogID", "mappingRecodrsCount" };
	};

	/// <summary>
	/// Holds everything needed to start automated trading for one symbol pair on one account. The
	/// array lists all 20 properties in declaration order.
	/// </summary>
	public class StartAutoTradingCmd : IMCCommand, IAutoTradingObject
	{
		public int cmdID { get; set; }
		public int m_controller_id { get; set; }
		public ATCSSymbol mc_symbol { get; set; }
		public ATCSSymbol broker_symbol { get; set; }
		public string broker_hash { get; set; }
		public string profileName { get; set; }
		public string account { get; set; }
		public string wsp { get; set; }
		public string strategy_name { get; set; }
		public int ATRejectLimit { get; set; }
		public bool IsShowOrderConfirmation { get; set; }
		public bool IsPlaySound { get; set; }
		public bool IsRepeatSound { get; set; }
		public bool IsStatusWndShow { get; set; }
		public string SoundFilePath { get; set; }
		public bool IsAT_SA_Mode { get; set; }
		public bool Stop_AT_If_NotWaitOrderStatus { get; set; }
		/// <summary>
		/// StopOrdersMode, StopLimitOrdersMode and LimitOrdersMode share the EPriceOrdersEmulation
		/// enum, one setting per order kind, so each kind can be set on its own.
		/// </summary>
		public CSGeneratorEnums.EPriceOrdersEmulation StopOrdersMode { get; set; }
		public CSGeneratorEnums.EPriceOrdersEmulation StopLimitOrdersMode { get; set; }
		public CSGeneratorEnums.EPriceOrdersEmulation LimitOrdersMode { get; set; }


		public static string[] properties = new string[] { "cmdID", "m_controller_id", "mc_symbol", "broker_symbol", "broker_hash", "profileName", "account", "wsp", "strategy_name", "ATRejectLimit", "IsShowOrderConfirmation", "IsPlaySound", "IsRepeatSound", "IsStatusWndShow", "SoundFilePath", "IsAT_SA_Mode", "Stop_AT_If_NotWaitOrderStatus", "StopOrdersMode", "StopLimitOrdersMode", "LimitOrdersMode" };
	};

	/// <summary>
	/// Holds options close to those in StrategyProperties, but under names without the m_ prefix
	/// and with some differences, for example CalcOpenPnLInSymbolCurrency against
	/// m_CalcPnLInSymbolCurrency. Nothing in these classes maps one onto the other.
	/// </summary>
	public class StrategyExecuteOptions : IChartEvent, IStrategyInfoID
	{
		public int chartID { get; set; }
		public int strategyInfoID { get; set; }
		public UInt32 barsBack { get; set; }
		public double Commission { get; set; }
		public double Slippage { get; set; }
		public CSGeneratorEnums.ECommissionType SlippageType { get; set; }
		public double InitCapital { get; set; }
		public double InterestRate { get; set; }
		public bool EnablePositionLimit { get; set; }
		public UInt32 AllowEntryCount { get; set; }
		public CSGeneratorEnums.EPositionLimitType LimitType { get; set; }
		public UInt32 MaximumPerPosition { get; set; }
		public CSGeneratorEnums.ETradeSizeType TradeSizeType { get; set; }
		public UInt32 FixedContracts { get; set; }
		public double DollarsPerTrade { get; set; }
		public UInt32 RoundDown { get; set; }
		public UInt32 MinimumContracts { get; set; }
		public double PercentOfEquity { get; set; }
		public bool CalcOpenPnLInSymbolCurrency { get; set; }
		public bool CalcRealtimeAsHistory { get; set; }


		public static string[] properties = new string[] { "chartID", "strategyInfoID", "barsBack", "Commission", "Slippage", "SlippageType", "InitCapital", "InterestRate", "EnablePositionLimit", "AllowEntryCount", "LimitType", "MaximumPerPosition", "TradeSizeType", "FixedContracts", "DollarsPerTrade", "RoundDown", "MinimumContracts", "PercentOfEquity", "CalcOpenPnLInSymbolCurrency", "CalcRealtimeAsHistory" };
	};

	/// <summary>
	/// input_value is a string whatever the input's real type, so any parsing happens outside this
	/// class.
	/// </summary>
	public class InputInfo : IStrategyInfoID, ITechInfoID
	{
		public string input_name { get; set; }
		public string input_value { get; set; }
		public int strategyInfoID { get; set; }
		public int techInfoID { get; set; }


		public static string[] properties = new string[] { "input_name", "input_value", "strategyInfoID", "techInfoID" };
	};

	/// <summary>
	/// IOGTypeEntryTimes is a signed int next to enum-typed entry and exit modes, while
	/// OrderPackOrder uses a UInt32 iogTimesPerBar.
	/// </summary>
	public class SignalInfo : IStrategyInfoID, ITechInfoID
	{
		public int strategyInfoID { get; set; }
		public int techInfoID { get; set; }
		public bool isOn { get; set; }
		public string signal_name { get; set; }
		public bool IOGEnabled { get; set; }
		public CSGeneratorEnums.EIOGType IOGTypeEntry { get; set; }
		public int IOGTypeEntryTimes { get; set; }
		public CSGeneratorEnums.EIOGType IOGTypeExit { get; set; }


		public static string[] properties = new string[] { "strategyInfoID", "techInfoID", "isOn", "signal_name", "IOGEnabled", "IOGTypeEntry", "IOGTypeEntryTimes", "IOGTypeExit" };
	};

	/// <summary>
	/// Describes an order package by id, type, bar position and mode. OrdersCount is only a number;
	/// the orders themselves are not carried in this class.
	/// </summary>
	public class OnOrderPackCmd : IAutoTradingObject, IATOrderPackage
	{
		public int m_controller_id { get; set; }
		public UInt32 packageID { get; set; }
		public CSGeneratorEnums.EOrdersPackType packageType { get; set; }
		public CSGeneratorEnums.BarPosition barPosition { get; set; }
		public CSGeneratorEnums.SpecOrderMode specOrderMode { get; set; }
		public UInt32 OrdersCount { get; set; }


		public static string[] properties = new string[] { "m_controller_id", "packageID", "packageType", "barPosition", "specOrderMode", "OrdersCount" };
	};

	/// <summary>
	/// Two-part order key made of a signal id and an order id, both UInt32. OrderPackOrder uses it
	/// for its own id and for correspondingEntryID.
	/// </summary>
	public class ATOrderID
	{
		public UInt32 SignalID { get; set; }
		public UInt32 OrderID { get; set; }


		public static string[] properties = new string[] { "SignalID", "OrderID" };
	};

	/// <summary>
	/// One order inside a package, with size given three ways (quantity, amount and percent) next
	/// to calcContractsMode.
	/// </summary>
	public class OrderPackOrder
	{
		public ATOrderID orderID { get; set; }
		public CSGeneratorEnums.EMCOrderType orderType { get; set; }
		public UInt32 quantity { get; set; }
		public double StopPrice { get; set; }
		public double LimitPrice { get; set; }
		public double amount { get; set; }
		public double percent { get; set; }
		public CSGeneratorEnums.EIOGCalculationMode iogEntry { get; set; }
		public CSGeneratorEnums.EIOGCalculationMode iogExit { get; set; }
		public UInt32 iogTimesPerBar { get; set; }
		/// <summary>
		/// Points to another order through the same two-part ATOrderID key, and stays null until
		/// set.
		/// </summary>
		public ATOrderID correspondingEntryID { get; set; }
		public CSGeneratorEnums.ECalcContractMode calcContractsMode { get; set; }
		/// <summary>
		/// lltag is an unsigned UInt64, while CSimplePlacedOrder and CManualOrder use a signed
		/// Int64 llTag. Values above Int64.MaxValue (9223372036854775807) fit here but not there.
		/// </summary>
		public UInt64 lltag { get; set; }
		public bool kill_exit_after_fill { get; set; }
		public int src_contracts { get; set; }


		public static string[] properties = new string[] { "orderID", "orderType", "quantity", "StopPrice", "LimitPrice", "amount", "percent", "iogEntry", "iogExit", "iogTimesPerBar", "correspondingEntryID", "calcContractsMode", "lltag", "kill_exit_after_fill", "src_contracts" };
	};

	/// <summary>
	/// Extends OrderPackOrder with internal and broker-side ids. Its static properties field hides
	/// the base class's field of the same name, so the inherited names are read through
	/// OrderPackOrder.properties.
	/// </summary>
	public class ATInternalOrder : OrderPackOrder, IMCOrderID
	{
		public int internalOrderID { get; set; }
		public int mcID { get; set; }
		public int from_entry_brokerOrderID { get; set; }
		public int replace_brokerOrderID { get; set; }


		/// <summary>
		/// Lists only the four properties this class adds, not the fifteen inherited from
		/// OrderPackOrder.
		/// </summary>
		public static string[] properties = new string[] { "internalOrderID", "mcID", "from_entry_brokerOrderID", "replace_brokerOrderID" };
	};

	/// <summary>
	/// Reports a status for one ATInternalOrder under a controller id.
	/// </summary>
	public class ATOrderStatusEvent : IATMCOrder, IAutoTradingObject, IEvent
	{
		public int m_controller_id { get; set; }
		public int eventID { get; set; }
		public CSGeneratorEnums.OrderStatus Status { get; set; }
		public ATInternalOrder order { get; set; }


		public static string[] properties = new string[] { "m_controller_id", "eventID", "Status", "order" };
	};

	/// <summary>
	/// Names the package and controller whose run stopped. It holds no count of rejections.
	/// </summary>
	public class AbortByRejectLimitEvent : IAutoTradingObject, IATOrderPackage, IEvent
	{
		public int eventID { get; set; }
		public UInt32 packageID { get; set; }
		public int m_controller_id { get; set; }


		public static string[] properties = new string[] { "eventID", "packageID", "m_controller_id" };
	};

	/// <summary>
	/// Declared as a command with cmdID despite the Event suffix in its name. The orders and ids
	/// arrays are set independently, and nothing here ties their lengths together.
	/// </summary>
	public class OCOOrdersPlaced2tradingPluginEvent : IMCCommand, IATPOrders, IAutoTradingObject, IProfileObject
	{
		public int cmdID { get; set; }
		public int m_controller_id { get; set; }
		public COrder[] orders { get; set; }
		public int[] ids { get; set; }
		public int profileID { get; set; }


		public static string[] properties = new string[] { "cmdID", "m_controller_id", "orders", "ids", "profileID" };
	};

	/// <summary>
	/// ATModifyOrderCmd and ATDelayModifyOrderCmd have identical properties, so the class type
	/// alone distinguishes an immediate modify from a delayed one.
	/// </summary>
	public class ATModifyOrderCmd : IMCCommand, IMCOrderID
	{
		public int cmdID { get; set; }
		public int mcID { get; set; }
		public ATInternalOrder order { get; set; }


		public static string[] properties = new string[] { "cmdID", "mcID", "order" };
	};

	public class ATDelayModifyOrderCmd : IMCCommand, IMCOrderID
	{
		public int cmdID { get; set; }
		public int mcID { get; set; }
		public ATInternalOrder order { get; set; }


		public static string[] properties = new string[] { "cmdID", "mcID", "order" };
	};

	/// <summary>
	/// Carries an OrderPackOrder, while Replace2MarketAction below carries the wider
	/// ATInternalOrder.
	/// </summary>
	public class OnOrderAddForReplacing : IMCCommand
	{
		public int cmdID { get; set; }
		public CSGeneratorEnums.EATActionReason reason { get; set; }
		public OrderPackOrder order { get; set; }


		public static string[] properties = new string[] { "cmdID", "reason", "order" };
	};

	public class Replace2MarketAction : IMCCommand
	{
		public int cmdID { get; set; }
		public ATInternalOrder order { get; set; }


		public static string[] properties = new string[] { "cmdID", "order" };
	};

	/// <summary>
	/// Carries only a reason, with no order attached.
	/// </summary>
	public class Replace2MarketFailed : IMCCommand
	{
		public int cmdID { get; set; }
		public CSGeneratorEnums.EATActionReason reason { get; set; }


		public static string[] properties = new string[] { "cmdID", "reason" };
	};

	/// <summary>
	/// Same three ids as AbortByRejectLimitEvent, but declared as a command and in a different
	/// order, and the array follows that order.
	/// </summary>
	public class OnUserIgnorePlaceOrdersCmd : IMCCommand, IAutoTradingObject, IATOrderPackage
	{
		public UInt32 packageID { get; set; }
		public int m_controller_id { get; set; }
		public int cmdID { get; set; }


		public static string[] properties = new string[] { "packageID", "m_controller_id", "cmdID" };
	};

	/// <summary>
	/// action, type and category are plain ints here, while CATMOffset types action and category as
	/// the MTPA_OrdrActn and MTPA_OrdrCtgry enums.
	/// </summary>
	public class CSimplePlacedOrder
	{
		public int action { get; set; }
		public int type { get; set; }
		public int category { get; set; }
		public double stopPrice { get; set; }
		public double limitPrice { get; set; }
		public int contracts { get; set; }
		public CSGeneratorEnums.MTPA_OrdrTimeInForce tif { get; set; }
		public double tifDate { get; set; }
		public Int64 llTag { get; set; }


		public static string[] properties = new string[] { "action", "type", "category", "stopPrice", "limitPrice", "contracts", "tif", "tifDate", "llTag" };
	};

	/// <summary>
	/// Adds only positionIDLite to CSimplePlacedOrder, and its array lists just that name; the nine
	/// inherited names stay in CSimplePlacedOrder.properties.
	/// </summary>
	public class CPlacedOrder : CSimplePlacedOrder
	{
		public PositionIDLite positionIDLite { get; set; }


		public static string[] properties = new string[] { "positionIDLite" };
	};

	/// <summary>
	/// id is an Int64, and position_based is a plain flag stored next to the type.
	/// </summary>
	public class ATMStrategyInfo
	{
		public Int64 id { get; set; }
		public CSGeneratorEnums.ETM_ATMStrategyType atm_type { get; set; }
		public bool position_based { get; set; }


		public static string[] properties = new string[] { "id", "atm_type", "position_based" };
	};

	/// <summary>
	/// isManualTrading is an int, not a bool, so values other than 0 and 1 can be stored.
	/// </summary>
	public class TraderInfo
	{
		public string account { get; set; }
		public ATCSSymbol mc_symbol { get; set; }
		public ATCSSymbol broker_symbol { get; set; }
		public string profileName { get; set; }
		public string tradingPluginName { get; set; }
		public int m_controller_id { get; set; }
		public int isManualTrading { get; set; }


		public static string[] properties = new string[] { "account", "mc_symbol", "broker_symbol", "profileName", "tradingPluginName", "m_controller_id", "isManualTrading" };
	};

	/// <summary>
	/// Full record of one order. contracts and filled_contracts are independent ints, and nothing
	/// here keeps filled_contracts within contracts.
	/// </summary>
	public class CManualOrder
	{
		public int orderID { get; set; }
		public int m_controller_id { get; set; }
		public CSGeneratorEnums.OrderStatus status { get; set; }
		/// <summary>
		/// birthDate, deathDate and tifDate are doubles, and this class applies no conversion to
		/// them.
		/// </summary>
		public double birthDate { get; set; }
		public double deathDate { get; set; }
		public int type { get; set; }
		public int contracts { get; set; }
		public int filled_contracts { get; set; }
		public double limit_price { get; set; }
		public double stop_price { get; set; }
		public double avg_fill_price { get; set; }
		public string broker_spec_id { get; set; }
		public TraderInfo traderInfo { get; set; }
		public int mcID { get; set; }
		public CSGeneratorEnums.MTPA_OrdrTimeInForce tif { get; set; }
		public double tifDate { get; set; }
		/// <summary>
		/// Despite its name, atmID is a whole ATMStrategyInfo object, not a number.
		/// </summary>
		public ATMStrategyInfo atmID { get; set; }
		public string OCOID { get; set; }
		public Int64 llTag { get; set; }


		public static string[] properties = new string[] { "orderID", "m_controller_id", "status", "birthDate", "deathDate", "type", "contracts", "filled_contracts", "limit_price", "stop_price", "avg_fill_price", "broker_spec_id", "traderInfo", "mcID", "tif", "tifDate", "atmID", "OCOID", "llTag" };
	};

	/// <summary>
	/// Adds only orderName to CManualOrder, and its array lists only that name.
	/// </summary>
	public class CMTStrategyOrder : CManualOrder
	{
		public string orderName { get; set; }


		public static string[] properties = new string[] { "orderName" };
	};

	public class FireMarketPositionOrderEvent : IEvent
	{
		public int eventID { get; set; }
		public CMTStrategyOrder marketPositionOrder { get; set; }


		public static string[] properties = new string[] { "eventID", "marketPositionOrder" };
	};

	public class MTPlaceSimpleOrderCmd : IMCCommand, IProfileObject
	{
		public int cmdID { get; set; }
		/// <summary>
		/// Places a CPlacedOrder, which carries its own PositionIDLite symbol, and also carries a
		/// separate brokerSymbol.
		/// </summary>
		public CPlacedOrder order { get; set; }
		public int profileID { get; set; }
		public ATCSSymbol brokerSymbol { get; set; }


		public static string[] properties = new string[] { "cmdID", "order", "profileID", "brokerSymbol" };
	};

	/// <summary>
	/// Holds both a potential order and a real order plus the isRealLevel flag. Nothing here
	/// enforces which of the two is set, so readers must check the flag and handle null.
	/// </summary>
	public class ATMOrderLevel
	{
		public bool isRealLevel { get; set; }
		public int mcID { get; set; }
		public CSimplePlacedOrder potetialOrder { get; set; }
		public CMTStrategyOrder realOrder { get; set; }


		public static string[] properties = new string[] { "isRealLevel", "mcID", "potetialOrder", "realOrder" };
	};

	/// <summary>
	/// offSetValue and priceValue are both stored, with offsetMode, offsetType and isEnabled next
	/// to them; this class computes nothing from them.
	/// </summary>
	public class CATMOffset
	{
		public CSGeneratorEnums.MTPA_OrdrActn action { get; set; }
		public CSGeneratorEnums.MTPA_OrdrCtgry category { get; set; }
		public CSGeneratorEnums.eOffsetMode offsetMode { get; set; }
		public CSGeneratorEnums.eOffsetType offsetType { get; set; }
		public double offSetValue { get; set; }
		public double priceValue { get; set; }
		public bool isEnabled { get; set; }
		public ATMOrderLevel orderLevel { get; set; }


		public static string[] properties = new string[] { "action", "category", "offsetMode", "offsetType", "offSetValue", "priceValue", "isEnabled", "orderLevel" };
	};

	/// <summary>
	/// Adds bid and ask to CreateATMStrategyBreakEvenExecutorCmd. Its array lists only these two
	/// names, so the inherited ones are read from the base class.
	/// </summary>
	public class ATMStrategyBreakEvenExecutorOnRTEvent : CreateATMStrategyBreakEvenExecutorCmd
	{
		public double bid { get; set; }
		public double ask { get; set; }


		public static string[] properties = new string[] { "bid", "ask" };
	};

	/// <summary>
	/// Adds a CManualOrder to the same base as the class above, and its array names only order.
	/// </summary>
	public class OnOrderUserModifyBreakEvenExecutorCmd : CreateATMStrategyBreakEvenExecutorCmd
	{
		public CManualOrder order { get; set; }


		public static string[] properties = new string[] { "order" };
	};

	/// <summary>
	/// Groups a trigger offset and a stop offset, each a full CATMOffset, under one is_enabled
	/// flag. Each CATMOffset also has its own isEnabled.
	/// </summary>
	public class TrigerLevel
	{
		public CATMOffset triger_offset { get; set; }
		public CATMOffset stop_offset { get; set; }
		public bool is_enabled { get; set; }


		public static string[] properties = new string[] { "triger_offset", "stop_offset", "is_enabled" };
	};

	/// <summary>
	/// atmType and the string ATMID are carried next to the int atmHostID; nothing here checks that
	/// they agree.
	/// </summary>
	public class ExitATMGenerateOrderCmd : IMCCommand, IATMHostID
	{
		public int cmdID { get; set; }
		public int atmHostID { get; set; }
		public CSGeneratorEnums.ETM_ATMStrategyType atmType { get; set; }
		public string ATMID { get; set; }
		public CSimplePlacedOrder order { get; set; }


		public static string[] properties = new string[] { "cmdID", "atmHostID", "atmType", "ATMID", "order" };
	};

	/// <summary>
	/// Has no properties, so its array is empty. The thirteen ATMStrategy classes from here through
	/// ATMStrategyMASTER all have this same empty shape and differ only by name.
	/// </summary>
	public class ATMStrategyStop
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyLimit
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyStopLimit
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyBreakOut
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyFade
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyBOutFadeLong
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyBOutFadeShort
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyBrackets
	{

		public static string[] properties = new string[] {  };
	};

	/// <summary>
	/// Empty like the others. It is unrelated to CreateATMStrategyBreakEvenExecutorCmd, the base of
	/// the break-even classes above.
	/// </summary>
	public class ATMStrategyBreakEven
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyTrailingStop
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyStopLoss
	{

		public static string[] properties = new string[] {  };
	};

	public class ATMStrategyProfitTarget
	{

		public static string[] properties = new string[] {  };
	};

	/// <summary>
	/// The last of the empty ATMStrategy classes; its array is empty like the rest.
	/// </summary>
	public class ATMStrategyMASTER
	{

		public static string[] properties = new string[] {  };
	};

	/// <summary>
	/// Names only the ATM host to rebalance.
	/// </summary>
	public class MasterStrategyRebalanceEvent : IEvent
	{
		public int eventID { get; set; }
		public int atmHostID { get; set; }


		public static string[] properties = new string[] { "eventID", "atmHostID" };
	};

	/// <summary>
	/// Settings carried by StrategyATSwitchOnCmd2. The counts and times are plain ints with no
	/// range checks here, so limits such as a core count of zero or below are left to the code that
	/// reads them.
	/// </summary>
	public class DynamicTradingProps
	{
		public bool m_enable { get; set; }
		public CSGeneratorEnums.EnumOptimizationTimeType m_optTimeType { get; set; }
		public int m_timeOfDay { get; set; }
		public int m_optTimeUnits { get; set; }
		public bool m_stopOptimizeSessionStart { get; set; }
		public bool m_confirmation { get; set; }
		public bool m_applyAuto { get; set; }
		/// <summary>
		/// A double; nothing here limits it to 0..100.
		/// </summary>
		public double m_criterionPcntCheck { get; set; }
		public bool m_save_results { get; set; }
		public int m_MaxCores { get; set; }
		public int m_processorCoresDecreaseFromMax { get; set; }
		public int m_maxTimeHours { get; set; }
		public bool m_applyOnMaxTimeExceeded { get; set; }
		public bool m_useManyTimesOptimization { get; set; }
		public int m_everyMinutesAfterLastOptimization { get; set; }
		/// <summary>
		/// A path string, null until set.
		/// </summary>
		public string m_reportsPath { get; set; }


		public static string[] properties = new string[] { "m_enable", "m_optTimeType", "m_timeOfDay", "m_optTimeUnits", "m_stopOptimizeSessionStart", "m_confirmation", "m_applyAuto", "m_criterionPcntCheck", "m_save_results", "m_MaxCores", "m_processorCoresDecreaseFromMax", "m_maxTimeHours", "m_applyOnMaxTimeExceeded", "m_useManyTimesOptimization", "m_everyMinutesAfterLastOptimization", "m_reportsPath" };
	};

	/// <summary>
	/// Carries a workspace path string and does not check it.
	/// </summary>
	public class DoStartMCFormWSP : IMCCommand
	{
		public int cmdID { get; set; }
		public string wspPath { get; set; }


		public static string[] properties = new string[] { "cmdID", "wspPath" };
	};

	/// <summary>
	/// eventType picks among EBrakeStrategyEvent values; the command holds nothing else.
	/// </summary>
	public class BrakeStrategy : IMCCommand
	{
		public int cmdID { get; set; }
		public CSGeneratorEnums.EBrakeStrategyEvent eventType { get; set; }


		public static string[] properties = new string[] { "cmdID", "eventType" };
	};

	/// <summary>
	/// Declared as a command even though its name ends in Event, and it carries only cmdID.
	/// </summary>
	public class UpdateSignalPrioritesEvent : IMCCommand
	{
		public int cmdID { get; set; }


		public static string[] properties = new string[] { "cmdID" };
	};

	/// <summary>
	/// isStart is a single flag next to the command id.
	/// </summary>
	public class RecompileSignalEvent : IMCCommand
	{
		public int cmdID { get; set; }
		public bool isStart { get; set; }


		public static string[] properties = new string[] { "cmdID", "isStart" };
	};
};
