using System;
using System.Globalization;

namespace FormatUtil
{
    /// <summary>
    /// Prices as text by the platform's price scale code. The codes are letters ('a' = 97 ...): 'c' is a
    /// scale of 1 (no decimals), each letter after it one more decimal ('e' = 0.01), 'a' and 'b' are
    /// scales of 100 and 10 (no decimals).
    /// </summary>
    public static class PriceFormat
    {
        private const int BaseCodeA = 97;
        private const int BaseCodeC = 99;
        private const int BaseCodeZZ = 124;

        public static int GetDecimals(int priceScaleCode)
        {
            if (priceScaleCode < BaseCodeA || priceScaleCode > BaseCodeZZ) return -1;
            return Math.Min(15, Math.Max(0, priceScaleCode - BaseCodeC));
        }

        public static string ToString(int priceScaleCode, double price)
        {
            var decimals = GetDecimals(priceScaleCode);
            return decimals < 0
                ? price.ToString(CultureInfo.CurrentCulture)
                : price.ToString("F" + decimals.ToString(CultureInfo.InvariantCulture), CultureInfo.CurrentCulture);
        }
    }
}
