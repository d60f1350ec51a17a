/*
 * Carries one package of orders: controller and package identifiers, a delay, and an array of
 * ATInternalOrder. Each value sits behind a get/set property that stores whatever it is given, and
 * the static properties array names the four properties in constructor-parameter order.
 */
using System;

namespace eltavio
{
	public class ATAcceptedOrdersColl
    {
		private ValueType _m_controller_id;
		private ValueType _packageID;
		private ValueType _packageDelay;
		private ATInternalOrder[] _orders;

	public ATAcceptedOrdersColl( ValueType __m_controller_id, ValueType __packageID, ValueType __packageDelay, ATInternalOrder[] __orders )
	{
		_m_controller_id = __m_controller_id;
		_packageID = __packageID;
		_packageDelay = __packageDelay;
		// Stores the caller's array reference, not a copy, so later edits to its elements show
		// through orders; null or an empty array is kept as given.
		_orders = __orders;
	}

	public ValueType m_controller_id
	{
		get { return _m_controller_id; }
		set { _m_controller_id = value; }
	}
	public ValueType packageID
	{
		get { return _packageID; }
		set { _packageID = value; }
	}
	public ValueType packageDelay
	{
		get { return _packageDelay; }
		set { _packageDelay = value; }
	}
	public ATInternalOrder[] orders
	{
		get { return _orders; }
		set { _orders = value; }
	}

        public static string[] properties;
        static ATAcceptedOrdersColl()
        {

	properties = new string[4];
                        properties[0] = "m_controller_id";
                        properties[1] = "packageID";
                        properties[2] = "packageDelay";
                        properties[3] = "orders";
        }	}
}
