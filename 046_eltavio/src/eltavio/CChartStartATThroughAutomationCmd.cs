/*
 * Holds one cmdID, stored as a boxed ValueType, and a static array listing that property's name.
 */
namespace eltavio
{
	public class CChartStartATThroughAutomationCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public CChartStartATThroughAutomationCmd(System.ValueType __cmdID)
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
		static CChartStartATThroughAutomationCmd()
		{
			// If a property is added, both the array size and its entries need updating so they
			// continue to match.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
