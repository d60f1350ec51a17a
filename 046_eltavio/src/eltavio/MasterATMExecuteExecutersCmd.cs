/*
 * Holds one cmdID as a boxed ValueType, and a static array listing that property's name.
 */
namespace eltavio
{
	public class MasterATMExecuteExecutersCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public MasterATMExecuteExecutersCmd(System.ValueType __cmdID)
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
		static MasterATMExecuteExecutersCmd()
		{
			// The array size and its entries must change together if a property is added.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
