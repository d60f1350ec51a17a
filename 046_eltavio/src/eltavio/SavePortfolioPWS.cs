/*
 * Pairs a boxed cmdID with a path string, both settable, and a static array that names them in
 * constructor order.
 */
namespace eltavio
{
	public class SavePortfolioPWS
	{
		private System.ValueType _cmdID;
		/// <summary>
		/// A plain string with no checks, so null or empty values are stored exactly as given.
		/// </summary>
		private string _path;
		public static string[] properties;
		public SavePortfolioPWS(System.ValueType __cmdID, string __path)
		{
			this._cmdID = __cmdID;
			this._path = __path;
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
		public string path
		{
			get
			{
				return this._path;
			}
			set
			{
				this._path = value;
			}
		}
		static SavePortfolioPWS()
		{
			// Index 0 is cmdID and index 1 is path, matching the constructor's order.
			properties = new string[2];
			properties[0] = "cmdID";
			properties[1] = "path";
		}
	}
}
