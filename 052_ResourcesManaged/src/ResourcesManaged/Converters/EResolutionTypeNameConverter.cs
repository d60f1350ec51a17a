/*
 * A one-way WPF binding converter turns an EResolution value into a display label. Most labels
 * repeat the member name, a few differ, and ConvertBack always throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace ResourcesManaged.Converters
{
    public class EResolutionTypeNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any input that is not an EResolution, null included, raises InvalidCastException
            // instead of a fallback label.
            if (value is EResolution)
            {
                switch ((EResolution)value)
                {
                    case EResolution.Tick: return "Tick";
                    // Volume is shown as "Contract", and OrigPoints as "Point(original)" next to
                    // plain "Point".
                    case EResolution.Volume: return "Contract";
                    case EResolution.Points: return "Point";
                    case EResolution.OrigPoints: return "Point(original)";
                    case EResolution.Change: return "Change";
                    case EResolution.Second: return "Second";
                    case EResolution.Minute: return "Minute";
                    case EResolution.Hour: return "Hour";
                    case EResolution.Day: return "Day";
                    case EResolution.Week: return "Week";
                    case EResolution.Month: return "Month";
                    case EResolution.Quarter: return "Quarter";
                    case EResolution.Year: return "Year";
                    // Members without a case show their own identifier.
                    default: return ((EResolution)value).ToString();
                }
            }
            else
                throw new InvalidCastException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // There is no reverse mapping, so a two-way binding throws here.
            throw new ArgumentException();
        }
    }
}
