/*
 * Holds two boxed value-type fields, cmdID and processID, through get/set properties, and a static
 * array names them in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CTSCreateCmd
	{
		private System.ValueType _cmdID;
		private System.ValueType _processID;
		public static string[] properties;

		public CTSCreateCmd(System.ValueType __cmdID, System.ValueType __processID)
		{
			_cmdID = __cmdID;
			_processID = __processID;
		}

		public System.ValueType cmdID {
			get { return _cmdID; }
			set { _cmdID = value; }
		}

		public System.ValueType processID {
			get { return _processID; }
			set { _processID = value; }
		}

		static CTSCreateCmd()
		{
			int i = 0;
			// Two slots, filled at indices 0 and 1.
			properties = new string[2];

			properties[i++] = "cmdID";

			properties[i++] = "processID";
		}
	};
}
