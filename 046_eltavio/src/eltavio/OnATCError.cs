/*
 * Holds one eventID as a boxed ValueType, and a static array whose single entry names that
 * property.
 */
namespace eltavio
{
	public class OnATCError
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public OnATCError(System.ValueType __eventID)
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
		static OnATCError()
		{
			// The array is shared across all instances of the type.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
