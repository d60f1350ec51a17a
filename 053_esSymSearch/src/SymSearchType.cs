/*
 * Search mode codes, numbered from zero in declaration order.
 */
namespace esSymSearch
{
	internal enum SymSearchType
	{
		searchbySymbol,
		searchbyKeyword,
		searchbyCusip,
		searchbyFiltersOnly
	}
}
