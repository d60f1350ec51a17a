/*
 * Holds one cmdID as a boxed ValueType, and a static array that names that property.
 */
namespace eltavio
{
	public class ConnectProfileCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ConnectProfileCmd(System.ValueType __cmdID)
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
		static ConnectProfileCmd()
		{
			// Filled once, with a length matching the single property.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
