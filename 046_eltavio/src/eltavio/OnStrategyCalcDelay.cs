/*
 * Carries five values in one object: three boxed ValueTypes (eventID, timeOut and needStopAT) and
 * two strings (symbInfo and strategyName). The constructor takes them in that declaration order,
 * every property can be read and written, and the static array lists the same five names in the
 * same order.
 */
namespace eltavio
{
	public class OnStrategyCalcDelay
	{
		private System.ValueType _eventID;
		/// <summary>
		/// Declared as ValueType, so any struct can be stored here boxed, and null can be stored as
		/// well; readers must unbox it to whatever concrete type the sender put in.
		/// </summary>
		private System.ValueType _timeOut;
		private string _symbInfo;
		private string _strategyName;
		/// <summary>
		/// The same rule applies here: the static type does not fix which struct is held, so
		/// callers must agree on the type they unbox.
		/// </summary>
		private System.ValueType _needStopAT;
		public static string[] properties;
		public OnStrategyCalcDelay(System.ValueType __eventID, System.ValueType __timeOut, string __symbInfo, string __strategyName, System.ValueType __needStopAT)
		{
			this._eventID = __eventID;
			this._timeOut = __timeOut;
			this._symbInfo = __symbInfo;
			this._strategyName = __strategyName;
			this._needStopAT = __needStopAT;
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
		public System.ValueType timeOut
		{
			get
			{
				return this._timeOut;
			}
			set
			{
				this._timeOut = value;
			}
		}
		public string symbInfo
		{
			get
			{
				return this._symbInfo;
			}
			set
			{
				this._symbInfo = value;
			}
		}
		public string strategyName
		{
			get
			{
				return this._strategyName;
			}
			set
			{
				this._strategyName = value;
			}
		}
		public System.ValueType needStopAT
		{
			get
			{
				return this._needStopAT;
			}
			set
			{
				this._needStopAT = value;
			}
		}
		static OnStrategyCalcDelay()
		{
			// The five entries mirror the constructor's parameter order, index 0 through 4;
			// reordering parameters without reordering these strings would make the two disagree.
			properties = new string[5];
			properties[0] = "eventID";
			properties[1] = "timeOut";
			properties[2] = "symbInfo";
			properties[3] = "strategyName";
			properties[4] = "needStopAT";
		}
	}
}
