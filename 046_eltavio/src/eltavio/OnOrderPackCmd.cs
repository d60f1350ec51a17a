/*
 * Holds controller and package identifiers, three enum settings and an OrdersCount, each behind a
 * get/set property that stores the value unchecked. The static properties array lists the six
 * names in constructor order.
 */
using System;

using CSGeneratorEnums;

namespace eltavio
{
	public class OnOrderPackCmd
    {
		private ValueType _m_controller_id;
		private ValueType _packageID;
		private EOrdersPackType _packageType;
		private BarPosition _barPosition;
		private SpecOrderMode _specOrderMode;
		private ValueType _OrdersCount;

	/// <summary>
	/// The three enum parameters are type-checked, but the three ValueType ones are not: swapping
	/// __packageID and __OrdersCount compiles and runs with each value in the other's field.
	/// </summary>
	public OnOrderPackCmd( ValueType __m_controller_id, ValueType __packageID, EOrdersPackType __packageType, BarPosition __barPosition, SpecOrderMode __specOrderMode, ValueType __OrdersCount )
	{
		_m_controller_id = __m_controller_id;
		_packageID = __packageID;
		_packageType = __packageType;
		_barPosition = __barPosition;
		_specOrderMode = __specOrderMode;
		// OrdersCount is stored on its own; nothing in this class ties it to how many
		// OrderPackOrder objects exist.
		_OrdersCount = __OrdersCount;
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
	public EOrdersPackType packageType
	{
		get { return _packageType; }
		set { _packageType = value; }
	}
	public BarPosition barPosition
	{
		get { return _barPosition; }
		set { _barPosition = value; }
	}
	public SpecOrderMode specOrderMode
	{
		get { return _specOrderMode; }
		set { _specOrderMode = value; }
	}
	public ValueType OrdersCount
	{
		get { return _OrdersCount; }
		set { _OrdersCount = value; }
	}

        public static string[] properties;
        static OnOrderPackCmd()
        {

	properties = new string[6];
                        properties[0] = "m_controller_id";
                        properties[1] = "packageID";
                        properties[2] = "packageType";
                        properties[3] = "barPosition";
                        properties[4] = "specOrderMode";
                        properties[5] = "OrdersCount";
        }	}
}
