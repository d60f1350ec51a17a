/*
 * Holds one eventID rather than a cmdID, stored as a boxed ValueType, and a static array naming
 * it.
 */
namespace eltavio
{
	public class ClosePortfolioWindowAction
	{
		private System.ValueType _eventID;
		public static string[] properties;
		public ClosePortfolioWindowAction(System.ValueType __eventID)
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
		static ClosePortfolioWindowAction()
		{
			// The entry reads "eventID", which matches this class's property name and not the
			// cmdID used by the command classes.
			properties = new string[1];
			properties[0] = "eventID";
		}
	}
}
