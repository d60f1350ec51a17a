/*
 * Holds one identifier, stored as a boxed ValueType, and a static array naming its only public
 * property.
 */
namespace eltavio
{
	public class ATAbortPlaceActionCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ATAbortPlaceActionCmd(System.ValueType __cmdID)
		{
			this._cmdID = __cmdID;
		}
		public System.ValueType cmdID
		{
			get
			{
				return this._cmdID;
			}
			set
			{
				this._cmdID = value;
			}
		}
		static ATAbortPlaceActionCmd()
		{
			// Runs once, before the type is first used, so the array exists before any instance
			// does.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
