/*
 * Holds one eventID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class OnStartPlayBackEvent
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public OnStartPlayBackEvent(System.ValueType __eventID)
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
		static OnStartPlayBackEvent()
		{
			// Length one, matching the single constructor parameter.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
