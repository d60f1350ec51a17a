/*
 * Multi-value binding converter that joins two doubles into a WPF Point and splits a Point back
 * into its X and Y, in that same order.
 */
using System.Windows.Data;
using System;
using System.Windows;

namespace WPFGraph.Converters
{
    public class CoordinatesToPointConverter : IMultiValueConverter
    {
        #region IMultiValueConverter implementation

        public object Convert (object[] values, Type targetType, object parameter,
                        System.Globalization.CultureInfo culture)
        {
            // Each value must be a boxed double. An int, a null or fewer than two values makes the
            // cast or the index throw.
            double x = (double)values[0];
            double y = (double)values[1];
            return new Point (x, y);
        }

        public object[] ConvertBack (object value, Type[] targetTypes, object parameter,
                                System.Globalization.CultureInfo culture)
        {
            Point thep = (Point)value;
            return new object[] { thep.X, thep.Y };
        }

        #endregion
    }
}
