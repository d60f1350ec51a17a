/*
 * Bundles forty-four values for starting auto trading under a controller. They include
 * identifiers, a CATSymbolCtx, price-scale values, pyramiding and trade-size options, convert and
 * cancel time-out values, commission and slippage values, and currency values. Each is a private
 * field with a plain get/set property, and the constructor takes all forty-four positionally and
 * assigns them in declaration order with no validation. Five members have specific types
 * (CATSymbolCtx and four enums); the other thirty-nine are ValueType, so any boxed struct or null
 * is accepted. The static properties array lists every name in that same order.
 */
using System;

using CSGeneratorEnums;

namespace eltavio
{
	public class StartAutoTradingEvent
    {
		/// <summary>
		/// _cmdID and _m_controller_id are boxed identifiers; comparing two of them with == tests
		/// box references, so two separate boxes holding 5 compare unequal, while Equals compares
		/// the contained values.
		/// </summary>
		private ValueType _cmdID;
		private ValueType _m_controller_id;
		/// <summary>
		/// The only member typed CATSymbolCtx; it is stored as passed, and this class reads nothing
		/// from it.
		/// </summary>
		private CATSymbolCtx _m_symbol_ctx;
		/// <summary>
		/// _priceScale, _bigPointValue and _minMovement are stored independently; nothing here
		/// derives one from another or rejects zero or negative values.
		/// </summary>
		private ValueType _priceScale;
		private ValueType _bigPointValue;
		private ValueType _minMovement;
		/// <summary>
		/// _pyramidingOptions and _maxPyramidingPos are set separately; no check ties one to the
		/// other, so any combination is kept.
		/// </summary>
		private EPyramidingOptions _pyramidingOptions;
		private ValueType _maxPyramidingPos;
		private ValueType _maxSharesPerPosition;
		/// <summary>
		/// _tradeSizeMode sits beside _defaultContracts, _dollarsPerTrade, _roundDownTo, _minShares
		/// and, further down, _PercentOfEquity; the class keeps every one of these values whichever
		/// mode is chosen.
		/// </summary>
		private ETradeSizeMode _tradeSizeMode;
		private ValueType _defaultContracts;
		private ValueType _dollarsPerTrade;
		private ValueType _roundDownTo;
		private ValueType _minShares;
		/// <summary>
		/// The convert fields come as four value-and-time-out runs (entry, exit, part-fill entry,
		/// part-fill exit); each is stored on its own, so a time-out is kept even when the value
		/// next to it is zero or false.
		/// </summary>
		private ValueType _monitorPricesForReplace;
		private ValueType _convertEntryPricedOrders;
		private ValueType _convertEntryTimeOut;
		private ValueType _convertExitPricedOrders;
		private ValueType _convertExitTimeOut;
		private ValueType _convertPartFillEntryPricedOrders;
		private ValueType _convertPartFillEntryTimeOut;
		private ValueType _convertPartFillExitPricedOrders;
		/// <summary>
		/// This name is spelled the same way in the field, property, parameter and properties
		/// entry, so a lookup by name must use exactly this spelling.
		/// </summary>
		private ValueType _converPartFilltExitTimeOut;
		private ValueType _getRTfromChart;
		/// <summary>
		/// _need_cancel_MarketOrders and _CancelMarketTimeOut are independent; nothing here
		/// requires a time-out when the other value is set.
		/// </summary>
		private ValueType _need_cancel_MarketOrders;
		private ValueType _CancelMarketTimeOut;
		private ValueType _optimize_send_mode;
		/// <summary>
		/// _comission, _slippage and _slippagePerContract hold boxed structs of whatever type the
		/// caller used; unboxing with (double) throws InvalidCastException if, for example, an int
		/// was passed.
		/// </summary>
		private ValueType _comission;
		private ValueType _slippage;
		private ValueType _slippagePerContract;
		/// <summary>
		/// _calcPnLInSymbolCurrency and the m_is_ and Is fields are typed ValueType too, so the
		/// compiler does not restrict them to bool; a stored int 1 unboxed as (bool) throws
		/// InvalidCastException.
		/// </summary>
		private ValueType _calcPnLInSymbolCurrency;
		/// <summary>
		/// _accountCurrency and _symbolCurrency are held apart from _m_currency_mode; the class
		/// neither compares them nor checks them against the mode.
		/// </summary>
		private ValueType _accountCurrency;
		private ValueType _symbolCurrency;
		private ValueType _m_is_slippage_for_all;
		private ValueType _m_disable_slippage_in_at;
		private ValueType _m_is_commission_for_spec_orders;
		private ValueType _IsGroupPlacingSupport;
		private ValueType _IsNeedCorrectOrdersPrice;
		/// <summary>
		/// _ReversType and _m_currency_mode are enum-typed, so their setters accept only that enum
		/// type, though any integer cast to the enum is accepted as well.
		/// </summary>
		private EOrdersProcessingBasis _ReversType;
		private ValueType _SupportModify;
		private eCurrMode _m_currency_mode;
		private ValueType _TraceRealtimePeriod;
		/// <summary>
		/// _profileID is another boxed identifier; null is accepted and kept.
		/// </summary>
		private ValueType _profileID;
		private ValueType _PercentOfEquity;

	/// <summary>
	/// Forty-four positional parameters in field order; thirty-nine share the ValueType type, so
	/// two passed in swapped positions (for example __slippage and __comission) still compile and
	/// land in each other's fields. Adding a member means updating the parameter list, the
	/// assignments, a property and the properties array together.
	/// </summary>
	public StartAutoTradingEvent( ValueType __cmdID, ValueType __m_controller_id, CATSymbolCtx __m_symbol_ctx, ValueType __priceScale, ValueType __bigPointValue, ValueType __minMovement, EPyramidingOptions __pyramidingOptions, ValueType __maxPyramidingPos, ValueType __maxSharesPerPosition, ETradeSizeMode __tradeSizeMode, ValueType __defaultContracts, ValueType __dollarsPerTrade, ValueType __roundDownTo, ValueType __minShares, ValueType __monitorPricesForReplace, ValueType __convertEntryPricedOrders, ValueType __convertEntryTimeOut, ValueType __convertExitPricedOrders, ValueType __convertExitTimeOut, ValueType __convertPartFillEntryPricedOrders, ValueType __convertPartFillEntryTimeOut, ValueType __convertPartFillExitPricedOrders, ValueType __converPartFilltExitTimeOut, ValueType __getRTfromChart, ValueType __need_cancel_MarketOrders, ValueType __CancelMarketTimeOut, ValueType __optimize_send_mode, ValueType __comission, ValueType __slippage, ValueType __slippagePerContract, ValueType __calcPnLInSymbolCurrency, ValueType __accountCurrency, ValueType __symbolCurrency, ValueType __m_is_slippage_for_all, ValueType __m_disable_slippage_in_at, ValueType __m_is_commission_for_spec_orders, ValueType __IsGroupPlacingSupport, ValueType __IsNeedCorrectOrdersPrice, EOrdersProcessingBasis __ReversType, ValueType __SupportModify, eCurrMode __m_currency_mode, ValueType __TraceRealtimePeriod, ValueType __profileID, ValueType __PercentOfEquity )
	{
		// Assignments run in declaration order with no checks; a null ValueType argument leaves
		// its field null, and unboxing that field to a non-nullable struct later throws
		// NullReferenceException.
		_cmdID = __cmdID;
		_m_controller_id = __m_controller_id;
		_m_symbol_ctx = __m_symbol_ctx;
		_priceScale = __priceScale;
		_bigPointValue = __bigPointValue;
		_minMovement = __minMovement;
		_pyramidingOptions = __pyramidingOptions;
		_maxPyramidingPos = __maxPyramidingPos;
		_maxSharesPerPosition = __maxSharesPerPosition;
		_tradeSizeMode = __tradeSizeMode;
		_defaultContracts = __defaultContracts;
		_dollarsPerTrade = __dollarsPerTrade;
		_roundDownTo = __roundDownTo;
		_minShares = __minShares;
		_monitorPricesForReplace = __monitorPricesForReplace;
		_convertEntryPricedOrders = __convertEntryPricedOrders;
		_convertEntryTimeOut = __convertEntryTimeOut;
		_convertExitPricedOrders = __convertExitPricedOrders;
		_convertExitTimeOut = __convertExitTimeOut;
		_convertPartFillEntryPricedOrders = __convertPartFillEntryPricedOrders;
		_convertPartFillEntryTimeOut = __convertPartFillEntryTimeOut;
		_convertPartFillExitPricedOrders = __convertPartFillExitPricedOrders;
		_converPartFilltExitTimeOut = __converPartFilltExitTimeOut;
		_getRTfromChart = __getRTfromChart;
		_need_cancel_MarketOrders = __need_cancel_MarketOrders;
		_CancelMarketTimeOut = __CancelMarketTimeOut;
		_optimize_send_mode = __optimize_send_mode;
		_comission = __comission;
		_slippage = __slippage;
		_slippagePerContract = __slippagePerContract;
		_calcPnLInSymbolCurrency = __calcPnLInSymbolCurrency;
		_accountCurrency = __accountCurrency;
		_symbolCurrency = __symbolCurrency;
		_m_is_slippage_for_all = __m_is_slippage_for_all;
		_m_disable_slippage_in_at = __m_disable_slippage_in_at;
		_m_is_commission_for_spec_orders = __m_is_commission_for_spec_orders;
		_IsGroupPlacingSupport = __IsGroupPlacingSupport;
		_IsNeedCorrectOrdersPrice = __IsNeedCorrectOrdersPrice;
		_ReversType = __ReversType;
		_SupportModify = __SupportModify;
		_m_currency_mode = __m_currency_mode;
		_TraceRealtimePeriod = __TraceRealtimePeriod;
		_profileID = __profileID;
		_PercentOfEquity = __PercentOfEquity;
	}

	public ValueType cmdID
	{
		get { return _cmdID; }
		set { _cmdID = value; }
	}
	/// <summary>
	/// ATAcceptedOrdersColl, ATFilledOrder, ATOrderStatusEvent and OnOrderPackCmd have a property
	/// of the same name, but nothing here links instances by it; each class keeps its own boxed
	/// value.
	/// </summary>
	public ValueType m_controller_id
	{
		get { return _m_controller_id; }
		set { _m_controller_id = value; }
	}
	public CATSymbolCtx m_symbol_ctx
	{
		get { return _m_symbol_ctx; }
		set { _m_symbol_ctx = value; }
	}
	public ValueType priceScale
	{
		get { return _priceScale; }
		set { _priceScale = value; }
	}
	public ValueType bigPointValue
	{
		get { return _bigPointValue; }
		set { _bigPointValue = value; }
	}
	public ValueType minMovement
	{
		get { return _minMovement; }
		set { _minMovement = value; }
	}
	public EPyramidingOptions pyramidingOptions
	{
		get { return _pyramidingOptions; }
		set { _pyramidingOptions = value; }
	}
	public ValueType maxPyramidingPos
	{
		get { return _maxPyramidingPos; }
		set { _maxPyramidingPos = value; }
	}
	public ValueType maxSharesPerPosition
	{
		get { return _maxSharesPerPosition; }
		set { _maxSharesPerPosition = value; }
	}
	public ETradeSizeMode tradeSizeMode
	{
		get { return _tradeSizeMode; }
		set { _tradeSizeMode = value; }
	}
	public ValueType defaultContracts
	{
		get { return _defaultContracts; }
		set { _defaultContracts = value; }
	}
	public ValueType dollarsPerTrade
	{
		get { return _dollarsPerTrade; }
		set { _dollarsPerTrade = value; }
	}
	public ValueType roundDownTo
	{
		get { return _roundDownTo; }
		set { _roundDownTo = value; }
	}
	public ValueType minShares
	{
		get { return _minShares; }
		set { _minShares = value; }
	}
	public ValueType monitorPricesForReplace
	{
		get { return _monitorPricesForReplace; }
		set { _monitorPricesForReplace = value; }
	}
	public ValueType convertEntryPricedOrders
	{
		get { return _convertEntryPricedOrders; }
		set { _convertEntryPricedOrders = value; }
	}
	public ValueType convertEntryTimeOut
	{
		get { return _convertEntryTimeOut; }
		set { _convertEntryTimeOut = value; }
	}
	public ValueType convertExitPricedOrders
	{
		get { return _convertExitPricedOrders; }
		set { _convertExitPricedOrders = value; }
	}
	public ValueType convertExitTimeOut
	{
		get { return _convertExitTimeOut; }
		set { _convertExitTimeOut = value; }
	}
	public ValueType convertPartFillEntryPricedOrders
	{
		get { return _convertPartFillEntryPricedOrders; }
		set { _convertPartFillEntryPricedOrders = value; }
	}
	public ValueType convertPartFillEntryTimeOut
	{
		get { return _convertPartFillEntryTimeOut; }
		set { _convertPartFillEntryTimeOut = value; }
	}
	public ValueType convertPartFillExitPricedOrders
	{
		get { return _convertPartFillExitPricedOrders; }
		set { _convertPartFillExitPricedOrders = value; }
	}
	/// <summary>
	/// Exposes _converPartFilltExitTimeOut under the same spelling; a consumer pairing properties
	/// entries with property names finds this one at index 22.
	/// </summary>
	public ValueType converPartFilltExitTimeOut
	{
		get { return _converPartFilltExitTimeOut; }
		set { _converPartFilltExitTimeOut = value; }
	}
	public ValueType getRTfromChart
	{
		get { return _getRTfromChart; }
		set { _getRTfromChart = value; }
	}
	public ValueType need_cancel_MarketOrders
	{
		get { return _need_cancel_MarketOrders; }
		set { _need_cancel_MarketOrders = value; }
	}
	public ValueType CancelMarketTimeOut
	{
		get { return _CancelMarketTimeOut; }
		set { _CancelMarketTimeOut = value; }
	}
	public ValueType optimize_send_mode
	{
		get { return _optimize_send_mode; }
		set { _optimize_send_mode = value; }
	}
	public ValueType comission
	{
		get { return _comission; }
		set { _comission = value; }
	}
	public ValueType slippage
	{
		get { return _slippage; }
		set { _slippage = value; }
	}
	public ValueType slippagePerContract
	{
		get { return _slippagePerContract; }
		set { _slippagePerContract = value; }
	}
	public ValueType calcPnLInSymbolCurrency
	{
		get { return _calcPnLInSymbolCurrency; }
		set { _calcPnLInSymbolCurrency = value; }
	}
	public ValueType accountCurrency
	{
		get { return _accountCurrency; }
		set { _accountCurrency = value; }
	}
	public ValueType symbolCurrency
	{
		get { return _symbolCurrency; }
		set { _symbolCurrency = value; }
	}
	public ValueType m_is_slippage_for_all
	{
		get { return _m_is_slippage_for_all; }
		set { _m_is_slippage_for_all = value; }
	}
	public ValueType m_disable_slippage_in_at
	{
		get { return _m_disable_slippage_in_at; }
		set { _m_disable_slippage_in_at = value; }
	}
	public ValueType m_is_commission_for_spec_orders
	{
		get { return _m_is_commission_for_spec_orders; }
		set { _m_is_commission_for_spec_orders = value; }
	}
	public ValueType IsGroupPlacingSupport
	{
		get { return _IsGroupPlacingSupport; }
		set { _IsGroupPlacingSupport = value; }
	}
	public ValueType IsNeedCorrectOrdersPrice
	{
		get { return _IsNeedCorrectOrdersPrice; }
		set { _IsNeedCorrectOrdersPrice = value; }
	}
	public EOrdersProcessingBasis ReversType
	{
		get { return _ReversType; }
		set { _ReversType = value; }
	}
	public ValueType SupportModify
	{
		get { return _SupportModify; }
		set { _SupportModify = value; }
	}
	public eCurrMode m_currency_mode
	{
		get { return _m_currency_mode; }
		set { _m_currency_mode = value; }
	}
	public ValueType TraceRealtimePeriod
	{
		get { return _TraceRealtimePeriod; }
		set { _TraceRealtimePeriod = value; }
	}
	public ValueType profileID
	{
		get { return _profileID; }
		set { _profileID = value; }
	}
	/// <summary>
	/// PercentOfEquity is the last constructor parameter and properties entry 43, and its field
	/// sits after _profileID rather than beside the other trade-size values.
	/// </summary>
	public ValueType PercentOfEquity
	{
		get { return _PercentOfEquity; }
		set { _PercentOfEquity = value; }
	}

        /// <summary>
        /// Shared by every instance and by any code in the process; each entry equals a public
        /// property name, so properties[i] can be paired with the property of that name.
        /// </summary>
        public static string[] properties;
        /// <summary>
        /// Runs once, before the first instance is created or a static member is read; the runtime
        /// makes that single run thread-safe.
        /// </summary>
        static StartAutoTradingEvent()
        {

	// The length 44 must equal the number of entries written below; writing properties[44] without
	// enlarging it throws IndexOutOfRangeException here, and every later use of the type then
	// fails with TypeInitializationException.
	properties = new string[44];
                        properties[0] = "cmdID";
                        properties[1] = "m_controller_id";
                        properties[2] = "m_symbol_ctx";
                        properties[3] = "priceScale";
                        properties[4] = "bigPointValue";
                        properties[5] = "minMovement";
                        properties[6] = "pyramidingOptions";
                        properties[7] = "maxPyramidingPos";
                        properties[8] = "maxSharesPerPosition";
                        properties[9] = "tradeSizeMode";
                        properties[10] = "defaultContracts";
                        properties[11] = "dollarsPerTrade";
                        properties[12] = "roundDownTo";
                        properties[13] = "minShares";
                        properties[14] = "monitorPricesForReplace";
                        properties[15] = "convertEntryPricedOrders";
                        properties[16] = "convertEntryTimeOut";
                        properties[17] = "convertExitPricedOrders";
                        properties[18] = "convertExitTimeOut";
                        properties[19] = "convertPartFillEntryPricedOrders";
                        properties[20] = "convertPartFillEntryTimeOut";
                        properties[21] = "convertPartFillExitPricedOrders";
                        // Index 22 holds the spelling used by the field and property, so a lookup
                        // written with any other spelling finds nothing.
                        properties[22] = "converPartFilltExitTimeOut";
                        properties[23] = "getRTfromChart";
                        properties[24] = "need_cancel_MarketOrders";
                        properties[25] = "CancelMarketTimeOut";
                        properties[26] = "optimize_send_mode";
                        properties[27] = "comission";
                        properties[28] = "slippage";
                        properties[29] = "slippagePerContract";
                        properties[30] = "calcPnLInSymbolCurrency";
                        properties[31] = "accountCurrency";
                        properties[32] = "symbolCurrency";
                        properties[33] = "m_is_slippage_for_all";
                        properties[34] = "m_disable_slippage_in_at";
                        properties[35] = "m_is_commission_for_spec_orders";
                        properties[36] = "IsGroupPlacingSupport";
                        properties[37] = "IsNeedCorrectOrdersPrice";
                        properties[38] = "ReversType";
                        properties[39] = "SupportModify";
                        properties[40] = "m_currency_mode";
                        properties[41] = "TraceRealtimePeriod";
                        properties[42] = "profileID";
                        // The last index is 43, matching the length of 44, and indexes 0 to 43
                        // follow the constructor's parameter order.
                        properties[43] = "PercentOfEquity";
        }	}
}
