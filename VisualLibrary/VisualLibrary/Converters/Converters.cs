using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;

namespace VisualLibrary.Converters
{
    /// <summary>
    /// Turns a thickness given in device pixels into WPF units, so that a border stays one pixel wide
    /// whatever the DPI.
    /// </summary>
    public class ThicknessSizeByDPIAwareConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pixel = new DawHelper().PixelSize;
            if (value is Thickness t)
                return new Thickness(t.Left * pixel, t.Top * pixel, t.Right * pixel, t.Bottom * pixel);
            if (value is double d)
                return d * pixel;
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var pixel = new DawHelper().PixelSize;
            if (value is Thickness t)
                return new Thickness(t.Left / pixel, t.Top / pixel, t.Right / pixel, t.Bottom / pixel);
            if (value is double d)
                return d / pixel;
            return value;
        }
    }

    /// <summary>
    /// Shows a number (alone, or leading a text such as "1500 Tick Bar") abbreviated: thousands as K,
    /// millions as M, billions as B ("1.5K Tick Bar").
    /// </summary>
    public class DigitsToAbbreviatedDisplayConverter : IValueConverter
    {
        private static readonly Regex LeadingNumber = new Regex(@"^\s*(\d+(?:\.\d+)?)(.*)$", RegexOptions.Singleline);

        public static string Abbreviate(double number, CultureInfo culture)
        {
            string suffix = string.Empty;
            if (Math.Abs(number) >= 1e9) { number /= 1e9; suffix = "B"; }
            else if (Math.Abs(number) >= 1e6) { number /= 1e6; suffix = "M"; }
            else if (Math.Abs(number) >= 1e3) { number /= 1e3; suffix = "K"; }
            return number.ToString("0.##", culture ?? CultureInfo.CurrentCulture) + suffix;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return string.Empty;
            if (!(value is string))
            {
                try
                {
                    return Abbreviate(System.Convert.ToDouble(value, CultureInfo.InvariantCulture), culture);
                }
                catch (Exception)
                {
                    return value.ToString();
                }
            }
            var text = (string)value;
            var match = LeadingNumber.Match(text);
            if (!match.Success) return text;
            return Abbreviate(double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), culture) + match.Groups[2].Value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A number as text by the parameter: "currency" in the culture's currency format, otherwise with
    /// the decimals the value needs.
    /// </summary>
    public class DigitsFormatViewConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null) return string.Empty;
            double number;
            try
            {
                number = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return value.ToString();
            }
            culture = culture ?? CultureInfo.CurrentCulture;
            if (string.Equals(parameter as string, "currency", StringComparison.OrdinalIgnoreCase))
                return number.ToString("C", culture);
            return number.ToString(BrineLia.StringHelpers.GetStringFormatForValues(number, 0, 10), culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return double.TryParse(value as string, NumberStyles.Any, culture ?? CultureInfo.CurrentCulture, out var d)
                ? d
                : DependencyProperty.UnsetValue;
        }
    }
}
