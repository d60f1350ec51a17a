using PowerLanguage;
using System;

namespace PowerLanguage.Function
{
	public static class _HighestBar
	{
		/// <summary>
		/// The function returns how many bars ago the highest price value occurred in a specified length.
		/// </summary>
		public static int HighestBar(this ISeries<Double> price, int length)
		{
			// Stays 0 unless ExtremeHigh sets it.
			int highestIndex = 0;

			PublicFunctions.ExtremeHigh(price, length, ref highestIndex);

			return highestIndex;
		}

	}
}
