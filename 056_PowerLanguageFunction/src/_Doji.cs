using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
	/// <summary>
	/// This function evaluates whether a bar is a doji bar.
	/// It returns true if the bar is a doji bar, otherwise it returns false.
	/// A bar is a doji bar if the absolute value of (Open[bb] - Close[bb]) is less than or equal
	/// percent / 100 * (High[bb] - Low[bb]).
	/// </summary>
	public static class _Doji
	{
		public static bool Doji(this IInstrument Bars, double percent, int _bb)
		{
			// With percent 10 and a range of 2, the bar is a doji when |Open-Close| is 0.2 or
			// less. A zero range needs Open to equal Close.
			return PublicFunctions.DoubleLessEquals(Math.Abs(Bars.Open[_bb] - Bars.Close[_bb]), (Bars.High[_bb] - Bars.Low[_bb]) * percent * .01);
		}
	}
}
