/*
 * Holds one cmdID as a boxed ValueType, and a static array naming that single property for callers
 * that look names up.
 */
namespace eltavio
{
	public class ATPOCOCancelOhterCancelOrdersCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ATPOCOCancelOhterCancelOrdersCmd(System.ValueType __cmdID)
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
		static ATPOCOCancelOhterCancelOrdersCmd()
		{
			// The entry must match the property's spelling exactly, since a string will not follow
			// a rename.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
