/*
 * Holds one eventID as a boxed ValueType, and a static array whose only entry names that property.
 */
namespace eltavio
{
	public class SwitchATOnAfterLoadWspEvent
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public SwitchATOnAfterLoadWspEvent(System.ValueType __eventID)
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
		static SwitchATOnAfterLoadWspEvent()
		{
			// Set once, before the type is first used, and shared by all instances.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
