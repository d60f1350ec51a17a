/*
 * Instrument codes received as ints, numbered by declaration order; Search checks for the value 8
 * to detect instrForex.
 */
namespace esSymSearch
{
	internal enum SymSearchInstrument
	{
		instrNone,
		instrStock,
		instrStockOption,
		instrFuture,
		instrFutureOption,
		instrIndices,
		instrMoneyFund,
		instrMutualFund,
		instrForex,
		instrGarvinBonds,
		instrCurrencyOption
	}
}
