/*
 * Rounds a price's fractional part to the nearest multiple of MinMove over PriceScale; with 1/4,
 * 10.3 becomes 10.25.
 */
using System;

namespace PowerLanguage.Function {
	public static class _Round2Fraction
	{
		public static  double Round2Fraction(this IInstrument Bars, double val)
		{
			double frac = Bars.Info.MinMove / Bars.Info.PriceScale;
			double valint = Math.Floor(val);
			double valfrac = val - valint;
			return Math.Round(valfrac / frac, 0) *frac + valint;
		}
	}
}
