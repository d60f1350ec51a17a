/*
 * Holds two boxed value-type fields and an EATActionReason enum value behind get/set properties,
 * with a static array giving their names in constructor-parameter order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CCancelOrdersActionCmd
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _packageID;
		private CSGeneratorEnums.EATActionReason _reason;
		public static string[] properties;

		public CCancelOrdersActionCmd(System.ValueType __m_controller_id, System.ValueType __packageID, CSGeneratorEnums.EATActionReason __reason)
		{
			_m_controller_id = __m_controller_id;
			_packageID = __packageID;
			_reason = __reason;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType packageID {
			get { return _packageID; }
			set { _packageID = value; }
		}

		public CSGeneratorEnums.EATActionReason reason {
			get { return _reason; }
			set { _reason = value; }
		}

		static CCancelOrdersActionCmd()
		{
			int i = 0;
			// Names are written at indices 0, 1 and 2 by i++. Reordering these lines reorders the
			// array, so it would stop matching constructor order.
			properties = new string[3];

			properties[i++] = "m_controller_id";

			properties[i++] = "packageID";

			properties[i++] = "reason";
		}
	};
}
