/*
 * Callbacks a COM client implements to receive results: a total count, one call per symbol and
 * then OnFinish, or an error message instead.
 */
using System.Runtime.InteropServices;

namespace esSymSearch
{
	[Guid("372f0759-4ed0-4d93-a387-bbd7f3fa1208")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface _ISymbolSearchEvents
	{
		void OnError(int errorCode);

		void OnErrorMsg(string errorMsg);

		void OnSymbolCount(int SymbolCount);

		void OnSymbol(string Symbol, string Description, string Type, string Exchange, string Cusip);

		void OnFinish();
	}
}
