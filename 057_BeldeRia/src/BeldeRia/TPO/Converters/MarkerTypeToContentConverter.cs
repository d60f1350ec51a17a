/*
 * One-way WPF converter that turns a MarkerType into path markup for a small arrow or chevron
 * shape. Any other value yields an empty string. ConvertBack throws, so it suits only one-way
 * bindings.
 */
using System;
using System.Windows;
using System.Windows.Data;
using BeldeRia.TPO.Enums;

namespace BeldeRia.TPO.Converters
{
    public class MarkerTypeToContentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string ret = "";
            // A null or non-MarkerType value skips the switch and returns "".
            if (value is MarkerType)
            {
                switch ((MarkerType)value)
                {
                    case MarkerType.LeftArrow:
                        // Shapes lie in a 5-by-9 box. Each right-hand string mirrors its left-hand
                        // one by x → 5−x, for example M0,0 V9 L5,5 becomes M5,0 V9 L0,5.
                        ret = "M0,0 V9 L5,5Z";
                        break;
                    case MarkerType.LeftChevron:
                        ret = "M0,0 L5,5 L0,9 V7 L3,5 L0,2 V0Z";
                        break;
                    case MarkerType.RightArrow:
                        ret = "M5,0 V9 L0,5Z";
                        break;
                    case MarkerType.RightChevron:
                        ret = "M5,0 L0,5 L5,9 V7 L2,5 L5,2 V0Z";
                        break;
                    
                    default:
                        break;
                }
            }

            return ret;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
