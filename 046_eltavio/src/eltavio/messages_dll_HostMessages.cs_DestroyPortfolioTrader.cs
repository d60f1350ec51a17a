/*
 * Holds one cmdID as a boxed ValueType, and a static array listing that property's name.
 */
namespace eltavio
{
	public class DestroyPortfolioTrader
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public DestroyPortfolioTrader(System.ValueType __cmdID)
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
		static DestroyPortfolioTrader()
		{
			// Shared by every instance, with length one.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
