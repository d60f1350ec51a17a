/*
 * Carries no fields; properties lists zero names.
 */
namespace eltavio
{
	public class OnUserModifyATMStrategyBracketsExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMStrategyBracketsExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
