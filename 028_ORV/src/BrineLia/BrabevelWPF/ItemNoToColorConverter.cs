/*
 * Maps an integer item number to a brush whose colour lies between ColorFrom and ColorTo,
 * according to where the item sits in the FirstItemNo..LastItemNo range. The four static
 * properties are shared by every instance and every binding, so they must be set before any
 * conversion runs. Convert uses GetTransitionalColor2. In GetTransitionalColor every channel
 * instead rises from the smaller of the two endpoints, so swapping ColorFrom and ColorTo gives the
 * same colours there.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace BrineLia.BrabevelWPF
{
    public class ItemNoToColorConverter : IValueConverter
    {
        public static Color ColorFrom { get; set; }
        public static Color ColorTo { get; set; }
        public static int FirstItemNo { get; set; }
        public static int LastItemNo { get; set; }

        public object Convert(object value,
        Type targetType, object parameter, CultureInfo culture)
        {
            // The bound value must be a boxed int; any other type throws InvalidCastException.
            int nValue = (int)value;
            return new SolidColorBrush(GetTransitionalColor2(nValue));
        }

        public static Color GetTransitionalColor(int nValue)
        {
            // ko is the item's offset from FirstItemNo over the number of items; for items 0..9,
            // item 5 gives 5 / 10 = 0.5.
            double ko = (double)(nValue - FirstItemNo) / (double)(LastItemNo - FirstItemNo + 1);
            // Red is only a starting value for the local struct; all four channels are overwritten
            // below.
            Color trColor = Colors.Red;

            int deltaA = Math.Abs(ItemNoToColorConverter.ColorFrom.A - ItemNoToColorConverter.ColorTo.A);
            // The channel starts at the smaller endpoint and rises by delta times ko, whichever
            // colour is From.
            trColor.A = ItemNoToColorConverter.ColorFrom.A < ItemNoToColorConverter.ColorTo.A ?
                        ItemNoToColorConverter.ColorFrom.A : ItemNoToColorConverter.ColorTo.A;
            trColor.A += (byte)(deltaA * ko);

            int deltaR = Math.Abs(ItemNoToColorConverter.ColorFrom.R - ItemNoToColorConverter.ColorTo.R);
            trColor.R = ItemNoToColorConverter.ColorFrom.R < ItemNoToColorConverter.ColorTo.R ?
                        ItemNoToColorConverter.ColorFrom.R : ItemNoToColorConverter.ColorTo.R;
            trColor.R += (byte)(deltaR * ko);

            int deltaG = Math.Abs(ItemNoToColorConverter.ColorFrom.G - ItemNoToColorConverter.ColorTo.G);
            trColor.G = ItemNoToColorConverter.ColorFrom.G < ItemNoToColorConverter.ColorTo.G ?
                        ItemNoToColorConverter.ColorFrom.G : ItemNoToColorConverter.ColorTo.G;
            trColor.G += (byte)(deltaG * ko);

            int deltaB = Math.Abs(ItemNoToColorConverter.ColorFrom.B - ItemNoToColorConverter.ColorTo.B);
            trColor.B = ItemNoToColorConverter.ColorFrom.B < ItemNoToColorConverter.ColorTo.B ?
                        ItemNoToColorConverter.ColorFrom.B : ItemNoToColorConverter.ColorTo.B;
            trColor.B += (byte)(deltaB * ko);

            return trColor;

        }

        public static Color GetTransitionalColor2(int nValue)
        {
            // The divisor counts items (Last - First + 1), so the last item gets ko below 1 and
            // never reaches ColorTo exactly. For items 0..9 the last item gives 0.9.
            double ko = (double)(nValue - FirstItemNo) / (double)(LastItemNo - FirstItemNo + 1);
            Color trColor = Colors.Red;

            // Alpha still rises from the smaller endpoint. Red, green and blue below instead move
            // from ColorFrom toward ColorTo.
            int deltaA = Math.Abs(ItemNoToColorConverter.ColorFrom.A - ItemNoToColorConverter.ColorTo.A);
            trColor.A = ItemNoToColorConverter.ColorFrom.A < ItemNoToColorConverter.ColorTo.A ?
                        ItemNoToColorConverter.ColorFrom.A : ItemNoToColorConverter.ColorTo.A;
            trColor.A += (byte)(deltaA * ko);

            int deltaR = Math.Abs(ItemNoToColorConverter.ColorFrom.R - ItemNoToColorConverter.ColorTo.R);
            // Example: with From R = 200, To R = 100 and items 0..9, item 5 gives ko = 0.5 and
            // deltaR = 100, so R = 200 - (byte)50 = 150. The byte cast truncates, so fractional
            // steps always fall toward ColorFrom.
            trColor.R = ItemNoToColorConverter.ColorFrom.R;
            if (ItemNoToColorConverter.ColorFrom.R <= ItemNoToColorConverter.ColorTo.R)
            {
                trColor.R += (byte)(deltaR * ko);
            }
            else
            {
                trColor.R -= (byte)(deltaR * ko);
            }

            int deltaG = Math.Abs(ItemNoToColorConverter.ColorFrom.G - ItemNoToColorConverter.ColorTo.G);
            trColor.G = ItemNoToColorConverter.ColorFrom.G;
            if (ItemNoToColorConverter.ColorFrom.G <= ItemNoToColorConverter.ColorTo.G)
            {
                trColor.G += (byte)(deltaG * ko);
            }
            else
            {
                trColor.G -= (byte)(deltaG * ko);
            }

            int deltaB = Math.Abs(ItemNoToColorConverter.ColorFrom.B - ItemNoToColorConverter.ColorTo.B);
            trColor.B = ItemNoToColorConverter.ColorFrom.B;
            if (ItemNoToColorConverter.ColorFrom.B <= ItemNoToColorConverter.ColorTo.B)
            {
                trColor.B += (byte)(deltaB * ko);
            }
            else
            {
                trColor.B -= (byte)(deltaB * ko);
            }

            return trColor;
        }

        /// <summary>
        /// Only one-way binding works: ConvertBack always throws.
        /// </summary>
        public object ConvertBack(object value,
        Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
