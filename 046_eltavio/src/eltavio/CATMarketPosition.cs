/*
 * Carries three boxed value-type fields through get/set properties with no validation. The static
 * properties array holds the three names in the same order as the constructor parameters.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CATMarketPosition
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _marketPosition;
		private System.ValueType _avgEntryPrice;
		public static string[] properties;

		public CATMarketPosition(System.ValueType __m_controller_id, System.ValueType __marketPosition, System.ValueType __avgEntryPrice)
		{
			_m_controller_id = __m_controller_id;
			_marketPosition = __marketPosition;
			_avgEntryPrice = __avgEntryPrice;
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

		static CATMarketPosition()
		{
			int i = 0;
			properties = new string[3];

			// Each i++ uses the current index and then advances it, so "m_controller_id" lands at
			// 0 and "avgEntryPrice" at 2, leaving i at 3, the array length.
			properties[i++] = "m_controller_id";

			properties[i++] = "marketPosition";

			properties[i++] = "avgEntryPrice";
		}
	};
}
