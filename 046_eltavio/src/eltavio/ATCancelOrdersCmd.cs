/*
 * Holds one cmdID, stored as a boxed ValueType, and a static array that lists that property name.
 */
namespace eltavio
{
	public class ATCancelOrdersCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ATCancelOrdersCmd(System.ValueType __cmdID)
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
		static ATCancelOrdersCmd()
		{
			// The array's length of one matches the single public property that this class
			// exposes.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
