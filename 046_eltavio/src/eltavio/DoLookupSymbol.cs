/*
 * Stores a cmdID and a symbol string given to the constructor and exposes both through get/set
 * properties. The static properties array lists their names with cmdID first.
 */
#pragma warning disable 1591

namespace eltavio
{
    public class DoLookupSymbol
    {
        private System.ValueType _cmdID;
        private string _symbol;

        public static string[] properties;

        public DoLookupSymbol(System.ValueType __cmdID, string __symbol)
        {
            _cmdID = __cmdID;
            // The symbol is kept as passed; null or empty strings are not checked here.
            _symbol = __symbol;
        }

        public System.ValueType cmdID
        {
            get { return _cmdID; }
            set { _cmdID = value; }
        }

        public string symbol
        {
            get { return _symbol; }
            set { _symbol = value; }
        }

        static DoLookupSymbol()
        {
            properties = new string[] { "cmdID", "symbol" };
        }
    }
}
