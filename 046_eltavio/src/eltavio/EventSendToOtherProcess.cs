/*
 * Holds one eventID as a boxed ValueType, and a static array whose single entry names that
 * property.
 */
namespace eltavio
{
	public class EventSendToOtherProcess
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public EventSendToOtherProcess(System.ValueType __eventID)
		{
			// Any struct passed here is boxed, and null is also accepted, since ValueType is a
			// reference type.
			this._eventID = __eventID;
		}
		public System.ValueType eventID
		{
			get
			{
				return this._eventID;
			}
			set
			{
				this._eventID = value;
			}
		}
		static EventSendToOtherProcess()
		{
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
