/*
 * Holds no instance data; the static properties array has length zero.
 */
namespace eltavio
{
	public class CreateATMStrategyStopLimitExecutorCmd
	{
		public static string[] properties;
		static CreateATMStrategyStopLimitExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
