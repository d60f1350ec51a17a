/*
 * Holds one eventID as a boxed ValueType, and a static array that names that one property.
 */
namespace eltavio
{
	public class FinishResolveEvent
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public FinishResolveEvent(System.ValueType __eventID)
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
		static FinishResolveEvent()
		{
			// The static constructor fills this once per type, and every instance shares it.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
