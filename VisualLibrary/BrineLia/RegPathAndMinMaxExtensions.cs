using System;
using System.Collections.Generic;

namespace BrineLia
{
    /// <summary>The registry helpers in the form 035 calls them: on the sub-path under the product key.</summary>
    public static class RegPathExtensions
    {
        public static bool ReadRegistryString(this string subPath, string name, ref string value, string defaultValue = null)
        {
            return RegHelpers.ReadRegistryString(subPath, name, ref value, defaultValue);
        }

        public static bool SaveRegistryString(this string subPath, string name, string value)
        {
            return RegHelpers.SaveRegistryString(subPath, name, value);
        }
    }

    public static class MinMaxExtension
    {
        /// <summary>The least and greatest selected value; false (and NaN) for an empty sequence.</summary>
        public static bool MinMax<T>(this IEnumerable<T> source, Func<T, double> selector, out double min, out double max)
        {
            min = double.NaN;
            max = double.NaN;
            bool any = false;
            foreach (var item in source)
            {
                var v = selector(item);
                if (!any || v < min) min = v;
                if (!any || v > max) max = v;
                any = true;
            }
            return any;
        }
    }
}
