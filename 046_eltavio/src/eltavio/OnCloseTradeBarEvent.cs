/*
 * Holds one eventID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class OnCloseTradeBarEvent
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public OnCloseTradeBarEvent(System.ValueType __eventID)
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
		static OnCloseTradeBarEvent()
		{
			// Set once, before first use of the type, with a length matching its one property.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
