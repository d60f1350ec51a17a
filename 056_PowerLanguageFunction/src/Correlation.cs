/*
 * Scores how often two series move in the same direction from bar to bar.
 */
using PowerLanguage;
namespace PowerLanguage.Function
{
	public static class Correlation
	{
		public static double CalcCorrelation(ISeries<double> indep, ISeries<double> dep, int length)
		{
			if (length > 0)
			{
				int num = 0;
				for (int i = 0; i < length; i++)
				{
					if ((PublicFunctions.DoubleGreaterEquals(indep[i], indep[1 + i]) && PublicFunctions.DoubleGreaterEquals(dep[i], dep[1 + i])) || (PublicFunctions.DoubleLess(indep[i], indep[1 + i]) && PublicFunctions.DoubleLess(dep[i], dep[1 + i])))
					{
						num++;
					}
				}
				// For example, length 10 with 7 agreeing steps gives 2×7/10 − 1 = 0.4. An
				// unchanged step counts as rising.
				return 2.0 * num / length - 1.0;
			}
			// A length of zero or less returns −2.0, outside the −1 to 1 range.
			return -2.0;
		}
	}
}
