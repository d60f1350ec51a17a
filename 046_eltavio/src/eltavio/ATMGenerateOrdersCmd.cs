/*
 * Holds one cmdID as a boxed ValueType, and a static array whose single entry names that property.
 */
namespace eltavio
{
	public class ATMGenerateOrdersCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		/// <summary>
		/// Assigning any struct to the parameter boxes it, and null is accepted because ValueType
		/// is a reference type.
		/// </summary>
		public ATMGenerateOrdersCmd(System.ValueType __cmdID)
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
		static ATMGenerateOrdersCmd()
		{
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
