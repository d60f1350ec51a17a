/*
 * Holds eventID and cmdID as boxed value types behind get/set properties, the reverse field order
 * of CommandGenerateEvent. Its static array follows this order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class EventGenerateCommand
	{
		private System.ValueType _eventID;
		private System.ValueType _cmdID;
		public static string[] properties;

		public EventGenerateCommand(System.ValueType __eventID, System.ValueType __cmdID)
		{
			// Arguments are stored as passed, including null.
			_eventID = __eventID;
			_cmdID = __cmdID;
		}

		public System.ValueType eventID {
			get { return _eventID; }
			set { _eventID = value; }
		}

		public System.ValueType cmdID {
			get { return _cmdID; }
			set { _cmdID = value; }
		}

		static EventGenerateCommand()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "eventID";

			properties[i++] = "cmdID";
		}
	};
}
