/*
 * Holds one eventID as a boxed ValueType, and a static array listing that property's name.
 */
namespace eltavio
{
	public class DestroyTrader
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public DestroyTrader(System.ValueType __eventID)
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
		static DestroyTrader()
		{
			// The string must match the property name exactly, because it will not follow a
			// rename.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
