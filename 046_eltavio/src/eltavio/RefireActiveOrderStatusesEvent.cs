/*
 * Holds one eventID as a boxed ValueType, and a static array whose single entry names that
 * property.
 */
namespace eltavio
{
	public class RefireActiveOrderStatusesEvent
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public RefireActiveOrderStatusesEvent(System.ValueType __eventID)
		{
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
		static RefireActiveOrderStatusesEvent()
		{
			// Length one, matching the single constructor parameter and property.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
