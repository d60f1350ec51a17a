/*
 * Holds one cmdID as a boxed ValueType, and a static array whose single entry names that property.
 */
namespace eltavio
{
	public class ApplySignalsCollectionToStrategy
	{
		private System.ValueType _cmdID;
		public static string[] properties;
		public ApplySignalsCollectionToStrategy(System.ValueType __cmdID)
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
		static ApplySignalsCollectionToStrategy()
		{
			// Set once by the static constructor and shared across all instances.
			properties = new string[1];
			properties[0] = "cmdID";
		}
	}
}
