/*
 * One search hit; SendRequest passes t, d, type and e to OnSymbol, replacing a null d with empty
 * text.
 */
namespace esSymSearch
{
	internal struct SymbolInfo
	{
		public string t;

		public string d;

		public string e;

		public string type;

		public string cur;
	}
}
