/*
 * Holds a symbol name and an exchange as strings with get/set properties. Instances are mutable
 * and other classes store them by reference, so a change is seen by every holder.
 */
using eltavio;

namespace eltavio
{
	public class CSymbol
	{
		private string _symbolName;
		private string _exchange;
		public static string[] properties;

		public CSymbol(string __symbolName, string __exchange)
		{
			_symbolName = __symbolName;
			_exchange = __exchange;
		}

		public string symbolName {
			get { return _symbolName; }
			set { _symbolName = value; }
		}

		public string exchange {
			get { return _exchange; }
			set { _exchange = value; }
		}

		static CSymbol()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "symbolName";

			properties[i++] = "exchange";
		}
	};
}
