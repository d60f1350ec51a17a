/*
 * Dual COM interface implemented by SymbolSearch, with the GUID given in
 * UUID_DEFINE_ISymbolSearch; all numeric arguments are plain ints for COM callers.
 */
using System.Runtime.InteropServices;

namespace esSymSearch
{
	[Guid("d6f34b3e-00a2-42b8-a33d-5f28f706fb3c")]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
	public interface ISymbolSearch
	{
		void Search(int SearchBy, string sSearchValue, string sExchange, int Instrument, int lOffset, int lRows);

		void Stop();

		int SortBy
		{
			get;
			set;
		}

		bool IsRunning
		{
			get;
		}
	}
}
