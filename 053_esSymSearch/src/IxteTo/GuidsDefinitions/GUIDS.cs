/*
 * String constants for the COM identifiers; the interface and class values equal the Guid
 * attributes on ISymbolSearch, _ISymbolSearchEvents and SymbolSearch, so they must change
 * together.
 */
namespace IxteTo.GuidsDefinitions
{
	public static class GUIDS
	{
		public const string UUID_DEFINE_ISymbolSearch = "d6f34b3e-00a2-42b8-a33d-5f28f706fb3c";

		public const string UUID_DEFINE_ISymbolSearchEvents = "372f0759-4ed0-4d93-a387-bbd7f3fa1208";

		public const string CLSID_DEFINE_CTssSearchModule = "{55bb3e26-c3be-4731-b2e7-10762ea00d7f}";

		public const string NAME_DEFINE_CTssSearchModule = "TssSearch";

		public const string CLSID_DEFINE_CSymbolSearch = "2043f078-2f13-4529-b40d-a695299c51cc";
	}
}
