/*
 * Returns the true low, the lesser of the bar's low and the previous bar's close, so a gap up
 * widens the bar's range.
 */
namespace PowerLanguage.Function {
public static class _TrueLow
{

public static double TrueLow(this IInstrument Bars)
{
	return TrueLow(Bars, 0);
}

public static double TrueLow(this IInstrument Bars, int bb)
{
	// Reads the close one bar further back than bb, the bar before the one being measured.
	double prevClose = Bars.Close[bb + 1];
	double low = Bars.Low[bb];
	double result;
	if (PublicFunctions.DoubleLess(prevClose, low))
	{
		result = prevClose;
	}
	else
	{
		result = low;
	}
	return result;
}

public static ISeries<double> TrueLowSeries(this IInstrument Bars)
{
	return TrueLowSeries(Bars, 0);
}

public static ISeries<double> TrueLowSeries(this IInstrument Bars, int bb)
{
	return new Lambda<double>(delegate(int _bb) {
		return TrueLow(Bars, bb + _bb);
	});
}
}

}
