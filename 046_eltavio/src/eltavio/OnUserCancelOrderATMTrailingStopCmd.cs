/*
 * Has no instance fields; its static properties array is empty.
 */
namespace eltavio
{
	public class OnUserCancelOrderATMTrailingStopCmd
	{
		public static string[] properties;
		static OnUserCancelOrderATMTrailingStopCmd()
		{
			properties = new string[0];
		}
	}
}
