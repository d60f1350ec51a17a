/*
 * Reports a status change: controller and event identifiers, an OrderStatus, and the
 * ATInternalOrder concerned, each behind a get/set property with no checks. The static properties
 * array lists the four names in constructor order.
 */
using System;

using CSGeneratorEnums;

namespace eltavio
{
	public class ATOrderStatusEvent
    {
		private ValueType _m_controller_id;
		private ValueType _eventID;
		private OrderStatus _Status;
		private ATInternalOrder _order;

	public ATOrderStatusEvent( ValueType __m_controller_id, ValueType __eventID, OrderStatus __Status, ATInternalOrder __order )
	{
		_m_controller_id = __m_controller_id;
		_eventID = __eventID;
		// Status is enum-typed, so the compiler checks the parameter's type, but any integer cast
		// to OrderStatus is also accepted and stored.
		_Status = __Status;
		_order = __order;
	}

	public ValueType m_controller_id
	{
		get { return _m_controller_id; }
		set { _m_controller_id = value; }
	}
	public ValueType eventID
	{
		get { return _eventID; }
		set { _eventID = value; }
	}
	public OrderStatus Status
	{
		get { return _Status; }
		set { _Status = value; }
	}
	public ATInternalOrder order
	{
		get { return _order; }
		set { _order = value; }
	}

        public static string[] properties;
        static ATOrderStatusEvent()
        {

	properties = new string[4];
                        properties[0] = "m_controller_id";
                        properties[1] = "eventID";
                        properties[2] = "Status";
                        properties[3] = "order";
        }	}
}
