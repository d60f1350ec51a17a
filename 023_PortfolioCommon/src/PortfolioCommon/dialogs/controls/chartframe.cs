/*
 * Supplies data for performance chart lines drawn with ZedGraph. TPerformanceExtracter reads one
 * value per bar through a getter over a window of bars, returning either the minimum and maximum
 * or the list of values. UpdatePointList exposes a cache of points to ZedGraph through IPointList,
 * and subclasses fill that cache in Update. PerformanceLineBase adds the performance source, a
 * shared time axis and a visible window (From, Length). HorizLine fills its cache with one fixed
 * value at each time-axis point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZedGraph;
using PMAdapterInterface.portfolio;


namespace PortfolioCommon.dialogs.controls
{
    /// <summary>Reads one value (closed equity, open profit, ...) of a bar's performance.</summary>
    public delegate double TPerformanceGetter(PortfolioBarPerformance _performance);

    internal static class TPerformanceExtracter
    {
        /// <summary>
        /// Clamps the window before reading. With Count 10, from_idx 12 and count 0, the window
        /// becomes bar 9 alone; with from_idx 7 and count 5, it becomes bars 7–9. When no bar is
        /// read, for example on an empty performance, min stays double.MaxValue and max stays
        /// double.MinValue.
        /// </summary>
        public static void CalcMinMax(IPortfolioBarPerformance performance, TPerformanceGetter getter, int from_idx, int count, out double min_val, out double max_val)
        {
            min_val = double.MaxValue;
            max_val = double.MinValue;

            if (from_idx >= performance.Count)
            {
                from_idx = performance.Count - 1;
            }

            if (( count <= 0) || ((performance.Count - from_idx) < count))
            {
                count = performance.Count - from_idx;
            }

            // Skip and Take stop quietly at the end of the sequence, and the getter runs once for
            // each bar read.
            foreach (double v in performance.Skip(from_idx).Take(count).Select(pf => (double)getter(pf)))
            {

                double val = (double) v;

                if (val > max_val) max_val = val;
                if (val < min_val) min_val = val;
            }
        }

        public static System.Collections.Generic.List<double> ExtractPoints(IPortfolioBarPerformance performance, TPerformanceGetter  getter, int from_idx, int count)
        {
            // Only a non-positive count is handled here; Take may still return fewer than count
            // values near the end.
            if (count <= 0) return new List<double>();
            return performance.Skip(from_idx).Take(count).Select(pf => (double)getter(pf)).ToList();
        }

    }
    public abstract class UpdatePointList : IPointList, ICloneable
    {
        protected UpdatePointList()
        {
        }

        /// <summary>
        /// Points handed to ZedGraph; subclasses create and refresh them in Update.
        /// </summary>
        protected System.Collections.Generic.List<PointPair> m_cache = new System.Collections.Generic.List<PointPair>();
        /// <summary>
        /// In HorizLine, returns true when the cache grew and false when it only overwrote existing
        /// points.
        /// </summary>
        public abstract Boolean Update(int idx, int to_idx);

        public PointPair this[int index]
        {
            get
            {
                // An out-of-range index gives a default-constructed PointPair instead of throwing.
                if ((index < 0) || (index >= this.m_cache.Count))
                    return new PointPair();
                return this.m_cache[index];
            }
        }
        public double GetValue(int index)
        {
            // Out-of-range indexes yield NaN rather than an exception.
            if ((index < 0) || (index >= m_cache.Count))
                return double.NaN;
            return m_cache[index].Y;
        }
        public int Count
        {
            get { return m_cache.Count; }
        }
        public abstract Object Clone();
    }

    public abstract class PerformanceLineBase : UpdatePointList
    {
        #region ABSTRACT
        #endregion ABSTRACT
        /// <summary>
        /// Widens min and max in place so that they include this line's values.
        /// </summary>
        public abstract void UpdateMinMax(ref double min, ref double max);
        #region Inplement

        protected IPortfolioBarPerformance performance;
        protected System.Collections.Generic.IList<double> time_line;

        public PerformanceLineBase(IPortfolioBarPerformance _performance, System.Collections.Generic.IList<double> _time_line)
        {
            this.time_line = _time_line;
            this.performance = _performance;
            _from = 0;
        }

        protected int _from;
        protected int _length;

        /// <summary>
        /// Makes the window cover the whole cache.
        /// </summary>
        public void ResetViewPortion()
        {
            _from = 0;
            _length = Count;
        }
        public int From
        {
            get { return _from; }
            set { _from = value; }
        }
        /// <summary>
        /// Clamped against From, so set From first. With Count 100 and From 90, a Length of 20
        /// becomes 10, and a Length of 0 becomes 1 whenever Count &gt; 0.
        /// </summary>
        public int Length
        {
            get { return _length; }
            set
            {
                _length = value;
                int remains = Count - _from;
                if (_length > remains) _length = remains;
                if (0 == _length) _length = (this.Count > 0) ? 1 : 0;
            }
        }
        #endregion Inplement
    }

    internal class HorizLine : PerformanceLineBase
    {
        public HorizLine(IPortfolioBarPerformance _performance, double _fixed_value, System.Collections.Generic.IList<double> time_line)
            : base(_performance, time_line)
        {
            this.fixed_value = _fixed_value;
        }
        private double fixed_value;
        public double FixedValue
        {
            get { return this.fixed_value; }
            set { this.fixed_value = value; }
        }

        /// <summary>
        /// Only the fixed value counts, because every point of this line has it.
        /// </summary>
        public override void UpdateMinMax(ref double min, ref double max)
        {
            if (this.fixed_value < min)
            {
                min = this.fixed_value;
            }
            if (this.fixed_value > max)
            {
                max = this.fixed_value;
            }
        }
        /// <summary>
        /// Writes the fixed value at each index in [start, to_idx), appending when the index equals
        /// the cache size. An empty cache is always filled from 0, so no gap is left. For example,
        /// Update(5, 8) on an empty cache appends points 0–7 and returns true; Update(3, 8) on
        /// those 8 points then overwrites 3–7 and returns false. time_line needs at least to_idx
        /// entries.
        /// </summary>
        public override Boolean Update(int from_idx, int to_idx)
        {
            Boolean expanded = false;
            int start = from_idx;

            if (this.Count == 0) start = 0;

            for (int i = start; i < to_idx; ++i)
            {
                if (i == m_cache.Count)
                {
                    m_cache.Add(new ZedGraph.PointPair(time_line[i], this.fixed_value));
                    expanded = true;
                }
                else
                {
                    m_cache[i] = new ZedGraph.PointPair(time_line[i], this.fixed_value);
                }
            }
            return expanded;
        }
        public override object Clone()
        {
            // The copy shares performance and time_line but starts with an empty cache, so its
            // points reappear only after its next Update.
            return new HorizLine(this.performance, this.fixed_value, this.time_line);
        }
    }
}
