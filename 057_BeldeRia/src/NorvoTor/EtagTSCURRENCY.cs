/*
 * Enumerates currency codes, numbered from zero.
 */
namespace NorvoTor
{
	public enum EtagTSCURRENCY
	{
		TS_CURRENCY_NONE,
		TS_CURRENCY_USD,
		TS_CURRENCY_EUR,
		TS_CURRENCY_AUD,
		TS_CURRENCY_GBP,
		TS_CURRENCY_NZD,
		TS_CURRENCY_CAD,
		TS_CURRENCY_CHF,
		TS_CURRENCY_HKD,
		TS_CURRENCY_JPY,
		TS_CURRENCY_NOK,
		TS_CURRENCY_SEK,
		TS_CURRENCY_SGD,
		TS_CURRENCY_TRY,
		TS_CURRENCY_ZAR,
		TS_CURRENCY_COUNT,
		/// <summary>
		/// Shares value 15 with TS_CURRENCY_COUNT, so the two compare equal.
		/// </summary>
		TS_CURRENCY_QM_IMPORT_UNINITIALIZED = 15
	}
}
