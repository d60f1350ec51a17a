/*
 * Holds one eventID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class UserRaiseRuntimeErrror
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public UserRaiseRuntimeErrror(System.ValueType __eventID)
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
		static UserRaiseRuntimeErrror()
		{
			// The string must track the property's exact spelling.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
