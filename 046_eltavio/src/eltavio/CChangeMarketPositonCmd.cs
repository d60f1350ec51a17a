/*
 * Carries four boxed value-type fields behind get/set properties. Their names are listed in a
 * static array, built once per type, in the same order as the constructor parameters.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CChangeMarketPositonCmd
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _packageID;
		/// <summary>
		/// Stored as System.ValueType, so boxing an int such as 3 and later casting the property to
		/// double throws InvalidCastException; the read cast must name the exact boxed type.
		/// </summary>
		private System.ValueType _MarketPositionDiff;
		private System.ValueType _AvgFillPrice;
		public static string[] properties;

		public CChangeMarketPositonCmd(System.ValueType __m_controller_id, System.ValueType __packageID, System.ValueType __MarketPositionDiff, System.ValueType __AvgFillPrice)
		{
			_m_controller_id = __m_controller_id;
			_packageID = __packageID;
			_MarketPositionDiff = __MarketPositionDiff;
			_AvgFillPrice = __AvgFillPrice;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType packageID {
			get { return _packageID; }
			set { _packageID = value; }
		}

		public System.ValueType MarketPositionDiff {
			get { return _MarketPositionDiff; }
			set { _MarketPositionDiff = value; }
		}

		public System.ValueType AvgFillPrice {
			get { return _AvgFillPrice; }
			set { _AvgFillPrice = value; }
		}

		static CChangeMarketPositonCmd()
		{
			int i = 0;
			properties = new string[4];

			properties[i++] = "m_controller_id";

			properties[i++] = "packageID";

			properties[i++] = "MarketPositionDiff";

			properties[i++] = "AvgFillPrice";
		}
	};
}
