/*
 * Maps an integer currency code, cast to the MTPA_MCSymbolCurrency enum, to a string. Each of the
 * 14 listed currencies returns the string that `c.au` yields for a fixed integer key. Any other
 * value returns `string.Empty`.
 */
using ATCenterProxy.interop;
namespace PowerLanguage.Function
{
	public static class CurrencyHelper
	{
		public static string CurrencyToString(int currency)
		{
			// The integer is not range-checked; any code without a matching case reaches the
			// fallback below.
			switch ((MTPA_MCSymbolCurrency)currency)
			{
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_USD:
				return global::c.au(1289616487);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_EUR:
				return global::c.au(1289616493);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_AUD:
				return global::c.au(1289616507);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_GBP:
				return global::c.au(1289616449);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_NZD:
				return global::c.au(1289616463);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_CAD:
				return global::c.au(1289616469);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_CHF:
				return global::c.au(1289616419);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_HKD:
				return global::c.au(1289616425);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_JPY:
				return global::c.au(1289616439);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_NOK:
				return global::c.au(1289616445);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_SEK:
				return global::c.au(1289616395);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_SGD:
				return global::c.au(1289616401);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_TRY:
				return global::c.au(1289616415);
			case MTPA_MCSymbolCurrency.eMTPA_MCSC_ZAR:
				return global::c.au(1289617381);
			}
			// Unknown currencies give an empty string, so callers get no exception and must check
			// for emptiness themselves.
			return string.Empty;
		}
	}
}
