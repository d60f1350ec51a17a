using PowerLanguage;
using System;

namespace PowerLanguage.Function
{
	/// <summary>
	/// The LowestBar function returns how many bars ago the lowest price value occurred in a specified length.
	/// </summary>
	public static class _LowestBar
	{
		public static int LowestBar(this ISeries<Double> price, int length)
		{
			// Stays 0 unless ExtremeLow sets it.
			int lowestIndex = 0;

			PublicFunctions.ExtremeLow(price, length, ref lowestIndex);

			return lowestIndex;
		}
	}
}
