namespace IxteTo.DataFeeds
{
    using System.Runtime.InteropServices;
    using System.Security;

    /// <summary>
    /// SymbolInfo representation.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
    public struct SymbolInfo
    {
        /// <summary>
        /// Fixed buffer of root field.
        /// </summary>
        public unsafe fixed sbyte root[32];
        /// <summary>
        /// Fixed buffer of description field.
        /// </summary>
        public unsafe fixed sbyte description[80];
        /// <summary>
        /// Fixed buffer of secType field.
        /// </summary>
        public unsafe fixed sbyte secType[10];
        /// <summary>
        /// Fixed buffer of expiry field.
        /// </summary>
        public unsafe fixed sbyte expiry[32];
        /// <summary>
        /// Fixed buffer of interval field.
        /// </summary>
        public unsafe fixed sbyte interval[32];
        /// <summary>
        /// double strike field.
        /// </summary>
        public double strike;
        /// <summary>
        /// Fixed buffer of option_type field.
        /// </summary>
        public unsafe fixed sbyte option_type[16];
        /// <summary>
        /// Fixed buffer of exchange field.
        /// </summary>
        public unsafe fixed sbyte exchange[32];
        /// <summary>
        /// Fixed buffer of currency field.
        /// </summary>
        public unsafe fixed sbyte currency[10];
        /// <summary>
        /// Fixed buffer of symbol_name field.
        /// </summary>
        public unsafe fixed sbyte symbol_name[32];
        /// <summary>
        /// Fixed buffer of market_name field.
        /// </summary>
        public unsafe fixed sbyte market_name[32];
        /// <summary>
        /// Fixed buffer of __sessions field.
        /// </summary>
        public unsafe fixed byte __sessions[396];
        /// <summary>
        /// int priceScale field.
        /// </summary>
        public int priceScale;
        /// <summary>
        /// double pointValue field.
        /// </summary>
        public double pointValue;
        /// <summary>
        /// double minMovement field.
        /// </summary>
        public double minMovement;
        /// <summary>
        /// int dailyLimit field.
        /// </summary>
        public int dailyLimit;
        /// <summary>
        /// Fixed buffer of scusip field.
        /// </summary>
        public unsafe fixed sbyte scusip[15];
        /// <summary>
        /// Fixed buffer of country field.
        /// </summary>
        public unsafe fixed sbyte country[16];
    }
}
