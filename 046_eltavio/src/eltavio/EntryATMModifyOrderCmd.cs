/*
 * Has no instance fields; its static properties array is empty.
 */
namespace eltavio
{
	public class EntryATMModifyOrderCmd
	{
		public static string[] properties;
		static EntryATMModifyOrderCmd()
		{
			properties = new string[0];
		}
	}
}
