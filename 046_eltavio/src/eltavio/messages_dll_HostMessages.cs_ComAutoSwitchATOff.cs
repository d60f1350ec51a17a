/*
 * Holds one cmdID as a boxed ValueType, and a static array naming that single property.
 */
namespace eltavio
{
	public class ComAutoSwitchATOff
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ComAutoSwitchATOff(System.ValueType __cmdID)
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
		static ComAutoSwitchATOff()
		{
			// The string must match the property name exactly.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
