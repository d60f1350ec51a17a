/*
 * Holds one cmdID as a boxed ValueType, and a static array whose only entry names that property.
 */
namespace eltavio
{
	public class ClosePortfolioPWS
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ClosePortfolioPWS(System.ValueType __cmdID)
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
		static ClosePortfolioPWS()
		{
			// Filled once by the static constructor, before the type is first touched.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
