/*
 * Holds one eventID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class GenerateOrderMcIDEvent
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public GenerateOrderMcIDEvent(System.ValueType __eventID)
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
		static GenerateOrderMcIDEvent()
		{
			// Index 0 corresponds to the only constructor parameter and the only property.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
