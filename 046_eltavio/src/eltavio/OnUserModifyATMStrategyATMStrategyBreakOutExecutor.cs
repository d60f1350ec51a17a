/*
 * Holds no instance state; its static properties array is empty.
 */
namespace eltavio
{
	public class OnUserModifyATMStrategyATMStrategyBreakOutExecutor
	{
		public static string[] properties;
		static OnUserModifyATMStrategyATMStrategyBreakOutExecutor()
		{
			properties = new string[0];
		}
	}
}
