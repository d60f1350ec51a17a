/*
 * Has no fields; its static properties array is empty.
 */
namespace eltavio
{
	public class OnUserModifyATMStrategyFadeExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMStrategyFadeExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
