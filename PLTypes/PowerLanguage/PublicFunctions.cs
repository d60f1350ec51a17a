using System;
using System.Drawing;

namespace PowerLanguage
{
    /// <summary>The built-in helpers of the study language that the functions call.</summary>
    public static class PublicFunctions
    {
        /// <summary>Prices closer than this are equal.</summary>
        public const double Epsilon = 1e-10;

        public static bool DoubleEquals(double a, double b) { return Math.Abs(a - b) < Epsilon; }
        public static bool DoubleGreater(double a, double b) { return a - b >= Epsilon; }
        public static bool DoubleLess(double a, double b) { return b - a >= Epsilon; }
        public static bool DoubleGreaterEquals(double a, double b) { return !DoubleLess(a, b); }
        public static bool DoubleLessEquals(double a, double b) { return !DoubleGreater(a, b); }

        public static double Max(double a, double b) { return a > b ? a : b; }
        public static double Min(double a, double b) { return a < b ? a : b; }

        public static double Max(double a, params double[] values)
        {
            foreach (double v in values) a = Max(a, v);
            return a;
        }

        public static double Min(double a, params double[] values)
        {
            foreach (double v in values) a = Min(a, v);
            return a;
        }

        public static T Iff<T>(bool condition, T ifTrue, T ifFalse) { return condition ? ifTrue : ifFalse; }
        public static T IffLogic<T>(bool condition, T ifTrue, T ifFalse) { return condition ? ifTrue : ifFalse; }

        /// <summary>Stops the study with a run-time error.</summary>
        public static void RaiseRunTimeError(string message)
        {
            throw new PLException(message);
        }

        public static bool IsDayBased(EResolution type)
        {
            return type >= EResolution.Day && type <= EResolution.Annual;
        }

        public static double Summation(ISeries<double> price, int length) { return Summation(price, length, 0); }

        public static double Summation(ISeries<double> price, int length, int barsAgo)
        {
            double sum = 0;
            for (int i = 0; i < length; i++) sum += price[barsAgo + i];
            return sum;
        }

        /// <summary>Sums price over the bars of length where the condition holds.</summary>
        public static double SummationIf(ISeries<bool> condition, ISeries<double> price, int length)
        {
            double sum = 0;
            for (int i = 0; i < length; i++)
                if (condition[i]) sum += price[i];
            return sum;
        }

        public static double Average(ISeries<double> price, int length) { return Average(price, length, 0); }

        public static double Average(ISeries<double> price, int length, int barsAgo)
        {
            return length > 0 ? Summation(price, length, barsAgo) / length : 0;
        }

        public static double Highest(ISeries<double> price, int length)
        {
            int idx = 0;
            return ExtremeHigh(price, length, ref idx);
        }

        public static double Lowest(ISeries<double> price, int length)
        {
            int idx = 0;
            return ExtremeLow(price, length, ref idx);
        }

        /// <summary>The highest value of the last length bars, and in barsAgo the most recent bar holding it.</summary>
        public static double ExtremeHigh(ISeries<double> price, int length, ref int barsAgo)
        {
            double best = price[0];
            barsAgo = 0;
            for (int i = 1; i < length; i++)
                if (price[i] > best) { best = price[i]; barsAgo = i; }
            return best;
        }

        public static double ExtremeLow(ISeries<double> price, int length, ref int barsAgo)
        {
            double best = price[0];
            barsAgo = 0;
            for (int i = 1; i < length; i++)
                if (price[i] < best) { best = price[i]; barsAgo = i; }
            return best;
        }

        /// <summary>
        /// Finds the instance-th pivot high within the last length bars: a bar whose price is above
        /// the leftStrength older bars and not below the rightStrength newer ones. Returns its price
        /// and sets barsAgo to it, or returns -1 with barsAgo -1 when there is none.
        /// </summary>
        public static double PivotHigh(IStudy study, ISeries<double> price, int length, int leftStrength, int rightStrength, int instance, ref int barsAgo)
        {
            return pivot(price, length, leftStrength, rightStrength, instance, ref barsAgo, 1);
        }

        public static double PivotLow(IStudy study, ISeries<double> price, int length, int leftStrength, int rightStrength, int instance, ref int barsAgo)
        {
            return pivot(price, length, leftStrength, rightStrength, instance, ref barsAgo, -1);
        }

        private static double pivot(ISeries<double> price, int length, int left, int right, int instance, ref int barsAgo, int sign)
        {
            int found = 0;
            for (int bar = right; bar + left < length; bar++)
            {
                double candidate = sign * price[bar];
                bool isPivot = true;
                for (int i = 1; isPivot && i <= left; i++)
                    isPivot = candidate > sign * price[bar + i];
                for (int i = 1; isPivot && i <= right; i++)
                    isPivot = candidate >= sign * price[bar - i];
                if (isPivot && ++found == instance)
                {
                    barsAgo = bar;
                    return price[bar];
                }
            }
            barsAgo = -1;
            return -1;
        }

        /// <summary>The true range of each bar: its range widened to the close of the bar before.</summary>
        public static ISeries<double> TrueRangeSeries(IStudy study) { return TrueRangeSeries(study, 0); }

        public static ISeries<double> TrueRangeSeries(IStudy study, int barsAgo) { return TrueRangeSeries(study, barsAgo, 1); }

        public static ISeries<double> TrueRangeSeries(IStudy study, int barsAgo, int dataStream)
        {
            IInstrument bars = study.BarsOfData(dataStream);
            return new Lambda<double>(i =>
            {
                int b = barsAgo + i;
                double prevClose = bars.Close[b + 1];
                return Max(bars.High[b], prevClose) - Min(bars.Low[b], prevClose);
            });
        }

        /// <summary>Standard deviation of the first size values: dataType 1 of the population, else of a sample.</summary>
        public static double StandardDeviationCustom(double[] values, int size, int dataType)
        {
            return stddev(i => values[i], size, dataType);
        }

        public static double StandardDeviationCustom(ISeries<double> price, int length, int dataType)
        {
            return stddev(i => price[i], length, dataType);
        }

        private static double stddev(Func<int, double> value, int size, int dataType)
        {
            int divisor = dataType == 1 ? size : size - 1;
            if (size <= 0 || divisor <= 0) return 0;
            double mean = 0;
            for (int i = 0; i < size; i++) mean += value(i);
            mean /= size;
            double sum = 0;
            for (int i = 0; i < size; i++) sum += (value(i) - mean) * (value(i) - mean);
            return Math.Sqrt(sum / divisor);
        }

        /// <summary>Standard error of the least-squares line through the last length bars.</summary>
        public static double StandardError(ISeries<double> price, int length)
        {
            if (length < 3) return 0;
            double sx = 0, sy = 0, sxx = 0, sxy = 0;
            for (int x = 0; x < length; x++)
            {
                double y = price[x];
                sx += x; sy += y; sxx += x * x; sxy += x * y;
            }
            double slope = (length * sxy - sx * sy) / (length * sxx - sx * sx);
            double intercept = (sy - slope * sx) / length;
            double sse = 0;
            for (int x = 0; x < length; x++)
            {
                double e = price[x] - (intercept + slope * x);
                sse += e * e;
            }
            return Math.Sqrt(sse / (length - 2));
        }

        /// <summary>
        /// Turns the profit of each period into its return on the equity the period started with:
        /// initial capital plus the profit of the periods before.
        /// </summary>
        public static void CummRatio(double[] profits, double[] returns, int size, double initialCapital)
        {
            double equity = initialCapital;
            for (int i = 0; i < size; i++)
            {
                returns[i] = equity != 0 ? profits[i] / equity : 0;
                equity += profits[i];
            }
        }

        /// <summary>The colour at value between min (fromColor) and max (toColor).</summary>
        public static Color GradientColor(double value, double min, double max, Color fromColor, Color toColor)
        {
            double t = max > min ? (value - min) / (max - min) : 0;
            t = Math.Max(0, Math.Min(1, t));
            Func<int, int, int> mix = (a, b) => (int)Math.Round(a + (b - a) * t);
            return Color.FromArgb(mix(fromColor.R, toColor.R), mix(fromColor.G, toColor.G), mix(fromColor.B, toColor.B));
        }
    }

    /// <summary>A run-time error of a study.</summary>
    public class PLException : Exception
    {
        public PLException(string message) : base(message) { }
    }
}
