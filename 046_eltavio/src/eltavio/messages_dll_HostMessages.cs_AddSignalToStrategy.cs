/*
 * Holds one cmdID as a boxed ValueType, and a static array listing that property's name.
 */
namespace eltavio
{
	public class AddSignalToStrategy
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public AddSignalToStrategy(System.ValueType __cmdID)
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
		static AddSignalToStrategy()
		{
			// Length one, matching the only constructor parameter.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
