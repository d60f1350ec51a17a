/*
 * Holds cmdID and eventID as boxed value types behind get/set properties, and a static array names
 * them in that order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class CommandGenerateEvent
	{
		private System.ValueType _cmdID;
		private System.ValueType _eventID;
		public static string[] properties;

		public CommandGenerateEvent(System.ValueType __cmdID, System.ValueType __eventID)
		{
			_cmdID = __cmdID;
			_eventID = __eventID;
		}

		public System.ValueType cmdID {
			get { return _cmdID; }
			set { _cmdID = value; }
		}

		public System.ValueType eventID {
			get { return _eventID; }
			set { _eventID = value; }
		}

		static CommandGenerateEvent()
		{
			int i = 0;
			// Array size 2 matches the two assignments, so a third name needs size 3.
			properties = new string[2];

			properties[i++] = "cmdID";

			properties[i++] = "eventID";
		}
	};
}
