/*
 * Holds one cmdID as a boxed ValueType, and a static array that lists that property name.
 */
namespace eltavio
{
	public class StopATRTPortfolio
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public StopATRTPortfolio(System.ValueType __cmdID)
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
		static StopATRTPortfolio()
		{
			// Length one, matching the single property.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
