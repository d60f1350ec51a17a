/*
 * Identifies one order by four boxed ValueType values, each behind a get/set property with no
 * checks. ATAcceptedOrdersColl, ATFilledOrder and ATOrderStatusEvent hold references to this type,
 * so a setter call on an instance they hold changes what they report.
 */
using System;

namespace eltavio
{
	public class ATInternalOrder
    {
		private ValueType _internalOrderID;
		private ValueType _mcID;
		private ValueType _from_entry_brokerOrderID;
		private ValueType _replace_brokerOrderID;

	/// <summary>
	/// All four parameters share the ValueType type, so passing __from_entry_brokerOrderID and
	/// __replace_brokerOrderID in swapped positions compiles and stores each in the other's field.
	/// </summary>
	public ATInternalOrder( ValueType __internalOrderID, ValueType __mcID, ValueType __from_entry_brokerOrderID, ValueType __replace_brokerOrderID )
	{
		_internalOrderID = __internalOrderID;
		_mcID = __mcID;
		_from_entry_brokerOrderID = __from_entry_brokerOrderID;
		_replace_brokerOrderID = __replace_brokerOrderID;
	}

	public ValueType internalOrderID
	{
		get { return _internalOrderID; }
		set { _internalOrderID = value; }
	}
	public ValueType mcID
	{
		get { return _mcID; }
		set { _mcID = value; }
	}
	public ValueType from_entry_brokerOrderID
	{
		get { return _from_entry_brokerOrderID; }
		set { _from_entry_brokerOrderID = value; }
	}
	public ValueType replace_brokerOrderID
	{
		get { return _replace_brokerOrderID; }
		set { _replace_brokerOrderID = value; }
	}

        public static string[] properties;
        static ATInternalOrder()
        {

	properties = new string[4];
                        properties[0] = "internalOrderID";
                        properties[1] = "mcID";
                        properties[2] = "from_entry_brokerOrderID";
                        properties[3] = "replace_brokerOrderID";
        }	}
}
