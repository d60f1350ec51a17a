/*
 * Pairs a boxed eventID with an EResolveResult enum value; the constructor sets both, and each can
 * be replaced through its setter.
 */
namespace eltavio
{
	public class OnResolveException
	{
		private System.ValueType _eventID;
		/// <summary>
		/// Kept as the enum type, so it is stored unboxed and always holds some value, never null.
		/// </summary>
		private CSGeneratorEnums.EResolveResult _resolveResult;
		public static string[] properties;
		public OnResolveException(System.ValueType __eventID, CSGeneratorEnums.EResolveResult __resolveResult)
		{
			this._eventID = __eventID;
			this._resolveResult = __resolveResult;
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
		public CSGeneratorEnums.EResolveResult resolveResult
		{
			get
			{
				return this._resolveResult;
			}
			set
			{
				this._resolveResult = value;
			}
		}
		static OnResolveException()
		{
			// Order follows the constructor parameters: index 0 is eventID and index 1 is
			// resolveResult.
			properties = new string[2];
			properties[0] = "eventID";
			properties[1] = "resolveResult";
		}
	}
}
