using System;
using System.Collections.Generic;
using System.Linq;
using OxyPlot.Axes;
using PMAdapterInterface.portfolio;
using PortfolioCommon.dialogs.controls;

namespace DormeMex.ViewModel.Chart2D
{
    /// <summary>
    /// The performance graph's data: the portfolio's bar performance read into one time line
    /// (OxyPlot date values) and one point list per performance value, in a fixed order that
    /// gives each line its series and Y axis index.
    /// </summary>
    public class LinesContainer
    {
        private IPortfolioBarPerformance _performance;
        private readonly List<double> _time_line = new List<double>();
        private readonly List<KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase>> _lines =
            new List<KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase>>();

        public PerformanceLines Style { get; set; }

        public IList<KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase>> AllLines { get { return _lines; } }

        public IList<double> TimeLine { get { return _time_line; } }

        public bool Empty { get { return _lines.Count == 0; } }

        public double MinTime { get { return _time_line.Count > 0 ? _time_line[0] : 0; } }

        public double MaxTime { get { return _time_line.Count > 0 ? _time_line[_time_line.Count - 1] : 0; } }

        public void Initialize(IPortfolioManager manager, PerformanceLines style)
        {
            Clear();
            Style = style;
            _performance = manager.ATRT.BarPerformance;
            foreach (PerformanceLines.PerformanceValue value in Enum.GetValues(typeof(PerformanceLines.PerformanceValue)))
            {
                _lines.Add(new KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase>(
                    value, new PerformanceLine(_performance, PerformanceLines.Getter(value), _time_line)));
            }
        }

        /// <summary>Reads the bars that arrived since the last call and extends every line.</summary>
        public void UpdateLines()
        {
            if (_performance == null)
                return;
            _performance.Update();
            int from = _time_line.Count;
            for (int i = from; i < _performance.Count; i++)
            {
                _time_line.Add(DateTimeAxis.ToDouble(new DateTime(_performance[i].TimeInTicks)));
            }
            // The last bar may have changed since it was read, so it is read again.
            int update_from = Math.Max(0, from - 1);
            foreach (var pair in _lines)
            {
                pair.Value.Update(update_from, _time_line.Count);
                pair.Value.ResetViewPortion();
            }
        }

        public int IndexOf(PerformanceLines.PerformanceValue key)
        {
            return _lines.FindIndex(p => p.Key == key);
        }

        public LineProperties LineStyle(PerformanceLines.PerformanceValue key)
        {
            return Style[key];
        }

        public void Clear()
        {
            _lines.Clear();
            _time_line.Clear();
            _performance = null;
        }
    }

    /// <summary>One performance value (closed equity, open profit, risk capital) over the bars.</summary>
    internal class PerformanceLine : PerformanceLineBase
    {
        private readonly TPerformanceGetter _getter;

        public PerformanceLine(IPortfolioBarPerformance performance, TPerformanceGetter getter, IList<double> time_line)
            : base(performance, time_line)
        {
            _getter = getter;
        }

        public override void UpdateMinMax(ref double min, ref double max)
        {
            foreach (var p in m_cache)
            {
                if (p.Y < min) min = p.Y;
                if (p.Y > max) max = p.Y;
            }
        }

        /// <summary>Reads points up to to_idx, not including it; true when the cache grew.</summary>
        public override bool Update(int from_idx, int to_idx)
        {
            bool expanded = false;
            int start = (Count == 0) ? 0 : Math.Min(from_idx, Count);
            for (int i = start; i < to_idx; ++i)
            {
                var point = new ZedGraph.PointPair(time_line[i], _getter(performance[i]));
                if (i == m_cache.Count)
                {
                    m_cache.Add(point);
                    expanded = true;
                }
                else
                {
                    m_cache[i] = point;
                }
            }
            return expanded;
        }

        public override object Clone()
        {
            return new PerformanceLine(performance, _getter, time_line);
        }
    }
}
