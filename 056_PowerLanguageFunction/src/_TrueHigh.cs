/*
 * Returns the true high, the greater of the bar's high and the previous bar's close, so a gap down
 * widens the bar's range.
 */
namespace PowerLanguage.Function {
public static class _TrueHigh
{

public static double TrueHigh(this IInstrument Bars)
{
	return TrueHigh(Bars, 0);
}

public static double TrueHigh(this IInstrument Bars, int bb)
{
	double prevClose = Bars.Close[bb + 1];
	double high = Bars.High[bb];
	double result;
	if (PublicFunctions.DoubleGreater(prevClose, high))
	{
		result = prevClose;
	}
	else
	{
		result = high;
	}
	return result;
}

public static ISeries<double> TrueHighSeries(this IInstrument Bars)
{
	return TrueHighSeries(Bars, 0);
}

/// <summary>
/// The series adds the fixed bb offset to each index, so its index 0 is the bar bb back.
/// </summary>
public static ISeries<double> TrueHighSeries(this IInstrument Bars, int bb)
{
	return new Lambda<double>(delegate(int _bb) {
		return TrueHigh(Bars, bb + _bb);
	});
}
}

}
