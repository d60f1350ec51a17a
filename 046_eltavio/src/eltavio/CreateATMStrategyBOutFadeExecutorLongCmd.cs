/*
 * Carries no fields, so its static properties array is empty.
 */
namespace eltavio
{
	public class CreateATMStrategyBOutFadeExecutorLongCmd
	{
		public static string[] properties;
		static CreateATMStrategyBOutFadeExecutorLongCmd()
		{
			properties = new string[0];
		}
	}
}
