/*
 * Serves as a one-way WPF binding converter: it parses the bound value's string form as an
 * ETypeOrderColumn and returns the display name that Utils.ToResourceName gives for that column.
 */
using FTOProxy.EnumsType;
using FTOProxy.Helper;
using FTOProxy.Properties;
using System;
using System.Windows.Data;

namespace FTOProxy.Converters
{
    public class ETypeOrderColumnToNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ETypeOrderColumn eTypeOrderColumn;
            // Enum.TryParse accepts a member name or a numeric string. Any other text throws
            // rather than falling back, and a null value throws at ToString.
            if (Enum.TryParse<ETypeOrderColumn>(value.ToString(), out eTypeOrderColumn))
            {
                return Utils.ToResourceName(eTypeOrderColumn);
            }
            throw new InvalidCastException(string.Format("Invalid cast value: {0}", value));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting a display name back to a column is not supported, so bindings must be
            // one-way.
            throw new NotSupportedException();
        }
    }
}
