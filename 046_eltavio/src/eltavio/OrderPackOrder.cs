/*
 * Describes one order in a package: an ATOrderID for itself and another in correspondingEntryID,
 * an EMCOrderType, quantity and price values, iog settings for entry and exit, a
 * contract-calculation mode and three further values. All fifteen members are plain get/set
 * properties over private fields, stored without checks. The static properties array names them in
 * constructor-parameter order.
 */
using System;

using CSGeneratorEnums;

namespace eltavio
{
	public class OrderPackOrder
    {
		private ATOrderID _orderID;
		private EMCOrderType _orderType;
		private ValueType _quantity;
		/// <summary>
		/// Boxed values: a stop price stored as a boxed double must be unboxed with (double);
		/// unboxing it with (decimal) throws InvalidCastException.
		/// </summary>
		private ValueType _StopPrice;
		private ValueType _LimitPrice;
		private ValueType _amount;
		private ValueType _percent;
		private EIOGCalculationMode _iogEntry;
		private EIOGCalculationMode _iogExit;
		private ValueType _iogTimesPerBar;
		/// <summary>
		/// A separate ATOrderID reference that may be null; this class never compares it with
		/// orderID.
		/// </summary>
		private ATOrderID _correspondingEntryID;
		private ECalcContractMode _calcContractsMode;
		private ValueType _lltag;
		private ValueType _kill_exit_after_fill;
		private ValueType _src_contracts;

	/// <summary>
	/// Nine parameters are ValueType, so the compiler cannot catch arguments in the wrong position;
	/// __StopPrice and __LimitPrice, for example, can be swapped silently. __iogEntry and __iogExit
	/// share one enum type and can be swapped the same way.
	/// </summary>
	public OrderPackOrder( ATOrderID __orderID, EMCOrderType __orderType, ValueType __quantity, ValueType __StopPrice, ValueType __LimitPrice, ValueType __amount, ValueType __percent, EIOGCalculationMode __iogEntry, EIOGCalculationMode __iogExit, ValueType __iogTimesPerBar, ATOrderID __correspondingEntryID, ECalcContractMode __calcContractsMode, ValueType __lltag, ValueType __kill_exit_after_fill, ValueType __src_contracts )
	{
		_orderID = __orderID;
		_orderType = __orderType;
		_quantity = __quantity;
		_StopPrice = __StopPrice;
		_LimitPrice = __LimitPrice;
		_amount = __amount;
		_percent = __percent;
		_iogEntry = __iogEntry;
		_iogExit = __iogExit;
		_iogTimesPerBar = __iogTimesPerBar;
		_correspondingEntryID = __correspondingEntryID;
		_calcContractsMode = __calcContractsMode;
		_lltag = __lltag;
		_kill_exit_after_fill = __kill_exit_after_fill;
		_src_contracts = __src_contracts;
	}

	public ATOrderID orderID
	{
		get { return _orderID; }
		set { _orderID = value; }
	}
	public EMCOrderType orderType
	{
		get { return _orderType; }
		set { _orderType = value; }
	}
	public ValueType quantity
	{
		get { return _quantity; }
		set { _quantity = value; }
	}
	public ValueType StopPrice
	{
		get { return _StopPrice; }
		set { _StopPrice = value; }
	}
	public ValueType LimitPrice
	{
		get { return _LimitPrice; }
		set { _LimitPrice = value; }
	}
	public ValueType amount
	{
		get { return _amount; }
		set { _amount = value; }
	}
	public ValueType percent
	{
		get { return _percent; }
		set { _percent = value; }
	}
	public EIOGCalculationMode iogEntry
	{
		get { return _iogEntry; }
		set { _iogEntry = value; }
	}
	public EIOGCalculationMode iogExit
	{
		get { return _iogExit; }
		set { _iogExit = value; }
	}
	public ValueType iogTimesPerBar
	{
		get { return _iogTimesPerBar; }
		set { _iogTimesPerBar = value; }
	}
	public ATOrderID correspondingEntryID
	{
		get { return _correspondingEntryID; }
		set { _correspondingEntryID = value; }
	}
	public ECalcContractMode calcContractsMode
	{
		get { return _calcContractsMode; }
		set { _calcContractsMode = value; }
	}
	public ValueType lltag
	{
		get { return _lltag; }
		set { _lltag = value; }
	}
	public ValueType kill_exit_after_fill
	{
		get { return _kill_exit_after_fill; }
		set { _kill_exit_after_fill = value; }
	}
	public ValueType src_contracts
	{
		get { return _src_contracts; }
		set { _src_contracts = value; }
	}

        public static string[] properties;
        static OrderPackOrder()
        {

	// The length must match the entries written: adding a sixteenth property and writing
	// properties[15] without raising this size throws IndexOutOfRangeException in the static
	// constructor. That surfaces as TypeInitializationException on first use of the class.
	properties = new string[15];
                        properties[0] = "orderID";
                        properties[1] = "orderType";
                        properties[2] = "quantity";
                        properties[3] = "StopPrice";
                        properties[4] = "LimitPrice";
                        properties[5] = "amount";
                        properties[6] = "percent";
                        properties[7] = "iogEntry";
                        properties[8] = "iogExit";
                        properties[9] = "iogTimesPerBar";
                        properties[10] = "correspondingEntryID";
                        properties[11] = "calcContractsMode";
                        properties[12] = "lltag";
                        properties[13] = "kill_exit_after_fill";
                        properties[14] = "src_contracts";
        }	}
}
