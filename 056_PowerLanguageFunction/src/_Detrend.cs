using PowerLanguage;

namespace PowerLanguage.Function
{
	public static class _Detrend
	{
		/// <summary>
		/// Detrend removes the trend from a price series to identify cycles with a set period. If the detrended price is above 0, it is bullish. If below 0, it is bearish.
		/// </summary>
		/// <param name="price">This specifies the price series to find the detrended</param>
		/// <param name="length">This argument specifies how long the detrend average is.</param>
		public static double Detrend(this ISeries<double> price, int length)
		{
			// Subtracts the average taken length/2+1 bars back. For length 10, that is a 10-bar
			// average starting 6 bars ago.
			return price.Value - PublicFunctions.Average(price, length, length / 2 + 1);

		}
	}
}
