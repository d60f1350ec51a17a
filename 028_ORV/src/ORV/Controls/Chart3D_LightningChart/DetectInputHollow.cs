using System;
using System.Collections.Generic;
using System.Linq;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// Collects the values one column of the 3D grid takes (the Y inputs found with one X input) and
    /// tells whether a value is missing between them: the steps between neighbouring values should
    /// all be the smallest one. The comparison is made on values rounded to 10 significant digits
    /// when the data is to be normalized for this check and is not normalized already. Values may be
    /// added from several threads at once (the 2D chart fills it from Parallel.For).
    /// </summary>
    public class DetectInputHollow
    {
        private readonly bool _round;
        private readonly HashSet<double> _values = new HashSet<double>();

        public DetectInputHollow(bool isNormalizeData, bool isNormalizeDataToDetectHollow)
        {
            _round = isNormalizeDataToDetectHollow && !isNormalizeData;
        }

        public int CountVals => _values.Count;

        public void AddVal(double value)
        {
            double v = _round ? Round(value) : value;
            lock (_values)
                _values.Add(v);
        }

        public bool CheckIsDataContainsHollow()
        {
            if (_values.Count < 3)
                return false;
            var sorted = _values.OrderBy(v => v).ToArray();
            var steps = new double[sorted.Length - 1];
            for (int i = 1; i < sorted.Length; i++)
                steps[i - 1] = sorted[i] - sorted[i - 1];
            double min = steps.Min();
            double tolerance = Math.Abs(min) * 1e-6;
            // A step of two or more smallest steps means a value between was not found.
            return steps.Any(s => s - min > tolerance && s >= 2 * min - tolerance);
        }

        private static double Round(double value)
        {
            if (value == 0 || double.IsNaN(value) || double.IsInfinity(value))
                return value;
            int digits = 10 - (int)Math.Floor(Math.Log10(Math.Abs(value))) - 1;
            if (digits < 0 || digits > 15)
                return value;
            return Math.Round(value, digits);
        }
    }
}
