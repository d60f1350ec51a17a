/*
 * Formats a timeline bin's DateTime as a label. An exact midnight shows the date alone; a bin on
 * the same day as the preceding entry in values[0] shows only the time with milliseconds; anything
 * else shows date and time. A converter parameter of "r" puts these on separate lines instead of
 * separating them with a space.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WPFGraph.ViewElements;
namespace WPFGraph.Converters
{
    public class TimeViewMultiConverter : IMultiValueConverter
    {
        #region Implementation of IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            IEnumerable<DateTime> listDates = values[0] as IEnumerable<DateTime>;
            DateTime dateTimeOfBin = (DateTime)values[1];

            string strDate = dateTimeOfBin.ToShortDateString();
            string strTime = string.Format("{0}.{1}", dateTimeOfBin.ToLongTimeString(), dateTimeOfBin.ToString("fff"));
            bool isOneDay = true;
            bool isExistTime = dateTimeOfBin.Hour != 0 || dateTimeOfBin.Minute != 0 || dateTimeOfBin.Second != 0 || dateTimeOfBin.Millisecond != 0;

            DateTime prevDT = DateTime.MinValue;
            if (listDates != null)
            {
                // The loop stops after the first entry at or past the bin, so isOneDay ends up
                // comparing that entry's day with its predecessor's, and true means the days
                // differ. For ascending times 10:00 and 12:00 of one day, bin 12:00 gives false
                // (time only) and bin 10:00 gives true. A null list leaves it true.
                foreach (DateTime dt in listDates)
                {
                    if (prevDT >= dateTimeOfBin)
                        break;
                    isOneDay = prevDT.ToShortDateString().Equals(dt.ToShortDateString()) == false;
                    prevDT = dt;
                }
            }
            string devide = " ";

            if (parameter != null && parameter.Equals("r"))
                devide = "\r\n";
                

            if (isExistTime)
            {
                
                if (isOneDay == false)
                    return strTime;
                else
                    return string.Format("{0}{2}{1}", strDate, strTime, devide);
            }
            else
                return strDate;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
