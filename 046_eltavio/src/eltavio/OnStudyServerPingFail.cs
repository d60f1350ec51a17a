/*
 * Holds a boxed eventID and a boxed hres value, both set by the constructor, and a static array
 * naming the two properties.
 */
namespace eltavio
{
	public class OnStudyServerPingFail
	{
		private System.ValueType _eventID;
		/// <summary>
		/// Typed as ValueType, so the concrete struct stored here is whatever the constructor's
		/// caller boxed.
		/// </summary>
		private System.ValueType _hres;
		public static string[] properties;
		public OnStudyServerPingFail(System.ValueType __eventID, System.ValueType __hres)
		{
			this._eventID = __eventID;
			this._hres = __hres;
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
		public System.ValueType hres
		{
			get
			{
				return this._hres;
			}
			set
			{
				this._hres = value;
			}
		}
		static OnStudyServerPingFail()
		{
			// Index 0 is eventID and index 1 is hres, matching the constructor's parameter order.
			properties = new string[2];
			properties[0] = "eventID";
			properties[1] = "hres";
		}
	}
}
