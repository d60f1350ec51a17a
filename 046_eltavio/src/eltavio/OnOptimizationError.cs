/*
 * Holds one eventID as a boxed ValueType, and a static array that lists that property name.
 */
namespace eltavio
{
	public class OnOptimizationError
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public OnOptimizationError(System.ValueType __eventID)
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
		static OnOptimizationError()
		{
			// Filled once by the static constructor and shared by every instance.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
