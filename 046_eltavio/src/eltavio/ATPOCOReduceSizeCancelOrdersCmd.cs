/*
 * Holds one cmdID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class ATPOCOReduceSizeCancelOrdersCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ATPOCOReduceSizeCancelOrdersCmd(System.ValueType __cmdID)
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
		static ATPOCOReduceSizeCancelOrdersCmd()
		{
			// The static constructor fills this once per type; every instance shares the same
			// array.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
