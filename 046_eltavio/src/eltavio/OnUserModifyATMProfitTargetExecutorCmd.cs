/*
 * Carries no instance data; properties has length zero.
 */
namespace eltavio
{
	public class OnUserModifyATMProfitTargetExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMProfitTargetExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
