/*
 * Turns a Point array into text with one point per line for WPF bindings; any value that is not a
 * Point[] yields an empty string, and converting back is not supported.
 */
using System;
using System.Text;
using System.Windows.Data;
using System.Windows;

namespace WPFGraph.Converters
{
    public class PointArrayToString : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var barray = value as Point[];
            if (barray == null)
                return string.Empty;

            var sb = new StringBuilder();

            foreach (var item in barray)
            {
                // AppendLine adds a newline after every point, the last one included.
                sb.AppendLine(item.ToString());
            }

            // This returns the built text as a string.
            return sb.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
