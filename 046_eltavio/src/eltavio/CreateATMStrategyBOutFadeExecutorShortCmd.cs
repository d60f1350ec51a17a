/*
 * Carries no instance state; properties holds zero names.
 */
namespace eltavio
{
	public class CreateATMStrategyBOutFadeExecutorShortCmd
	{
		public static string[] properties;
		static CreateATMStrategyBOutFadeExecutorShortCmd()
		{
			properties = new string[0];
		}
	}
}
