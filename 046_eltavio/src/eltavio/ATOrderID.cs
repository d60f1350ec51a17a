/*
 * Pairs a SignalID with an OrderID, both boxed ValueType values with plain get/set properties;
 * OrderPackOrder holds one for orderID and another for correspondingEntryID, and properties names
 * the two in constructor order.
 */
using System;

namespace eltavio
{
	public class ATOrderID
    {
		private ValueType _SignalID;
		private ValueType _OrderID;

	public ATOrderID( ValueType __SignalID, ValueType __OrderID )
	{
		_SignalID = __SignalID;
		_OrderID = __OrderID;
	}

	public ValueType SignalID
	{
		get { return _SignalID; }
		set { _SignalID = value; }
	}
	public ValueType OrderID
	{
		get { return _OrderID; }
		set { _OrderID = value; }
	}

        public static string[] properties;
        static ATOrderID()
        {

	properties = new string[2];
                        properties[0] = "SignalID";
                        properties[1] = "OrderID";
        }	}
}
