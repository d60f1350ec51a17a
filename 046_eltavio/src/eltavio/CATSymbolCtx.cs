/*
 * Pairs a CSymbol reference with a resolution string, both settable, and a static array names the
 * two properties. The CSymbol is stored by reference, so changes to that object show through here.
 */
using eltavio;

namespace eltavio
{
	public class CATSymbolCtx
	{
		private CSymbol _symbol;
		private string _resolution;
		public static string[] properties;

		public CATSymbolCtx(CSymbol __symbol, string __resolution)
		{
			_symbol = __symbol;
			_resolution = __resolution;
		}

		public CSymbol symbol {
			get { return _symbol; }
			set { _symbol = value; }
		}

		public string resolution {
			get { return _resolution; }
			set { _resolution = value; }
		}

		static CATSymbolCtx()
		{
			int i = 0;
			properties = new string[2];

			properties[i++] = "symbol";

			properties[i++] = "resolution";
		}
	};
}
