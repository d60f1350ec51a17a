/*
 * Carries no instance data at all; its static properties array is empty.
 */
namespace eltavio
{
	public class CreateATMPlaceLimitOrderExecutorCmd
	{
		public static string[] properties;
		static CreateATMPlaceLimitOrderExecutorCmd()
		{
			properties = new string[0];
		}
	}
}
