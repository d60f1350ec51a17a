/*
 * Pairs a boxed eventID with an eAuthorizeCodes value; both are set by the constructor and can be
 * replaced later through their setters.
 */
namespace eltavio
{
	public class OnAutorizeAlert
	{
		private System.ValueType _eventID;
		/// <summary>
		/// Stored as the enum type itself, so unlike eventID it is not boxed and cannot be null.
		/// </summary>
		private CSGeneratorEnums.eAuthorizeCodes _alertCode;
		public static string[] properties;
		public OnAutorizeAlert(System.ValueType __eventID, CSGeneratorEnums.eAuthorizeCodes __alertCode)
		{
			this._eventID = __eventID;
			this._alertCode = __alertCode;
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
		public CSGeneratorEnums.eAuthorizeCodes alertCode
		{
			get
			{
				return this._alertCode;
			}
			set
			{
				this._alertCode = value;
			}
		}
		static OnAutorizeAlert()
		{
			// The names follow the constructor's parameter order: index 0 is eventID and index 1
			// is alertCode.
			properties = new string[2];
			properties[0] = "eventID";
			properties[1] = "alertCode";
		}
	}
}
