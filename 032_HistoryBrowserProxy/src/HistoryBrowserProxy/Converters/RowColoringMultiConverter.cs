/*
 * Builds a row color from a bound color and a row index. The first value gives the base color, or
 * white if it is neither a Color nor a SolidColorBrush. An odd index moves each RGB channel 20
 * toward the middle of the range, so rows alternate in shade. A true parameter returns a
 * SolidColorBrush instead of a Color.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace HistoryBrowserProxy.Converters
{
    /// <summary>
    /// MultiBind converter to contain 2 SolidColorBrushes + Index.
    /// </summary>
    public class RowColoringMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Amount added to or taken from each RGB channel of odd rows; alpha is never changed.
        /// </summary>
        private byte countChange = 20;

        /// <summary>
        /// Рассчитать цвет записи
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool IsEvent = false;
            bool IsDataBind = false;
            Color c = Colors.White;
            if (
                values.Length > 0
                && values[0] is Color || values[0] is SolidColorBrush)
            {
                c = values[0] is Color ? (Color)values[0] : ((SolidColorBrush)values[0]).Color;
            }
            if (values.Length > 1 && values[1] is int)
            {
                // Rows 1, 3, 5 are shifted; even rows and a missing or non-int index keep the base
                // color.
                IsEvent = (int)values[1] % 2 != 0;
            }
            // The parameter goes through Convert.ToBoolean, so the string "True" as well as a bool
            // true gives a brush.
            if (parameter != null && System.Convert.ToBoolean(parameter))
            {
                IsDataBind = true;
            }
            if (IsEvent)
            {
                c = Color.FromArgb(
                    c.A,
                    getByte(c.R),
                    getByte(c.G),
                    getByte(c.B)
                    );
            }
            return IsDataBind ? (object)new SolidColorBrush(c) : c;
        }



        /// <summary>
        /// Изменить цвет байта
        /// </summary>
        /// <param name="b"></param>
        /// <returns></returns>
        private byte getByte(byte b)
        {
            return getByte(b, countChange);
        }

        /// <summary>
        /// Получить немного другой цвет
        /// </summary>
        /// <param name="b">базовый</param>
        /// <param name="countChange">разница</param>
        /// <returns></returns>
        public static byte getByte(byte b, byte countChange)
        {
            // Bright channels darken and dark ones lighten: 200 becomes 180 and 40 becomes 60; for
            // countChange up to 128 the result stays within 0 to 255.
            return (byte)(b > 127 ? b - countChange : b + countChange);
        }


        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
