/*
 * Drives a WPF OxyPlot chart of portfolio performance lines held in a LinesContainer. StartRT
 * subscribes to strategy change events and builds one LineSeries per container line. It then fills
 * points and axes through RebuildModel and restores the scale mode saved in the registry. Strategy
 * changes only raise a volatile flag, and a one-second timer turns that flag into an incremental
 * rebuild passed to syncContext. Axis 0 is always the date-time X axis and axes 1..n are
 * per-series Y axes keyed by series index, an order that SetYAxis, CreateAxes and the zoom
 * commands all depend on. StopRT undoes the subscriptions and clears the model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;
using DormeMex.Properties;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using OxyPlotExtensions.Model;
using PortfolioCommon.dialogs.controls;
using BrineLia;
using Timer = System.Timers.Timer;
using DateTimeAxis = OxyPlot.Axes.DateTimeAxis;
using LinearAxis = OxyPlot.Axes.LinearAxis;
using LineSeries = OxyPlot.Series.LineSeries;
using BrineLia.SimplesWPF;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;

namespace DormeMex.ViewModel.Chart2D
{
    public class Chart2DViewModel : BaseViewModel
    {
        /// <summary>
        /// Registry location under which the ScaleMode value is read and saved by the ScaleMode
        /// property.
        /// </summary>
        public static readonly string RegistryPath = @"AlviZo\PerformanceGraph";

        #region Fields
        /// <summary>
        /// Source of the shared timeline and per-line values; its IndexOf order decides which
        /// series and Y axis key belong to each line.
        /// </summary>
        private LinesContainer _container = new LinesContainer();
        private PerfomanceChart2DViewController _controller;
        private ExtPlotModel _model;
        private PMAdapterInterface.portfolio.IPortfolioAT _portfolioAT;

        private Timer _graph_timer;
        /// <summary>
        /// Volatile because StrategiesOnChanged writes it while the timer's Elapsed handler reads
        /// and clears it on a thread-pool thread.
        /// </summary>
        private volatile bool _strategies_changed; //когда приходит уведомление граф нужно обновить

        /// <summary>
        /// Currency sign put in parentheses after every series title; replaced on each StartRT
        /// call.
        /// </summary>
        private string _curr_sign = "$";

        /// <summary>
        /// Index of the series whose Y axis is shown and whose points get square markers.
        /// </summary>
        private int _selectedYAxisFunc;
        /// <summary>
        /// True when the loaded data spans more than a day or an hour; recomputed in RebuildModel
        /// and used to gate the last-day and last-hour zoom commands.
        /// </summary>
        private bool _isChartsViewLastDay;
        private bool _isChartsViewLastHour;
        /// <summary>
        /// Cleared when the matching zoom command is applied and set back to true by any axis
        /// change in Axis_AxisChanged.
        /// </summary>
        private bool _isEnableChartsViewLastDay = true;
        private bool _isEnableChartsViewLastHour = true;
        #endregion

        #region props
        public PerfomanceChart2DViewController Controller
        {
            get
            {
                return _controller;
            }
            private set
            {
                _controller = value;
                OnPropertyChanged(() => Controller);
            }
        }

        public ExtPlotModel Model
        {
            get
            {
                return _model;
            }
            private set
            {
                _model = value;
                OnPropertyChanged(() => Model);
            }
        }
        /// <summary>
        /// Builds a new watermark object on every access, sized to the model, so the "Created"
        /// label always carries the current time; both labels use black with alpha 120 and sit 5
        /// pixels from the right edge, one at the top and one at the bottom.
        /// </summary>
        private WaterMark2BitMap WaterMark
        {
            get
            {
                var water_mark_graph = new WaterMark2BitMap
                {
                    Width = (int)Model.Width,
                    Height = (int)Model.Height,
                    Resolution = 96
                };
                var l = new Label()
                {
                    Content = ProductPathInfo.ProductPathInfo.ProductName, 
                    Foreground = new SolidColorBrush(Color.FromArgb(120, 0, 0, 0))
                };

                Canvas.SetRight(l, 5);
                Canvas.SetTop(l, 5);
                water_mark_graph.AddWaterMark(l);
                var dt = new Label() { Content = @"Created: " + DateTime.Now, Foreground = new SolidColorBrush(Color.FromArgb(120, 0, 0, 0)) };

                Canvas.SetRight(dt, 5);
                Canvas.SetBottom(dt, 5);
                water_mark_graph.AddWaterMark(dt);
                return water_mark_graph;
            }
        }

        public int SelectedYAxisFunc
        {
            get { return _selectedYAxisFunc; }
            // Setting the current value does nothing, so the first assignment of 0 in StartRT does
            // not call SetYAxis; initial visibility then comes from createYAxis comparing each key
            // with this value.
            set
            {
                if (value == _selectedYAxisFunc) return;
                _selectedYAxisFunc = value;
                SetYAxis(_selectedYAxisFunc);
                OnPropertyChanged(() => SelectedYAxisFunc);
            }
        }

        public bool IsChartsViewDefault
        {
            // True as soon as any axis, X or Y, is away from its default view; Axis_AxisChanged
            // raises the change notification for it.
            get { return Model.Axes.Any(a => !a.IsViewDefault()); }
        }

        public bool IsChartsViewLastDay
        {
            get { return _isChartsViewLastDay; }
            // No equality check here, unlike the IsEnable properties, so every assignment from
            // RebuildModel raises PropertyChanged.
            set
            {
                _isChartsViewLastDay = value;
                OnPropertyChanged(() => IsChartsViewLastDay);
            }
        }
        public bool IsEnableChartsViewLastDay
        {
            get
            {
                return _isEnableChartsViewLastDay;
            }
            set
            {
                if (_isEnableChartsViewLastDay != value)
                {
                    _isEnableChartsViewLastDay = value;
                    OnPropertyChanged(() => IsEnableChartsViewLastDay);
                }
            }
        }
        public bool IsChartsViewLastHour
        {
            get { return _isChartsViewLastHour; }
            set
            {
                _isChartsViewLastHour = value;
                OnPropertyChanged(() => IsChartsViewLastHour);
            }
        }
        public bool IsEnableChartsViewLastHour
        {
            get
            {
                return _isEnableChartsViewLastHour;
            }
            set
            {
                if (_isEnableChartsViewLastHour != value)
                {
                    _isEnableChartsViewLastHour = value;
                    OnPropertyChanged(() => IsEnableChartsViewLastHour);
                }
            }
        }

        /// <summary>
        /// None marks a scale mode not yet loaded from the registry and is never saved.
        /// </summary>
        public enum EScaleMode
        {
            None,
            Default,
            Day,
            Hour,
        }
        /// <summary>
        /// True while the X view's right edge sits on the data maximum, so CreateAxes slides the
        /// view along as new points arrive; guarded by _scaleSync because both the axis handler and
        /// the commands update it.
        /// </summary>
        bool _isLastPoint = true;
        object _scaleSync = new object();
        private EScaleMode _scaleMode;

        public EScaleMode ScaleMode
        {
            get
            {
                // Loads lazily on first read: a stored "Hour" yields Hour, while a missing,
                // unparsable or "None" value falls back to Default.
                if (_scaleMode == EScaleMode.None)
                {
                    var s = EScaleMode.Default.ToString();
                    var mode = EScaleMode.Default;
                    if (RegistryPath.ReadRegistryString(@"ScaleMode", ref s, s)
                    && Enum.TryParse(s, out mode)
                    && mode != EScaleMode.None)
                    {
                        _scaleMode = mode;
                    }
                    else
                    {
                        _scaleMode = EScaleMode.Default;
                    }
                }
                return _scaleMode;
            }
            set
            {
                if (value != _scaleMode)
                {
                    // Assigning None leaves the field unchanged and writes nothing, but still
                    // raises PropertyChanged when it differs from the current mode.
                    if(value != EScaleMode.None)
                    {
                        _scaleMode = value;
                        RegistryPath.SaveRegistryString(@"ScaleMode", _scaleMode.ToString());
                    }
                    OnPropertyChanged(() => ScaleMode);
                }
            }
        }
        #endregion

        public Chart2DViewModel() : base(null)
        {
            _controller = new PerfomanceChart2DViewController();
            _model = new ExtPlotModel
            {
                IsLegendVisible = true,
            };

            // Ticks every 1000 ms once StartRT starts it; each tick only acts when
            // _strategies_changed is set.
            _graph_timer = new Timer(1000);
            _graph_timer.Elapsed += _graph_timer_Elapsed;
        }

        /// <summary>
        /// Axes[0] is the X axis, so valid indexes run from 0 to Axes.Count-2, and Y axis i+1 is
        /// assumed to pair with Series[i]. Example: 3 lines give 4 axes; index 1 shows Axes[2],
        /// hides Axes[1] and Axes[3], and gives only Series[1] square markers.
        /// </summary>
        private void SetYAxis(int index)
        {
            if (Model == null)
                return;
            if (Model.Axes == null) return;
            if (index < 0 || index >= Model.Axes.Count-1)
                return;
            var set_visible = false;
            for (var i = 0; i < Model.Axes.Count-1; i++)
            {
                LineSeries line = null;
                set_visible = (i == index);
                // Assigns only on a real change so unchanged axes are not touched.
                if (Model.Axes[i + 1].IsAxisVisible != set_visible)
                {
                    Model.Axes[i + 1].IsAxisVisible = set_visible;
                }
                if (Model.Series.Count > i)
                {
                    line = (Model.Series[i] as LineSeries);
                    if (line != null)
                    {
                        line.MarkerType = (set_visible) ? MarkerType.Square : MarkerType.None;
                    }
                }
            }
        }

        /// <summary>
        /// A null manager keeps the previously stored portfolio; when both are null nothing is
        /// built and the timer is not started.
        /// </summary>
        public void StartRT(PMAdapterInterface.portfolio.IPortfolioManager manager, PerformanceLines _line_styles, string sign)
        {
            _curr_sign = sign;

            if (manager != null)
            {
                _portfolioAT = manager.ATRT;
            }

            if (_portfolioAT != null)
            {
                // Unsubscribes handlers before clearing so old series and axes stop calling back
                // into this view model.
                if (_model != null)
                {
                    foreach (var s in _model.Series)
                    {
                        s.SelectionChanged -= LsOnSelectionChanged;
                    }
                    _model.Series.Clear();
                    foreach (var a in Model.Axes)
                    {
                        a.AxisChanged -= Axis_AxisChanged;
                    }
                    _model.Axes.Clear();
                }

                foreach (var strategy in _portfolioAT)
                {
                    strategy.Strategies.Changed += StrategiesOnChanged;
                }

                _container.Initialize(manager, _line_styles);
                // Series are added in AllLines order, giving each series the position that
                // _container.IndexOf reports for its line.
                foreach (var pair in _container.AllLines)
                {
                    var line_s = new LineSeries
                    {
                        Title = string.Format("{0}({1})", PerformanceLines.PerformanceValue2string(pair.Key), _curr_sign),
                        Selectable = true,
                        ToolTip = Resources.Oxy_toolTip,
                        MarkerType = MarkerType.None,
                        MarkerFill = Colors.Black.ToOxyColor(),
                        CanTrackerInterpolatePoints = false,
                    };
                    line_s.SelectionChanged += LsOnSelectionChanged;
                    _model.Series.Add(line_s);
                }
                // Runs while the axes are still empty, so SetYAxis returns early here; the axes
                // built next read this value for their visibility.
                SelectedYAxisFunc = 0;
                // Applies colors, widths, styles and visibility before the first build, without
                // rebuilding or redrawing, so the ranges computed next only count visible series.
                OnLinesChanged(_line_styles, false, false);
                RebuildModel(true);

                //чтобы после старта запомнить масштаб по умолчанию
                switch (ScaleMode)
                {
                    // A saved Day mode falls back to the last-hour view when data covers more than
                    // an hour but not a day, and to a full reset when it covers neither.
                    case EScaleMode.Day:
                    {
                        if (IsChartsViewLastDay)
                        {
                            Chart2DResetDayCommand.Execute(null);
                        }
                        else if(IsChartsViewLastHour)
                        {
                            Chart2DResetHourCommand.Execute(null);
                        }
                        else
                        {
                            Chart2DResetCommand.Execute(Model.PlotView);
                        }
                        break;
                    }
                    case EScaleMode.Hour:
                    {
                        if (IsChartsViewLastHour)
                        {
                            Chart2DResetHourCommand.Execute(null);
                        }
                        else
                        {
                            Chart2DResetCommand.Execute(Model.PlotView);
                        }
                        break;
                    }
                    default:
                    {
                        Chart2DResetCommand.Execute(Model.PlotView);
                        break;
                    }
                }

                // Forces the first timer tick to run an incremental rebuild straight after start.
                _strategies_changed = true;
                _graph_timer.Start();
            }
        }

        /// <summary>
        /// Refreshes container data, refills every series, then recomputes axes; axes come last
        /// because their ranges are derived from the freshly filled points. isInsert true appends
        /// only new points instead of refilling.
        /// </summary>
        private void RebuildModel(bool isResetYAxes, bool isInsert = false)
        {
            // An empty container returns before SuspendLayout, so no suspend is left unbalanced.
            if (_container.Empty)
                return;

            Model.PlotView.SuspendLayout();

            _container.UpdateLines();
            foreach (var pair in _container.AllLines)
            {
                fillPlot(pair, isInsert);
            }
            // MinTime and MaxTime are OxyPlot axis doubles converted back to DateTime. Example: a
            // span of 2.5 hours sets LastHour true and LastDay false.
            TimeSpan ts = DateTimeAxis.ToDateTime(_container.MaxTime) - DateTimeAxis.ToDateTime(_container.MinTime);
            IsChartsViewLastDay = ts.TotalDays > 1.0;
            IsChartsViewLastHour = ts.TotalHours > 1.0;

            CreateAxes(isResetYAxes);
            Model.PlotView.ResumeLayout();

            // Passing true makes OxyPlot re-read series data rather than only redraw.
            Model.InvalidatePlot(true);
        }

        /// <summary>
        /// Axes are created only when the collection is empty: the X axis first, then one Y axis
        /// per line; later calls only update ranges.
        /// </summary>
        private void CreateAxes(bool isResetYAxes)
        {
            if (Model.Axes.Any() == false)
            {
                Model.Axes.Add(createXAxis());
                foreach (var pair in _container.AllLines)
                {
                    var t = createYAxis(pair);
                    t.AxisChanged += Axis_AxisChanged;
                    Model.Axes.Add(t);
                }
            }
            {
                // Collects min and max Y of each visible series for which MinMax reports any
                // points.
                var minmaxs = _model.Series.Where(s => s.IsVisible).Select(s => {
                                double mn;
                                double mx;
                                bool isAny = (s as LineSeries).Points.MinMax(p => p.Y, out mn, out mx);
                                return new {
                                        min = mn,
                                        max = mx,
                                        isAny = isAny
                                };
                            }).Where(r=>r.isAny).ToArray();

                // DefaultIfEmpty gives 0 when no series qualifies, but the loop below is skipped
                // in that case, so Y ranges keep their previous values.
                double MinY = minmaxs.Select(s => s.min).DefaultIfEmpty().Min();
                double MaxY = minmaxs.Select(s => s.max).DefaultIfEmpty().Max();
                // Uses the widest single-series span, with GetInterval's 100 for a flat series, as
                // the shared padding and zoom unit.
                double DataInterval = minmaxs.Select(s => GetInterval(s.min, s.max)).DefaultIfEmpty().Max();

                Model.Axes[0].Minimum = _container.MinTime;
                Model.Axes[0].Maximum = _container.MaxTime;
                // When all points share one time, absolute limits are widened by one axis unit,
                // which on a DateTimeAxis is one day, so the axis does not collapse to zero width.
                Model.Axes[0].AbsoluteMaximum = (Math.Abs(_container.MaxTime - _container.MinTime) <= double.Epsilon) ? _container.MinTime + 1 : _container.MaxTime;
                Model.Axes[0].AbsoluteMinimum = (Math.Abs(_container.MaxTime - _container.MinTime) <= double.Epsilon) ? _container.MinTime - 1 : _container.MinTime;

                // Every Y axis gets the same range. Example: visible series spanning 10..30 and
                // 50..60 give MinY 10, MaxY 60, DataInterval 20, so Minimum 9.5, Maximum 60.5,
                // MaximumRange 200 and MinimumRange 10.
                for (var i = 1; minmaxs.Length > 0 && i < Model.Axes.Count; i++)
                {
                    Model.Axes[i].Minimum = MinY - (DataInterval * 0.025);
                    Model.Axes[i].Maximum = MaxY + (DataInterval * 0.025);
                    Model.Axes[i].MaximumPadding = DataInterval;
                    Model.Axes[i].MaximumRange = DataInterval * 10;
                    Model.Axes[i].MinimumRange = DataInterval / 2;
                    if (isResetYAxes)
                    {
                        Model.Axes[i].Reset();
                    }
                }
                lock (_scaleSync)
                {
                    // ActualMinimum stays at 0 until the axis has been laid out; after that, while
                    // following the last point, the view is shifted right by the growth of Maximum
                    // and keeps its width. Example: view 10..12 with new Maximum 12.5 gives dt 0.5
                    // and a zoom to 10.5..12.5.
                    if(_isLastPoint && Model.Axes[0].ActualMinimum > 0)
                    {
                        var dt = Model.Axes[0].Maximum - Model.Axes[0].ActualMaximum;
                        Model.Axes[0].Zoom(Model.Axes[0].ActualMinimum+dt, Model.Axes[0].Maximum);
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to 100 when the series has a single value, so padding and zoom limits stay
        /// non-zero.
        /// </summary>
        private double GetInterval(double min, double max)
        {
            if (max > min)
                return max - min;
            return 100;
        }

        private DateTimeAxis createXAxis()
        {
            var xax = new DateTimeAxis
            {
                Title = Resources.DateTime,
                Position = AxisPosition.Bottom,
                TickStyle = TickStyle.Inside,
                AxisTitleDistance = 30,
            };
            
            // Y axes get the same handler in CreateAxes; StartRT and StopRT remove it from both.
            xax.AxisChanged += Axis_AxisChanged;
            return xax;
        }

        /// <summary>
        /// Key is the series index, the same string fillPlot writes to YAxisKey, which binds each
        /// series to its own axis.
        /// </summary>
        private LinearAxis createYAxis(KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase> pointList)
        {
            int i = _container.IndexOf(pointList.Key);
            if (i >= 0 && Model != null && Model.Series.Count > i)
            {
                return new LinearAxis
                {
                    Key = i.ToString(),
                    Title = _model.Series[i].Title,
                    Position = AxisPosition.Left,
                    TickStyle = TickStyle.Inside,
                    IsAxisVisible = (SelectedYAxisFunc == i),
                    LabelFormatter = d => string.Format(@"{0}",d),
                    AxisTitleDistance = 30,
                };
            }
            // Used when the line has no matching series: a visible axis keyed "0" with a fixed
            // 0..100 range.
            return createDefaultYAxis();
        }

        private LinearAxis createDefaultYAxis()
        {
            return new LinearAxis
            {
                Key = "0",
                Title = "",
                Position = AxisPosition.Left,
                Minimum = 0,
                Maximum = 100,
                MaximumPadding = 100,
                MaximumRange = 1000,
                MinimumRange = 50,
                TickStyle = TickStyle.Inside,
                IsAxisVisible = true,
                AxisTitleDistance = 30,
            };
        }

        /// <summary>
        /// Full mode clears and refills the series. Insert mode drops the last point and re-adds
        /// from its index, so a last value that was updated gets replaced. Example: 5 existing
        /// points and a timeline of 8 remove point 4 and add points 4 to 7.
        /// </summary>
        private void fillPlot(KeyValuePair<PerformanceLines.PerformanceValue, PerformanceLineBase> pointList, bool isInsert = false)
        {
            int i = _container.IndexOf(pointList.Key);
            if (i >= 0 && Model != null && Model.Series.Count > i)
            {
                var ls = Model.Series[i] as LineSeries;
                if (ls != null)
                {
                    var _index = isInsert ? ls.Points.Count : 0;
                    if (!isInsert)
                    {
                        ls.Points.Clear();
                    }
                    else
                    {
                        if (_index > 0)
                        {
                            --_index;
                        }
                        if (ls.Points.Count > 0)
                        {
                            ls.Points.RemoveAt(ls.Points.Count - 1);
                        }
                    }

                    var _xs = _container.TimeLine;
                    // Points are added only when the timeline and this line have the same non-zero
                    // length.
                    if (_xs.Count > 0 && _xs.Count == pointList.Value.Count)
                    {
                        for (var j = _index; j < _xs.Count; j++)
                        {
                            ls.Points.Add(new OxyPlot.DataPoint(_xs[j], pointList.Value.GetValue(j)));
                        }
                    }
                    ls.YAxisKey = i.ToString();
                }
            }
        }

        /// <summary>
        /// Stops the timer first so no new rebuild is started while subscriptions and series are
        /// being removed.
        /// </summary>
        public void StopRT()
        {
            _graph_timer.Stop();
            if (_portfolioAT != null)
            {
                foreach (var strategy in _portfolioAT)
                {
                    strategy.Strategies.Changed -= StrategiesOnChanged;
                }
            }
            _portfolioAT = null;
            if (_model != null)
            {
                foreach (var s in _model.Series)
                {
                    s.SelectionChanged -= LsOnSelectionChanged;
                }
                _model.Series.Clear();
                foreach (var a in Model.Axes)
                {
                    a.AxisChanged -= Axis_AxisChanged;
                }
                _model.Axes.Clear();
            }
            _container.Clear();
        }

        /// <summary>
        /// Stores the new styles and, when series count matches line count, copies visibility,
        /// color, width and dash style to every series.
        /// </summary>
        public void OnLinesChanged(PerformanceLines lines, bool allowRebuildModel=true, bool isInvalidatePlot=true)
        {
            _container.Style = lines;
            if(Model != null && Model.Series != null && Model.Series.Count == _container.AllLines.Count)
            {
                bool isViewChanged=false, isYViewChanged=false;
                foreach (var pair in _container.AllLines)
                {
                    var index = _container.IndexOf(pair.Key);
                    var line = Model.Series[index] as LineSeries;
                    var style = _container.LineStyle(pair.Key);
                    if(!isViewChanged)
                    {
                        // Both flags are computed the same way and become true when any line's
                        // visibility changes.
                        isViewChanged = (line.IsVisible != style.Visible);
                    }
                    if(!isYViewChanged)
                    {
                        isYViewChanged = (line.IsVisible != style.Visible);
                    }
                    line.IsVisible = style.Visible;
                    var c = style.Color;
                    line.Color = OxyColor.FromArgb(c.A, c.R, c.G, c.B);
                    line.StrokeThickness = style.Width;
                    line.LineStyle = ToOxyLineStyle(style.Style);
                }
                // Only visibility changes need a rebuild, since Y ranges depend on which series
                // are visible; the early return skips the extra redraw that RebuildModel already
                // did.
                if(allowRebuildModel)
                {
                    if(isViewChanged)
                    {
                        RebuildModel(isYViewChanged);
                        return;
                    }
                }
                // Color, width and dash changes only need a redraw, so data is not re-read.
                if(isInvalidatePlot)
                {
                    Model.InvalidatePlot(false);
                }
            }
        }

        /// <summary>
        /// Any style other than the four dashed or dotted ones maps to Solid.
        /// </summary>
        public LineStyle ToOxyLineStyle(LineProperties.LineStyle style)
        {
            switch (style)
            {
                case LineProperties.LineStyle.DASH: return LineStyle.Dash;
                case LineProperties.LineStyle.DASH_DOT_DOT: return LineStyle.DashDotDot;
                case LineProperties.LineStyle.DASH_DOT: return LineStyle.DashDot;
                case LineProperties.LineStyle.DOTTED: return LineStyle.Dot;
            }
            return LineStyle.Solid;
        }

        #region Handlers
        /// <summary>
        /// Only flags the change, so a burst of notifications becomes one rebuild on the next timer
        /// tick.
        /// </summary>
        private void StrategiesOnChanged(PMAdapterInterface.portfolio.IStrategyAT[] items, int[] indexes)
        {
            _strategies_changed=true;
        }

        void _graph_timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if(_strategies_changed)
            {
                // Cleared before the rebuild so a change that arrives during it is picked up on
                // the following tick.
                _strategies_changed = false;
                syncContext.Send(_ => RebuildModel(false, true), null);
            }
        }

        /// <summary>
        /// Clicking a series makes its axis the shown one, parsing the index that fillPlot stored
        /// in YAxisKey, and clears the selection right away.
        /// </summary>
        private void LsOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            var ls = sender as LineSeries;
            if(ls != null && ls.IsSelected())
            {
                int i = int.Parse(ls.YAxisKey);
                SelectedYAxisFunc = i;
                ls.ClearSelection();
            }
        }

        /// <summary>
        /// Any pan or zoom re-enables both zoom commands and keeps following the latest point only
        /// while the X view's right edge equals the data maximum exactly. SingleOrDefault relies on
        /// CreateAxes adding one DateTimeAxis.
        /// </summary>
        private void Axis_AxisChanged(object sender, AxisChangedEventArgs e)
        {
            OnPropertyChanged(() => IsChartsViewDefault);
            IsEnableChartsViewLastHour = true;
            IsEnableChartsViewLastDay = true;
            var t = Model.Axes.OfType<DateTimeAxis>().SingleOrDefault();
            if (t != null)
            {
                lock (_scaleSync)
                {
                    _isLastPoint = t.ActualMaximum == t.Maximum;
                }
            }
        }
        #endregion

        #region commands
        /// <summary>
        /// Each read returns a new command object. Reset restores the full view through the
        /// controller, turns following back on and saves Default as the scale mode.
        /// </summary>
        public ICommand Chart2DResetCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    Controller.Reset(x as OxyPlot.IView);
                    lock (_scaleSync)
                    {
                        _isLastPoint = true;
                        ScaleMode = EScaleMode.Default;
                    }
                });
            }
        }

        /// <summary>
        /// Zooms to the 24 hours ending at the data maximum, disables the command until the next
        /// axis change, and saves Day so the next StartRT restores it.
        /// </summary>
        public ICommand Chart2DResetDayCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    if (IsChartsViewLastDay)
                    {
                        var axix = Model.Axes.OfType<DateTimeAxis>().FirstOrDefault();
                        axix.Zoom(DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(axix.Maximum).AddDays(-1)), axix.Maximum);
                        Model.InvalidatePlot(false);
                        IsEnableChartsViewLastDay = false;
                        lock (_scaleSync)
                        {
                            _isLastPoint = true;
                            ScaleMode = EScaleMode.Day;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Same as the day command but for the last hour, saving Hour.
        /// </summary>
        public ICommand Chart2DResetHourCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    if (IsChartsViewLastHour)
                    {
                        var axix = Model.Axes.OfType<DateTimeAxis>().FirstOrDefault();
                        axix.Zoom(DateTimeAxis.ToDouble(DateTimeAxis.ToDateTime(axix.Maximum).AddHours(-1)), axix.Maximum);
                        Model.InvalidatePlot(false);
                        IsEnableChartsViewLastHour = false;
                        lock (_scaleSync)
                        {
                            _isLastPoint = true;
                            ScaleMode = EScaleMode.Hour;
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Renders the plot canvas to a bitmap at the model size on a white background, then adds
        /// the watermark labels before placing it on the clipboard.
        /// </summary>
        public ICommand CopyContentCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    var pngExporter = new PngExporter
                    {
                        Width = (int)Model.Width,
                        Height = (int)Model.Height,
                        Background = OxyColors.White
                    };
                    var image = pngExporter.ExportToBitmap(Model.PlotView.RenderCanvas);
                    Clipboard.SetImage(WaterMark.FlushWaterMarks2BitMapSource(image));
                });
            }
        }

        /// <summary>
        /// The image is written only when the dialog returns true; a cancel or close leaves nothing
        /// written.
        /// </summary>
        public ICommand SaveContentCommand
        {
            get
            {
                return new BaseCommand(x =>
                {
                    var dialog = new Microsoft.Win32.SaveFileDialog();
                    dialog.FileName = MakeDefaultFileName();
                    dialog.Filter = @"Image PNG File (*.png)|*.png";
                    var result = dialog.ShowDialog();
                    if (result == true)
                    {
                        var pngExporter = new PngExporter {Width = (int) Model.Width, Height = (int) Model.Height, Background = OxyColors.White};
                        var image = pngExporter.ExportToBitmap(Model.PlotView.RenderCanvas);
                        WaterMark.FlushWaterMarks2PNGFile(image, dialog.FileName);
                    }
                });
            }
        }

        /// <summary>
        /// Joins the resource title with a timestamp formatted year-month-day, hyphen,
        /// hour-minute-second, then strips characters that Windows forbids in file names.
        /// </summary>
        public static string MakeDefaultFileName()
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(Properties.Resources.RTGraphForm_InitializeComponent_Performance_Graph).Append(" ");
            sb.Append(DateTime.Now.ToString("yyyyMMdd-HHmmss"));
            return sb.ToString().Trim()
                .Replace("*", "")
                .Replace("|", "")
                .Replace("\\", "")
                .Replace(":", "")
                .Replace("\"", "")
                .Replace("<", "")
                .Replace(">", "")
                .Replace("?", "")
                .Replace("/", "");
        }
        #endregion
        #region Dispose
        /// <summary>
        /// Releases nothing; subscriptions and series are torn down by StopRT.
        /// </summary>
        public override void Dispose()
        {
        }
        #endregion
    }
}
