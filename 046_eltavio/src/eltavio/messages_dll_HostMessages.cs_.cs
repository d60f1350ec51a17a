/*
 * Holds one cmdID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class OnATCErrorMessage
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public OnATCErrorMessage(System.ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		public System.ValueType cmdID
		{
			get
			{
				return this._cmdID;
			}
			set
			{
				this._cmdID = value;
			}
		}
		static OnATCErrorMessage()
		{
			// Filled once, before first use of the type.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
