/*
 * Carries no instance fields; properties has length zero.
 */
namespace eltavio
{
	public class OnUserModifyATMStrategyBreakOutFadeExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMStrategyBreakOutFadeExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
