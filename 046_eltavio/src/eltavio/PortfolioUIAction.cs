/*
 * Bundles a boxed cmdID, an EUIElementType enum value and a text string; the constructor sets all
 * three, each can be reassigned, and a static array names them in the same order.
 */
namespace eltavio
{
	public class PortfolioUIAction
	{
		private System.ValueType _cmdID;
		/// <summary>
		/// Stored as the enum type itself, so it is unboxed and never null, unlike cmdID.
		/// </summary>
		private CSGeneratorEnums.EUIElementType _UIType;
		/// <summary>
		/// No checks are applied, so null or empty text is kept exactly as passed.
		/// </summary>
		private string _text;
		public static string[] properties;
		public PortfolioUIAction(System.ValueType __cmdID, CSGeneratorEnums.EUIElementType __UIType, string __text)
		{
			this._cmdID = __cmdID;
			this._UIType = __UIType;
			this._text = __text;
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
		public CSGeneratorEnums.EUIElementType UIType
		{
			get
			{
				return this._UIType;
			}
			set
			{
				this._UIType = value;
			}
		}
		public string text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
			}
		}
		static PortfolioUIAction()
		{
			// Entries follow the constructor parameters, so index 0 is cmdID, index 1 is UIType
			// and index 2 is text; a new property needs both a larger size and a new entry.
			properties = new string[3];
			properties[0] = "cmdID";
			properties[1] = "UIType";
			properties[2] = "text";
		}
	}
}
