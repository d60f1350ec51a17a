/*
 * Has no fields or constructor parameters; properties is empty.
 */
namespace eltavio
{
	public class OnUserModifyATMStopLossExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMStopLossExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
