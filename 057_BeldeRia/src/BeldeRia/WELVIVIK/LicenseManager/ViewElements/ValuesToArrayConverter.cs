using System;
using System.Globalization;
using System.Windows.Data;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewElements
{
    /// <summary>
    /// Hands a MultiBinding's values on as one object[]: the window and the licence that
    /// <see cref="ViewModel.LicenseManagerVM.UnsubscribeCommand"/> takes.
    /// </summary>
    public class ValuesToArrayConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.Clone();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
