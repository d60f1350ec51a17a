/*
 * Returns the percentage of typical-price-times-volume flow over length bars that came from bars
 * whose typical price rose above the previous bar's.
 */
namespace PowerLanguage.Function {
public static class _MoneyFlow
{

public static double MoneyFlow(this IInstrument Bars, int length)
{
	ISeries<double> vol = EaseOfMovement.TrueVolume(Bars);
	double upFlow = PublicFunctions.SummationIf(new Lambda<bool>(delegate(int bb) {
		return PublicFunctions.DoubleGreater(Bars.TypicalPrice(bb), Bars.TypicalPrice(bb + 1));
	}), new Lambda<double>(delegate(int bb) {
		return Bars.TypicalPrice(bb) * vol[bb];
	}), length);
	double totalFlow = PublicFunctions.Summation(new Lambda<double>(delegate(int bb) {
		return Bars.TypicalPrice(bb) * vol[bb];
	}), length);
	// A zero total returns 0; an up flow of 300 out of 1200 gives 25.
	if (PublicFunctions.DoubleEquals(totalFlow, 0.0))
	{
		return 0.0;
	}
	return 100.0 * upFlow / totalFlow;
}
}

}
