/*
 * Holds no instance data; properties lists zero names.
 */
namespace eltavio
{
	public class OnUserModifyATMTrailingStopExecutorCmd
	{
		public static string[] properties;
		static OnUserModifyATMTrailingStopExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
