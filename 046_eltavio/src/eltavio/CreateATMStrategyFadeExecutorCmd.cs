/*
 * Has no fields and no constructor parameters; properties is empty.
 */
namespace eltavio
{
	public class CreateATMStrategyFadeExecutorCmd
	{
		public static string[] properties;
		static CreateATMStrategyFadeExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
