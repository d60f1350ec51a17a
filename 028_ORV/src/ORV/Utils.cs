using System;
using System.Linq;
using System.Runtime.InteropServices;
using ORV.OResultData;

namespace ORV
{
    /// <summary>Helpers of the report viewer that several of its classes share.</summary>
    public static class Utils
    {
        /// <summary>Releases a COM object; a null or managed object is left alone.</summary>
        public static void ReleaseComRef(object o)
        {
            if (o != null && Marshal.IsComObject(o))
                Marshal.ReleaseComObject(o);
        }

        /// <summary>The text of a digit format in the column settings: Auto, currency, percent, or the number of decimals.</summary>
        public static string ToFormatViewValue(BrineLia.EDigitFormatType value)
        {
            switch (value)
            {
                case BrineLia.EDigitFormatType.Auto: return Properties.Resources.DigitFormat_Auto;
                case BrineLia.EDigitFormatType.Currency: return Properties.Resources.DigitFormat_Curency;
                case BrineLia.EDigitFormatType.Percent: return Properties.Resources.DigitFormat_Percent;
                default: return ((int)value - (int)BrineLia.EDigitFormatType.D0).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        /// <summary>A digit format as it is kept in the registry (its name).</summary>
        public static string ToRegValue(BrineLia.EDigitFormatType value)
        {
            return value.ToString();
        }

        public static bool FromRegValue(string value, out BrineLia.EDigitFormatType result)
        {
            return Enum.TryParse(value, out result) && Enum.IsDefined(typeof(BrineLia.EDigitFormatType), result);
        }

        /// <summary>A new temporary file (.tmp, which the viewer opens as a results file).</summary>
        public static string TempFileName => System.IO.Path.GetTempFileName();

        /// <summary>Shows a tool bar's overflow button only when some items overflow.</summary>
        public static void _overflow_check(object sender)
        {
            if (sender is System.Windows.Controls.ToolBar toolBar &&
                toolBar.Template.FindName("OverflowGrid", toolBar) is System.Windows.FrameworkElement overflowGrid)
            {
                overflowGrid.Visibility = toolBar.HasOverflowItems ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// The table's column names: the functions first, then the inputs by signal, in the column
        /// order of Value and Input; indexCols keeps only those columns, in ascending order.
        /// </summary>
        public static void ExtractHeaders(IORData data, out string[] headers, int[] indexCols = null)
        {
            var all = data.FuncNames.Concat(data.SingnalInputNames).ToArray();
            headers = indexCols == null ? all : all.Where((h, i) => indexCols.Contains(i)).ToArray();
        }
    }
}

namespace ORV.Helper
{
    public static class StringParseExtensions
    {
        /// <summary>A number written with "." or with the current culture's decimal separator.</summary>
        public static bool TryParseDoubleCustom(this string s, out double value)
        {
            return double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value)
                || double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.CurrentCulture, out value);
        }
    }
}
