/*
 * Extension methods that average, over length values, the series PublicFunctions.TrueRangeSeries
 * gives for offset bb. Every overload ends in PublicFunctions.Average; the series form wraps the
 * call in a Lambda, so each lookup recomputes the average at that offset.
 */
namespace PowerLanguage.Function {
public static class AvgTrueRange
{

public static double AverageTrueRange(this IStudy _this, int length)
{
	return AvgTrueRange.AverageTrueRange(_this, length, 0);
}

public static ISeries<double> AverageTrueRangeSeries(this IStudy _this, int length)
{
	Lambda<double> lambda = new Lambda<double>(delegate(int bb) {
		return AverageTrueRange(_this, length, bb);
	});
	return lambda;
}

public static double AverageTrueRange(this IStudy _this, int length, int bb)
{
	return PublicFunctions.Average(PublicFunctions.TrueRangeSeries(_this, bb), length);
}

public static double AverageTrueRange(this IStudy _this, int length, int bb, int datastream)
{
	return PublicFunctions.Average(PublicFunctions.TrueRangeSeries(_this, bb, datastream), length);
}
}

}
