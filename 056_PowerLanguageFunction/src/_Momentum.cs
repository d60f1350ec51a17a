/*
 * Measures momentum as the value _bb bars back minus the value length bars before that; the series
 * form evaluates this at each requested offset.
 */
namespace PowerLanguage.Function {
public static class _Momentum
{

public static double Momentum(this ISeries<double> price, int length)
{
	return _Momentum.Momentum(price, length, 0);
}

public static ISeries<double> MomentumSeries(this ISeries<double> price, int length)
{
	return new Lambda<double>(delegate(int bb) {
		return Momentum(price, length, bb);
	});
}

public static double Momentum(this ISeries<double> price, int length, int _bb)
{
	return price[_bb] - price[length + _bb];
}
}

}
