/*
 * Holds one cmdID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class ShowTraderPropertyDlg
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ShowTraderPropertyDlg(System.ValueType __cmdID)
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
		static ShowTraderPropertyDlg()
		{
			// The string must match the property's spelling.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
