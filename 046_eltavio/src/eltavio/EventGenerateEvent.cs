/*
 * Holds two boxed value-type fields, SrcEventID and NewEventID, behind get/set properties, and a
 * static constructor records both names in constructor order.
 */
using System;
using eltavio;

namespace eltavio
{
	public class EventGenerateEvent
	{
		/// <summary>
		/// Storing an int 7 boxes it, so reading needs (int)SrcEventID; unboxing it as long throws.
		/// </summary>
		private System.ValueType _SrcEventID;
		private System.ValueType _NewEventID;
		public static string[] properties;

		public EventGenerateEvent(System.ValueType __SrcEventID, System.ValueType __NewEventID)
		{
			_SrcEventID = __SrcEventID;
			_NewEventID = __NewEventID;
		}

		public System.ValueType SrcEventID {
			get { return _SrcEventID; }
			set { _SrcEventID = value; }
		}

		public System.ValueType NewEventID {
			get { return _NewEventID; }
			set { _NewEventID = value; }
		}

		static EventGenerateEvent()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "SrcEventID";

			properties[i++] = "NewEventID";
		}
	};
}
