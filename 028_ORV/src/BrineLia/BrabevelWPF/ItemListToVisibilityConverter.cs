/*
 * Shows or hides an element depending on whether an item is the last element of a list. The
 * converter parameter can swap the two Visibility values. Convert resets the pair through SetValue
 * on every call before it may swap them through InvertValue, so a subclass can override either
 * method to choose other values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace BrineLia.BrabevelWPF
{
    public class ItemListToVisibilityConverter : IMultiValueConverter
    {
        protected virtual void SetValue()
        {
            False = Visibility.Hidden;
            True = Visibility.Visible;
        }

        /// <summary>
        /// Устанавливает значения конвертора для режима инвертированной видимости.
        /// </summary>
        protected virtual void InvertValue()
        {
            False = Visibility.Visible;
            True = Visibility.Hidden;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
      {
        SetValue();
        // A parameter such as the string "False" swaps the pair. A parameter that System.Convert
        // cannot read as a Boolean throws.
        if (parameter != null && !System.Convert.ToBoolean(parameter))
        {
          InvertValue();
        }
        // Первым передаётся измеряемый список, а следующим передаётся индекс и число
        if (values.Length >= 2)
        {
          // A list of value types does not cast to IEnumerable<object>. Such a list, like null, an
          // empty list or fewer than two values, falls through to the True value.
          IEnumerable<object> tmp = values[0] as IEnumerable<object>;
          if ((tmp != null) && tmp.Any())
          {
            // Because both operands are typed object, == compares references, not Equals.
            return (tmp.Last() == values[1]) ? True : False;
          }
        }

        return True;
      }

      protected Visibility False { get; set; }
      protected Visibility True { get; set; }

      public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
      {
            throw new NotSupportedException();
      }
    }
}
