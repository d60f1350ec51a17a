/*
 * Holds one cmdID as a boxed ValueType, and a static array that lists that property name.
 */
namespace eltavio
{
	public class PlaceOCOSimCmd
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public PlaceOCOSimCmd(System.ValueType __cmdID)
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
		static PlaceOCOSimCmd()
		{
			// Set once, before the type is first used.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
