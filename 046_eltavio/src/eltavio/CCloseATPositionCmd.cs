/*
 * Holds two boxed value-type fields through get/set properties. A static constructor stores the
 * two property names, m_controller_id then packageID, in a shared two-element array.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CCloseATPositionCmd
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _packageID;
		/// <summary>
		/// One array serves all instances, so replacing it or its entries changes it for every user
		/// of the type.
		/// </summary>
		public static string[] properties;

		public CCloseATPositionCmd(System.ValueType __m_controller_id, System.ValueType __packageID)
		{
			_m_controller_id = __m_controller_id;
			_packageID = __packageID;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType packageID {
			get { return _packageID; }
			set { _packageID = value; }
		}

		static CCloseATPositionCmd()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "m_controller_id";

			properties[i++] = "packageID";
		}
	};
}
