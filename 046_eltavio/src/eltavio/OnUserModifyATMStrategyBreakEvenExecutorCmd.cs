/*
 * Has no instance data, so its static properties array is empty.
 */
namespace eltavio
{
	public class OnUserModifyATMStrategyBreakEvenExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMStrategyBreakEvenExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
