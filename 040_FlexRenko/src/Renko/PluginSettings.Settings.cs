/*
 * Holds the plugin's default parameter values and the mapping between enum values, combo positions
 * and display names. Display names come from DictLocalizeNames, which the settings panel fills
 * with localized text; any name not yet added falls back to a fixed English string. FormatParams
 * and the panel use these defaults when the parameter store has no value for a key.
 */
using System;
using System.Collections.Generic;

using CustomResolutionsTypes;

namespace Renko
{
    static class DefaultSettings
    {
        public static string[] Inputs
        {
            get
            {
                // A new array is built on each read, so names added to the dictionary later are
                // picked up; position 0 is Close and position 1 is OHLC.
                string[] inputs =
                {
                    DefaultSettings.DictLocalizeNames.ContainsKey("Close") ? DefaultSettings.DictLocalizeNames["Close"] : "Close",
                    DefaultSettings.DictLocalizeNames.ContainsKey("OHLC")  ? DefaultSettings.DictLocalizeNames["OHLC"]  : "OHLC"
                };
                return inputs;
            }
        }

        /// <summary>
        /// Shared by every caller and never cleared; its keys are the English names that also serve
        /// as fallbacks.
        /// </summary>
        public static Dictionary<string, string> DictLocalizeNames = new Dictionary<string, string>();

        public static int InputType2Index(EInputType _val)
        {
            switch (_val)
            {
                case EInputType.Close:
                return 0;
            }
            // Every value other than Close maps to index 1.
            return 1;
        }

        public static EInputType Index2InputType(int _idx)
        {
            EInputType type = EInputType.Close;
            switch (_idx)
            {
                case 0:  // Close
                    type = EInputType.Close;
                    break;
                // Any index other than 0, including -1 for no selection, maps to OHLC.
                default:
                    type = EInputType.OHLC;
                    break;
            }
            return type;
        }

        public static string GetBoxSizeTypesName(EBoxSizeType type)
        {
            switch (type)
            {
                case EBoxSizeType.FixedPrice:
                return DefaultSettings.DictLocalizeNames.ContainsKey("FixedPrice") ? DefaultSettings.DictLocalizeNames["FixedPrice"] : "Fixed Price";
                case EBoxSizeType.Percent:
                return DefaultSettings.DictLocalizeNames.ContainsKey("Percent") ? DefaultSettings.DictLocalizeNames["Percent"] : "Percent";
                case EBoxSizeType.Points:
                return DefaultSettings.DictLocalizeNames.ContainsKey("Points") ? DefaultSettings.DictLocalizeNames["Points"] : "Points";
                default:
                break;
            }
            // Unknown, or any other value, gets an empty name, which the panel's combo never
            // contains.
            return "";
        }

        public static List<T> GetEnumsList<T>()
        {
            List<T> values = new List<T>();
            Type type = typeof(T);

            // A non-enum type gives an empty list instead of throwing.
            if (type.IsEnum)
            {
                foreach (var value in Enum.GetValues(type))
                {
                    values.Add((T)value);
                }
            }

            return values;
        }

        public static double BoxSize { get { return 1.0; } }
        public static double TrendOffset { get { return 0.0; } }
        public static double ReversalOffset { get { return 0.0; } }

        /// <summary>
        /// Lower and upper box size bounds for the Points and Percent types.
        /// </summary>
        public static double MinPoints { get { return 1.0; } }
        public static double MaxPoints { get { return 10000000000.0; } }

        public static double MinPercent { get { return 0.01; } }
        public static double MaxPercent { get { return 1000000.0; } }

        public static EBoxSizeType BoxSizeType { get { return EBoxSizeType.Points; } }

        public static EInputType InputType { get { return EInputType.Close; } }
        public static bool ShowWick { get { return false; } }
        /// <summary>
        /// Phantom bars default to on, which leaves the real-price-only trend option disabled in a
        /// new panel.
        /// </summary>
        public static bool ShowPhantomBars { get { return true; } }
        public static bool ShowRealOpen { get { return false; } }
        public static bool NewBarWhenExceeded { get { return false; } }
        public static bool ShowTrendRealPriceOnly { get { return false; } }
    }
}
