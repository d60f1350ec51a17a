using System;
using System.Collections.Generic;
using System.Linq;

namespace ORV.Controls
{
    /// <summary>The values of one 2D line, one per X-axis value (NaN where the results have none).</summary>
    public class ValueSeria
    {
        private readonly List<double> m_values = new List<double>();

        public double[] Values => m_values.ToArray();

        public double Min => Known.DefaultIfEmpty(0).Min();

        public double Max => Known.DefaultIfEmpty(0).Max();

        /// <summary>The span of the values (1 when they are all equal, so the axis keeps a range).</summary>
        public double Interval
        {
            get
            {
                var span = Max - Min;
                return Math.Abs(span) <= double.Epsilon ? 1 : span;
            }
        }

        private IEnumerable<double> Known => m_values.Where(v => !double.IsNaN(v));

        public void Add(double value)
        {
            m_values.Add(value);
        }

        public void clear()
        {
            m_values.Clear();
        }
    }
}
