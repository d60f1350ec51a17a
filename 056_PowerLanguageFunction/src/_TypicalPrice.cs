/*
 * Averages high, low and close of the bar bb back, so H 12, L 9, C 12 gives 11; the series form
 * shifts every index by bb.
 */
namespace PowerLanguage.Function {
public static class _TypicalPrice
{

public static double TypicalPrice(this IInstrument Bars, int bb)
{
	return (Bars.High[bb] + Bars.Low[bb] + Bars.Close[bb]) / 3.0;
}

public static ISeries<double> TypicalPriceSeries(this IInstrument Bars, int bb)
{
	Lambda<double> lambda = new Lambda<double>(delegate(int _bb) {
		return TypicalPrice(Bars, bb + _bb);
	});
	return lambda;
}
}

}
