/*
 * Holds one eventID rather than a cmdID, stored as a boxed ValueType, and a static array naming
 * it.
 */
namespace eltavio
{
	public class DoConnectProfilesOnStartMC
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public DoConnectProfilesOnStartMC(System.ValueType __eventID)
		{
			this._eventID = __eventID;
		}
		public System.ValueType eventID
		{
			get
			{
				return this._eventID;
			}
			set
			{
				this._eventID = value;
			}
		}
		static DoConnectProfilesOnStartMC()
		{
			// The entry reads "eventID", matching this class's property name.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
