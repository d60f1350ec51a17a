using PowerLanguage;

namespace PowerLanguage.Function
{
	/// <summary>
	///  Calculates the average price for each bar of data.
	/// </summary>
	public static class _AvgPrice
	{
		public static double AvgPrice(this IInstrument Bars, int _bb)
		{
			// A bar with no positive Open uses only High, Low and Close. For example, 0/12/8/10
			// gives 10.
			if ( Bars.Open[_bb] > 0 )
				return (Bars.Open[_bb] + Bars.High[_bb] + Bars.Low[_bb] + Bars.Close[_bb]) / 4;
			else
				return (Bars.High[_bb] + Bars.Low[_bb] + Bars.Close[_bb]) / 3;
		}
	}
}
