/*
 * Declares a symbol description structure and the enums its fields use, laid out for exchange with
 * COM code. Strings are marshalled as BSTRs. UnsupportedFields holds a bit mask built from
 * MTPA_SymbolFields. Every type carries the same TypeIdentifier scope, so the runtime can treat it
 * as equivalent to a type with matching identity declared in another assembly.
 */
namespace ATCenterProxy.interop
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System;

    /// <summary>
    /// Sequential layout with 8-byte packing fixes field order and alignment, so reordering, adding
    /// or removing a field changes the layout the native side receives.
    /// </summary>
    [Guid("93DDF733-EDBB-4FD3-8092-4E59B3EF9370"), StructLayout(LayoutKind.Sequential, Pack=8), TypeIdentifier("b0bc6c6f-cd21-43f9-a1c9-66df9e9647cf", "ATCenterProxy.interop.MTPA_MCSymbolInfo2")]
    public struct MTPA_MCSymbolInfo2
    {
        /// <summary>
        /// Each string crosses as a BSTR, a length-prefixed COM string, rather than as a plain
        /// character pointer.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string SymbolName;
        [MarshalAs(UnmanagedType.BStr)]
        public string SymbolRoot;
        [MarshalAs(UnmanagedType.BStr)]
        public string SymbolDescription;
        [MarshalAs(UnmanagedType.BStr)]
        public string SymbolExchange;
        public ATCenterProxy.interop.MTPA_MCSymbolCategories SymbolCategory;
        public ATCenterProxy.interop.MTPA_MCSymbolCurrency SymbolCurrency;
        public DateTime SymbolExpiry;
        public int MinMove;
        public double PriceScale;
        public double BigPointValue;
        public short PutOrCall;
        public double StrikePrice;
        /// <summary>
        /// Mask of MTPA_SymbolFields bits combined with bitwise OR; for example, eMTPA_SF_Expiry |
        /// eMTPA_SF_StrikePrice gives 0x20 | 0x80 = 0xA0.
        /// </summary>
        public ATCenterProxy.interop.MTPA_SymbolFields UnsupportedFields;
    }

    [TypeIdentifier("b0bc6c6f-cd21-43f9-a1c9-66df9e9647cf", "ATCenterProxy.interop.MTPA_MCSymbolCategories")]
    public enum MTPA_MCSymbolCategories
    {
        eMTPA_MCSC_FUTURE = 0,
        eMTPA_MCSC_FUTUREOPTION = 1,
        eMTPA_MCSC_STOCK = 2,
        eMTPA_MCSC_STOCKOPTION = 3,
        eMTPA_MCSC_INDEX = 4,
        eMTPA_MCSC_CURROPTION = 5,
        eMTPA_MCSC_MUTUALFUND = 6,
        eMTPA_MCSC_MONEYMKTFUND = 7,
        eMTPA_MCSC_INDEXOPTION = 8,
        eMTPA_MCSC_CASH = 9,
        eMTPA_MCSC_BOND = 10,
        eMTPA_MCSC_SPREAD = 11,
        eMTPA_MCSC_FOREX = 12,
        eMTPA_MCSC_COMPOSITE = 14,
        eMTPA_MCSC_CUSTOM_FUTURES = 18,
        eMTPA_MCSC_CMDTY = 19,
        eMTPA_MCSC_CRYPTO = 20
    }

    [TypeIdentifier("b0bc6c6f-cd21-43f9-a1c9-66df9e9647cf", "ATCenterProxy.interop.MTPA_MCSymbolCurrency")]
    public enum MTPA_MCSymbolCurrency
    {
        eMTPA_MCSC_NONE = 0,
        eMTPA_MCSC_USD = 1,
        eMTPA_MCSC_EUR = 2,
        eMTPA_MCSC_AUD = 3,
        eMTPA_MCSC_GBP = 4,
        eMTPA_MCSC_NZD = 5,
        eMTPA_MCSC_CAD = 6,
        eMTPA_MCSC_CHF = 7,
        eMTPA_MCSC_HKD = 8,
        eMTPA_MCSC_JPY = 9,
        eMTPA_MCSC_NOK = 10,
        eMTPA_MCSC_SEK = 11,
        eMTPA_MCSC_SGD = 12,
        eMTPA_MCSC_TRY = 13,
        eMTPA_MCSC_ZAR = 14
    }

    [TypeIdentifier("b0bc6c6f-cd21-43f9-a1c9-66df9e9647cf", "ATCenterProxy.interop.MTPA_SymbolFields")]
    public enum MTPA_SymbolFields
    {
        /// <summary>
        /// The value -1 has every bit set, so (mask &amp; flag) != 0 succeeds for each listed flag
        /// when the mask is eMTPA_SF_ALL.
        /// </summary>
        eMTPA_SF_ALL = -1,
        eMTPA_SF_Root = 1,
        eMTPA_SF_Exchange = 4,
        eMTPA_SF_Description = 8,
        eMTPA_SF_Category = 0x10,
        eMTPA_SF_Expiry = 0x20,
        eMTPA_SF_PutOrCall = 0x40,
        eMTPA_SF_StrikePrice = 0x80,
        eMTPA_SF_Multiplier = 0x100,
        eMTPA_SF_Currency = 0x200
    }
}
