/*
 * Groups five boxed value-type fields, each behind a get/set property. A static constructor fills
 * a shared array with their names in constructor-parameter order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CATMarketPositionOnOrderFilled
	{
		private System.ValueType _eventID;
		/// <summary>
		/// mcID and m_controller_id are separate fields, and nothing here ties their values
		/// together.
		/// </summary>
		private System.ValueType _mcID;
		private System.ValueType _m_controller_id;
		private System.ValueType _marketPosition;
		private System.ValueType _avgEntryPrice;
		public static string[] properties;

		public CATMarketPositionOnOrderFilled(System.ValueType __eventID, System.ValueType __mcID, System.ValueType __m_controller_id, System.ValueType __marketPosition, System.ValueType __avgEntryPrice)
		{
			_eventID = __eventID;
			_mcID = __mcID;
			_m_controller_id = __m_controller_id;
			_marketPosition = __marketPosition;
			_avgEntryPrice = __avgEntryPrice;
		}

		public System.ValueType eventID {
			get { return _eventID; }
			set { _eventID = value; }
		}

		public System.ValueType mcID {
			get { return _mcID; }
			set { _mcID = value; }
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType marketPosition {
			get { return _marketPosition; }
			set { _marketPosition = value; }
		}

		public System.ValueType avgEntryPrice {
			get { return _avgEntryPrice; }
			set { _avgEntryPrice = value; }
		}

		static CATMarketPositionOnOrderFilled()
		{
			int i = 0;
			// The array size must equal the number of assignments below. Adding a sixth name
			// without raising the size to 6 makes the static constructor throw, which surfaces as
			// a TypeInitializationException on first use of the type.
			properties = new string[5];

			properties[i++] = "eventID";

			properties[i++] = "mcID";

			properties[i++] = "m_controller_id";

			properties[i++] = "marketPosition";

			properties[i++] = "avgEntryPrice";
		}
	};
}
