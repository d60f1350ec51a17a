/*
 * Holds one eventID as a boxed ValueType, and a static array whose only entry names that property.
 */
namespace eltavio
{
	public class OnMCStandardLimitationMsg
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public OnMCStandardLimitationMsg(System.ValueType __eventID)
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
		static OnMCStandardLimitationMsg()
		{
			// The string must track the property's spelling, since renaming the property will not
			// update it.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
