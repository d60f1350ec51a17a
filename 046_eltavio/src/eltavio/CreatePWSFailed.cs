/*
 * Holds one eventID as a boxed ValueType, and a static array that names that property.
 */
namespace eltavio
{
	public class CreatePWSFailed
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public CreatePWSFailed(System.ValueType __eventID)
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
		static CreatePWSFailed()
		{
			// Set once, before first use of the type, and shared by all instances.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
