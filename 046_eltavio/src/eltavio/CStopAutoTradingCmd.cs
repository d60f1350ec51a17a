/*
 * Holds four boxed value-type fields behind get/set properties, and a static constructor lists
 * their names in a four-element array in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CStopAutoTradingCmd
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _cmdID;
		private System.ValueType _packageID;
		/// <summary>
		/// isFullStop is a System.ValueType rather than bool, so it can hold null or any struct.
		/// Reading it as a flag needs a (bool) cast, which throws InvalidCastException if something
		/// else was boxed.
		/// </summary>
		private System.ValueType _isFullStop;
		public static string[] properties;

		public CStopAutoTradingCmd(System.ValueType __m_controller_id, System.ValueType __cmdID, System.ValueType __packageID, System.ValueType __isFullStop)
		{
			_m_controller_id = __m_controller_id;
			_cmdID = __cmdID;
			_packageID = __packageID;
			_isFullStop = __isFullStop;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType cmdID {
			get { return _cmdID; }
			set { _cmdID = value; }
		}

		public System.ValueType packageID {
			get { return _packageID; }
			set { _packageID = value; }
		}

		public System.ValueType isFullStop {
			get { return _isFullStop; }
			set { _isFullStop = value; }
		}

		static CStopAutoTradingCmd()
		{
			int i = 0;
			properties = new string[4];

			properties[i++] = "m_controller_id";

			properties[i++] = "cmdID";

			properties[i++] = "packageID";

			properties[i++] = "isFullStop";
		}
	};
}
