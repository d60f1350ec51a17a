/*
 * Holds three boxed value-type fields and a CSGeneratorEnums.OrderStatus value behind get/set
 * properties, with a static array naming all four in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class TSOrderStatus
	{
		private System.ValueType _mcID;
		private System.ValueType _eventID;
		/// <summary>
		/// The status enum is stored unboxed and cannot be null.
		/// </summary>
		private CSGeneratorEnums.OrderStatus _status;
		/// <summary>
		/// delay_ms is boxed like the others, and nothing here limits its range or sign.
		/// </summary>
		private System.ValueType _delay_ms;
		public static string[] properties;

		public TSOrderStatus(System.ValueType __mcID, System.ValueType __eventID, CSGeneratorEnums.OrderStatus __status, System.ValueType __delay_ms)
		{
			_mcID = __mcID;
			_eventID = __eventID;
			_status = __status;
			_delay_ms = __delay_ms;
		}

		public System.ValueType mcID {
			get { return _mcID; }
			set { _mcID = value; }
		}

		public System.ValueType eventID {
			get { return _eventID; }
			set { _eventID = value; }
		}

		public CSGeneratorEnums.OrderStatus status {
			get { return _status; }
			set { _status = value; }
		}

		public System.ValueType delay_ms {
			get { return _delay_ms; }
			set { _delay_ms = value; }
		}

		static TSOrderStatus()
		{
			int i = 0;
			properties = new string[4];

			properties[i++] = "mcID";

			properties[i++] = "eventID";

			properties[i++] = "status";

			properties[i++] = "delay_ms";
		}
	};
}
