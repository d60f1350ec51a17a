/*
 * Holds one eventID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class RaiseUserAlert
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public RaiseUserAlert(System.ValueType __eventID)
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
		static RaiseUserAlert()
		{
			// Set once, before first use of the type.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
