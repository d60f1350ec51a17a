using PowerLanguage;

namespace PowerLanguage.Function
{
	/// <summary>
	/// This function calculates the median price for each bar of data, which is 0.5 * (High + Low)
	/// </summary>
	public static class _MedianPrice
	{
		public static double MedianPrice(this IInstrument Bars, int _bb)
		{
				// For example, a High of 12 and a Low of 8 give 10.
				return (Bars.High[_bb] + Bars.Low[_bb]) * .5;
		}
	}
}
