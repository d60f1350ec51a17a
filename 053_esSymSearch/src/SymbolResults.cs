/*
 * One deserialized response page: numFound is the overall total, offset and size describe this
 * page, and results holds its hits.
 */
using System.Collections.Generic;

namespace esSymSearch
{
	internal struct SymbolResults
	{
		public int numFound;

		public int offset;

		public int size;

		public string query;

		public List<SymbolInfo> results;
	}
}
