namespace PMAdapterInterface.enums
{
    /// <summary>
    /// The portfolio's report currency: its sign is read from the currency code; "None" has no sign.
    /// </summary>
    public static class PrefCurrency
    {
        public static string GetValueSign(string _value)
        {
            switch (_value)
            {
                case "USD": return "$";
                case "EUR": return "\u20AC";
                case "GBP": return "\u00A3";
                case "JPY": return "\u00A5";
                case "None": return "";
                default: return _value ?? "";
            }
        }
    }
}
