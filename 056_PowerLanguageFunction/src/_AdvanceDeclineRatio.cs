using PowerLanguage;

namespace PowerLanguage.Function
{
	public static class _AdvanceDeclineRatio
	{
		/// <summary>
		/// Calculates the Advance decline ratio and returns it as a value.
		/// </summary>
		/// <param name="advissues">Number of advancing issues</param>
		/// <param name="decissues">Number of declining issues</param>
		public static double AdvanceDeclineRatio(this ISeries<double> advissues, ISeries<double> decissues)
		{
			// Returns 0 unless there are more than zero declining issues, which prevents division
			// by zero.
			return PublicFunctions.DoubleGreater(decissues.Value, 0) ? advissues.Value / decissues.Value : 0;
		}
	}
}
