/*
 * Records one fill: an event identifier, a controller identifier, the ATInternalOrder it concerns,
 * and a filled price and quantity, each behind a plain get/set property. Nothing is checked, so a
 * null order or any boxed struct is kept as passed; the static properties array lists the five
 * names in constructor order.
 */
using System;

namespace eltavio
{
	public class ATFilledOrder
    {
		private ValueType _eventID;
		private ValueType _m_controller_id;
		private ATInternalOrder _order;
		private ValueType _filledPrice;
		private ValueType _filledQuantity;

	public ATFilledOrder( ValueType __eventID, ValueType __m_controller_id, ATInternalOrder __order, ValueType __filledPrice, ValueType __filledQuantity )
	{
		_eventID = __eventID;
		_m_controller_id = __m_controller_id;
		_order = __order;
		_filledPrice = __filledPrice;
		_filledQuantity = __filledQuantity;
	}

	public ValueType eventID
	{
		get { return _eventID; }
		set { _eventID = value; }
	}
	public ValueType m_controller_id
	{
		get { return _m_controller_id; }
		set { _m_controller_id = value; }
	}
	public ATInternalOrder order
	{
		get { return _order; }
		set { _order = value; }
	}
	/// <summary>
	/// ValueType holds any boxed struct, and reading it back needs a cast to the exact stored type:
	/// a value boxed as double throws InvalidCastException when unboxed with (decimal).
	/// </summary>
	public ValueType filledPrice
	{
		get { return _filledPrice; }
		set { _filledPrice = value; }
	}
	public ValueType filledQuantity
	{
		get { return _filledQuantity; }
		set { _filledQuantity = value; }
	}

        public static string[] properties;
        static ATFilledOrder()
        {

	properties = new string[5];
                        properties[0] = "eventID";
                        properties[1] = "m_controller_id";
                        properties[2] = "order";
                        properties[3] = "filledPrice";
                        properties[4] = "filledQuantity";
        }	}
}
