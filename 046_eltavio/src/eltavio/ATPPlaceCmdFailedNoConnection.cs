/*
 * Holds one cmdID as a boxed ValueType, and a static array that names that one property.
 */
namespace eltavio
{
	public class ATPPlaceCmdFailedNoConnection
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ATPPlaceCmdFailedNoConnection(System.ValueType __cmdID)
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
		static ATPPlaceCmdFailedNoConnection()
		{
			// Index 0 corresponds to the constructor's only parameter, so the array and the
			// constructor stay aligned.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
