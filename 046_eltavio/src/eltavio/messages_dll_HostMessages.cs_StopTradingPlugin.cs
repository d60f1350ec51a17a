/*
 * Holds one cmdID as a boxed ValueType, and a static array whose only entry names that property.
 */
namespace eltavio
{
	public class StopTradingPlugin
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public StopTradingPlugin(System.ValueType __cmdID)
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
		static StopTradingPlugin()
		{
			// Filled once, with length one.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
