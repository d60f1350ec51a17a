/*
 * Holds m_controller_id and cmdID as boxed value types behind get/set properties, and a static
 * constructor lists the two names at indices 0 and 1.
 */
using System;
using eltavio;

namespace eltavio
{
	public class OnTickSatisfiedOrderCmd
	{
		private System.ValueType _m_controller_id;
		private System.ValueType _cmdID;
		public static string[] properties;

		/// <summary>
		/// The constructor assigns the arguments as given, without checks, so null is accepted.
		/// </summary>
		public OnTickSatisfiedOrderCmd(System.ValueType __m_controller_id, System.ValueType __cmdID)
		{
			_m_controller_id = __m_controller_id;
			_cmdID = __cmdID;
		}

		public System.ValueType m_controller_id {
			get { return _m_controller_id; }
			set { _m_controller_id = value; }
		}

		public System.ValueType cmdID {
			get { return _cmdID; }
			set { _cmdID = value; }
		}

		static OnTickSatisfiedOrderCmd()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "m_controller_id";

			properties[i++] = "cmdID";
		}
	};
}
