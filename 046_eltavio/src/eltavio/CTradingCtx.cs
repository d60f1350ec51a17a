/*
 * Combines a CProfile reference, a CSymbol reference and an account name string behind get/set
 * properties. A static array names the three properties in constructor order.
 */
using eltavio;

namespace eltavio
{
	public class CTradingCtx
	{
		/// <summary>
		/// Both object fields are stored by reference without null checks.
		/// </summary>
		private CProfile _profile;
		private CSymbol _symbol;
		private string _accountName;
		public static string[] properties;

		public CTradingCtx(CProfile __profile, CSymbol __symbol, string __accountName)
		{
			_profile = __profile;
			_symbol = __symbol;
			_accountName = __accountName;
		}

		public CProfile profile {
			get { return _profile; }
			set { _profile = value; }
		}

		public CSymbol symbol {
			get { return _symbol; }
			set { _symbol = value; }
		}

		public string accountName {
			get { return _accountName; }
			set { _accountName = value; }
		}

		static CTradingCtx()
		{
			int i = 0;
			properties = new string[3];

			properties[i++] = "profile";

			properties[i++] = "symbol";

			properties[i++] = "accountName";
		}
	};
}
