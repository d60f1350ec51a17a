using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace BrineLia
{
    /// <summary>Number and date formats for display.</summary>
    public static class StringHelpers
    {
        private const int MaxDecimals = 15;

        /// <summary>The number of decimal places the value needs (trailing zeros dropped), at most 15.</summary>
        public static int GetStringFormatDoubleCountForValue(this double value)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) return 0;
            var text = Math.Round(Math.Abs(value), MaxDecimals).ToString("0.###############", CultureInfo.InvariantCulture);
            var dot = text.IndexOf('.');
            return dot < 0 ? 0 : text.Length - dot - 1;
        }

        /// <summary>
        /// The number of decimal places that shows every value: the largest count among them, limited
        /// to maxCount when given; zeros are skipped when asked.
        /// </summary>
        public static int GetOptimizeStringFormatDoubleCountForValues(IEnumerable<double> values, bool isSkipZero = false,
            int? maxCount = null, bool isSkipNaN = false)
        {
            var count = 0;
            foreach (var v in values ?? Enumerable.Empty<double>())
            {
                if (isSkipZero && v == 0) continue;
                if (isSkipNaN && (double.IsNaN(v) || double.IsInfinity(v))) continue;
                count = Math.Max(count, v.GetStringFormatDoubleCountForValue());
            }
            return maxCount.HasValue ? Math.Min(count, maxCount.Value) : count;
        }

        /// <summary>A numeric format string ("F" + decimals) for the value, with decimals between min and max.</summary>
        public static string GetStringFormatForValues(this double value, int minDecimals = 0, int maxDecimals = MaxDecimals)
        {
            var count = Math.Max(minDecimals, Math.Min(maxDecimals, value.GetStringFormatDoubleCountForValue()));
            return "F" + count.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The value as text with at least minDecimals and at most maxDecimals decimal places; a value smaller
        /// than one shows at least minSignificant significant digits. Group separators and trailing-zero
        /// trimming (down to minDecimals) are optional.
        /// </summary>
        public static string GetStringViewFormatValue(this double value, int minDecimals = 2, int maxDecimals = 9,
            int minSignificant = 2, bool isTrimZeros = true, bool isGroupSeparator = false)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) return value.ToString(CultureInfo.CurrentCulture);
            var decimals = Math.Max(minDecimals, Math.Min(maxDecimals, value.GetStringFormatDoubleCountForValue()));
            var abs = Math.Abs(value);
            if (abs > 0 && abs < 1)
            {
                var leadingZeros = (int)Math.Floor(-Math.Log10(abs));
                decimals = Math.Min(maxDecimals, Math.Max(decimals, leadingZeros + minSignificant));
            }
            var format = (isGroupSeparator ? "#,0." : "0.") + new string('0', minDecimals) +
                         new string(isTrimZeros ? '#' : '0', Math.Max(0, decimals - minDecimals));
            return value.ToString(format.TrimEnd('.'), CultureInfo.CurrentCulture);
        }

        public static string GetStringViewFormatValue(this float value, int minDecimals = 2)
        {
            return ((double)value).GetStringViewFormatValue(minDecimals);
        }

        public static string GetStringViewFormatValue(this decimal value, int minDecimals = 2)
        {
            return ((double)value).GetStringViewFormatValue(minDecimals);
        }

        /// <summary>A date in the short date format, with the time when it has one.</summary>
        public static string GetDateTimeFormat(this DateTime value)
        {
            return value.TimeOfDay == TimeSpan.Zero
                ? value.ToString("d", CultureInfo.CurrentCulture)
                : value.ToString("g", CultureInfo.CurrentCulture);
        }
    }
}
