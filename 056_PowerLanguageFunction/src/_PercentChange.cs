/*
 * Returns the change over length bars as a fraction: 110 from 100 gives 0.1; a zero base gives 0.
 */
namespace PowerLanguage.Function {

public static class _PercentChange {
	public static double PercentChange(this ISeries<double> price, int length, int _bb) {
	if (PublicFunctions.DoubleEquals(price[_bb + length], 0)) {
		    return 0;
		  } else {
	    return (price[_bb] - price[_bb + length]) / price[_bb + length];
		  }
	}
}

}
