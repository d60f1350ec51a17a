/*
 * Computes the Arms index rearranged as advancing issues times declining volume over declining
 * issues times advancing volume, returning 0 when that divider is not positive.
 */
namespace PowerLanguage.Function {
/// <summary>
/// Equal to (AdvisoryIssuesNum/DeclinesIssuesNum)/(AdvisoryVolume/DeclinesVolume).
/// </summary>
	public static class ArmsIndex {
		public static double Calc(ISeries<double> advissues, ISeries<double> advvolume, ISeries<double> decissues, ISeries<double> decvolume){
			double result=0;

			double divider = decissues.Value * advvolume.Value;
			if (PublicFunctions.DoubleGreater (divider, 0))
				result = advissues.Value * decvolume.Value / divider;

			return result;
		}
	}
}
