/*
 * Pairs a boxed cmdID with a productName string; the constructor sets both, both can be
 * reassigned, and a static array names them in constructor order.
 */
namespace eltavio
{
	public class CreatePortfolio
	{
		private System.ValueType _cmdID;
		/// <summary>
		/// No checks are applied, so null or empty names are stored exactly as passed.
		/// </summary>
		private string _productName;
		public static string[] properties;
		public CreatePortfolio(System.ValueType __cmdID, string __productName)
		{
			this._cmdID = __cmdID;
			this._productName = __productName;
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
		public string productName
		{
			get
			{
				return this._productName;
			}
			set
			{
				this._productName = value;
			}
		}
		static CreatePortfolio()
		{
			// Index 0 is cmdID and index 1 is productName, matching the parameter order.
			properties = new string[2];
			properties[0] = "cmdID";
			properties[1] = "productName";
		}
	}
}
