/*
 * Carries no instance data; its static properties array has length zero.
 */
namespace eltavio
{
	public class CreateATMPlaceStopOrderExecutorCmd
	{
		public static string[] properties;
		static CreateATMPlaceStopOrderExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
