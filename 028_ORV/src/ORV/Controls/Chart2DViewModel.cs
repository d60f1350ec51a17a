/*
 * Plots result data as a 2D OxyPlot chart. Rows of the IORData input matrix are filtered by the
 * input values chosen in InputSelector and grouped by the X-axis input. The multiple-function view
 * draws one line per function, and the single-function view draws one line of one function per
 * value of a second chosen input. Assigning ORData wires the selectors and their events and calls
 * CreateSeries; that builds the LineSeries and then RebuildModel, which fills values, points, axes
 * and visibility in that order. The _series buffers share indexes with Model.Series and with the Y
 * axes at Axes[i+1], behind the X axis at Axes[0]. Selector and series events lead back to
 * RebuildModel or to lighter recolouring and visibility updates, and state can be snapshotted for
 * the settings dialog, saved to or loaded from a binary file, or exported as a watermarked PNG.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BrineLia.SimplesWPF;
using ORV.OResultData;
using ORV.Controls.Chart2D;
using ORV.Controls.Chart3D_LightningChart;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Series;
using OxyPlot.Wpf;
using OxyPlotExtensions.Model;
using ProductPathInfo;
using BrineLia;
using OxyPlotExtensions.Controller;
using LineSeries = OxyPlotExtensions.Series.ExtLineSeries;
using Series = OxyPlot.Series.Series;
using LinearAxis = OxyPlotExtensions.Axes.ExtLinearAxis;


namespace ORV.Controls
{
    /// <summary>
    /// Логика представления управляющего объектами CHART 2D
    /// </summary>
    public class Chart2DViewModel : BaseViewModel
    {
        #region reg
        /// <summary>
        /// Registry key where LoadSettings reads and SaveSettings writes the flag that disables the
        /// hollow-data message.
        /// </summary>
        public static string RegMain => $@"{ORV.Properties.Settings.Default.RegMain}\Chart2D";
        #endregion

        /// <summary>
        /// One value buffer per plotted line, indexed like Model.Series and like the Y axis keys.
        /// CreateSeries sizes it by the function-name count in multiple-function view, or by the
        /// value count of the single input in single-function view. fillActualSeries then gives
        /// every buffer one entry per sorted X value, with NaN where no row matched.
        /// </summary>
        private ValueSeria[] _series;
        /// <summary>
        /// Snapshot taken at the end of each RebuildModel and after an accepted settings dialog. A
        /// new snapshot that CompareFromMessage finds different passes the
        /// CheckShowMessageHollowData name to OnPropertyChanged.
        /// </summary>
        private Chart2DState _lastState;

        private ORVViewModel _orvVM;
        public ORVViewModel OrvVM
        {
            get { return _orvVM; }
            private set { _orvVM = value; }
        }

        private IORData _data;
        public IORData ORData
        {
            [DebuggerStepThrough]
            get
            {
                // Reading before data is assigned throws instead of returning null, so members
                // such as IsChartError and IsGA require ORData to be set first.
                if (_data == null)
                    throw new NullReferenceException("get ORData");
                return _data;
            }
            [DebuggerStepThrough]
            set
            {
                if (value == null)
                    throw new NullReferenceException("set ORData");
                _data = value;
                // The selectors receive the data first, so the colour loop, the Count checks and
                // CreateSeries below all see the new inputs and functions.
                InputSelector.ORData = _data;
                FuncSelector.ORData = _data;
                // Functions whose colour is still automatic take a default colour from the plot
                // model, so each multiple-function line starts with a concrete colour.
                for (int i = 0; i < FuncSelector.Count; i++)
                    if (FuncSelector[i].Color.IsAutomatic())
                        FuncSelector[i].Color = _model.GetDefaultColor();
                // Without 3D enabled, a stored single-function view is switched to
                // multiple-function view before any series are built.
                if (!OrvVM.Is3DEnabled && FuncSelector.RegViewType == RegView2D.SingleFunction)
                    FuncSelector.RegViewType = RegView2D.MultipleFunctions;
                // Single-function view needs an input other than the X axis, so it is enabled only
                // with two or more inputs. Index 1 then becomes the single input, while the X axis
                // field starts at 0. The field is written directly, so no setter rebuild runs
                // before CreateSeries below.
                IsEnableSingleFunc = InputSelector.Count > 1;
                if (IsEnableSingleFunc) _selectedSingleInput = 1;
                // Series are built before the event handlers are attached, so handler callbacks
                // cannot run against an empty series list.
                CreateSeries();
                InputSelector.AxisXChanged += InputSelectorOnAxisXChanged;
                InputSelector.InputValueSelected += InputSelectorOnInputValueSelected;
                FuncSelector.LegendVisibleChange += LegendVisibleChange;
                FuncSelector.RegViewChange += RegViewChange;
                FuncSelector.VisibleChange += FuncVisibleChange;
                FuncSelector.ColorChange += FuncColorChange;
                FuncSelector.GradientColorChange += GradientColorChange;
                FuncSelector.SmoothChange += SmoothChange;
                // Runs the IsChartError case of the change handler directly, so controller
                // manipulation and the error overlay match the new data at once.
                Chart2DViewModel_PropertyChanged(this, new PropertyChangedEventArgs(Notify.GetPropertyName(() => IsChartError)));
            }
        }

        public string Title => Properties.Resources.Title;

        public NoAxisInputSelector InputSelector { get; private set; }

        /// <summary>
        /// Inputs that get a fixed-value selector: every input except the X-axis one and, in
        /// populate-inputs view, also the single input, since those vary across the chart. E.g.
        /// with 4 inputs, X = 0 and single = 1 in populate view, only indexes 2 and 3 are listed.
        /// </summary>
        public IEnumerable<InputInfo> InputSelectorView
        {
            get
            {
                return InputSelector.Where((s, i) =>
                {
                    var second = i != SelectedAxisXInput;
                    if (second && IsViewPopulateInputs)
                        second = i != SelectedSingleInput;
                    return second;
                });
            }
        }

        public bool IsInputSelectorView => InputSelectorView.Count() > 0;
        public FuncSelector FuncSelector { get; private set; }
        public ORVChart2DViewController Controller { get; set; }

        private ExtPlotModel _model;
        public ExtPlotModel Model
        {
            [DebuggerStepThrough]
            get { return _model; }
            private set
            {
                _model = value;
                OnPropertyChanged(() => Model);
            }
        }

        /// <summary>
        /// Set by fillActualSeries from DetectInputHollow, and in single-function view also when
        /// the lines have unequal point counts.
        /// </summary>
        private bool _isSelectedDataContainsHollow;
        public bool IsSelectedDataContainsHollow
        {
            [DebuggerStepThrough]
            get { return _isSelectedDataContainsHollow; }
            set
            {
                _isSelectedDataContainsHollow = value;
                OnPropertyChanged(() => IsSelectedDataContainsHollow);
            }
        }

        private bool _isSelectedDataAvaible;
        public bool IsSelectedDataAvaible
        {
            [DebuggerStepThrough] get
            {
                return _isSelectedDataAvaible;
            }
            [DebuggerStepThrough] set
            {
                _isSelectedDataAvaible = value;
                // IsChartError is derived from this value, so it is notified too, and that
                // notification reaches Chart2DViewModel_PropertyChanged.
                OnPropertyChanged(() => IsSelectedDataAvaible);
                OnPropertyChanged(() => IsChartError);
            }
        }

        /// <summary>
        /// An error is shown when the result completeness is GA or None, or when the current filter
        /// leaves too few X values for a line.
        /// </summary>
        public bool IsChartError => ORData.DataTypeComplete == ResultCompleteType.GA ||
                                    ORData.DataTypeComplete == ResultCompleteType.None ||
                                    !IsSelectedDataAvaible;

        public bool IsGA => ORData.DataTypeComplete == ResultCompleteType.GA;

        public bool IsMCReport => ORData.IsMCReport;

        /// <summary>
        /// True when at least one axis is not at its default view according to IsViewDefault; it is
        /// renotified on every AxisChanged.
        /// </summary>
        public bool IsChartsViewDefault => Model.Axes.Any(a => !a.IsViewDefault());

        private bool _isEnableSingleFunc;
        public bool IsEnableSingleFunc
        {
            set
            {
                _isEnableSingleFunc = value;
                OnPropertyChanged(() => IsEnableSingleFunc);
            }
            get { return _isEnableSingleFunc; }
        }

        /// <summary>
        /// -1 means no Y axis has been chosen yet, and the SelectedYAxisFunc getter resolves it
        /// lazily. The value FuncSelector.Count stands for the default Y axis that createAxes
        /// appends last.
        /// </summary>
        private int _selectedYAxisFunc = -1;

        public InputInfo SelectedInputXAxisInfo => InputSelector[SelectedAxisXInput];

        public InputInfo SelectedInputSingleInfo => InputSelector[SelectedSingleInput];

        /// <summary>
        /// Gives an empty string instead of throwing when the single input index is past the end of
        /// InputsInfo.
        /// </summary>
        public string SelectedInputSingleRangeInfo
        {
            get
            {
                if (ORData == null || ORData.InputsInfo == null || ORData.InputsInfo.Length <= SelectedSingleInput)
                {
                    return "";
                }
                return ORData.InputsInfo[SelectedSingleInput].RangeInfo;
            }
        }

        /// <summary>
        /// Gives null instead of throwing when the selected function index is outside FuncSelector.
        /// </summary>
        public SeriaAttr SelectedFuncInfo
        {
            get
            {
                if (FuncSelector == null || FuncSelector.Count <= SelectedSingleFunc)
                {
                    return null;
                }
                return FuncSelector[SelectedSingleFunc];
            }
        }

        /// <summary>
        /// Items source for the X-axis combo box built by GetCmb. Its selected index is bound to
        /// SelectedAxisXInput.
        /// </summary>
        public string[] Inputs
        {
            [DebuggerStepThrough]
            get
            {
                if (_data == null)
                    throw new NullReferenceException("get Inputs");
                return _data.SingnalInputNames;
            }
        }

        /// <summary>
        /// Always true, so FillVisibleFunction always thins the single-function lines to
        /// SingleFuncCountView within the index range instead of showing them all.
        /// </summary>
        public bool SingleFuncCountViewEnable => true;

        private int _singleFuncCountView;
        /// <summary>
        /// Number of single-function lines to show, spread evenly over the index range. Only a real
        /// change renotifies and recomputes visibility.
        /// </summary>
        public int SingleFuncCountView
        {
            set
            {
                if (_singleFuncCountView != value)
                {
                    _singleFuncCountView = value;
                    OnPropertyChanged(() => SingleFuncCountView);
                    if (SingleFuncCountViewEnable)
                    {
                        FillVisibleFunction();
                    }
                }
            }
            get { return _singleFuncCountView; }
        }

        /// <summary>
        /// First and last values of the single input; both fall back to 0 when the input or its
        /// values are missing.
        /// </summary>
        public double SingleFuncDiapasonFirstValue => InputSelector == null || InputSelector.Count <= SelectedSingleInput || InputSelector[SelectedSingleInput].Values == null || !InputSelector[SelectedSingleInput].Values.Any() ? 0 : InputSelector[SelectedSingleInput].Values.First();

        public double SingleFuncDiapasonLastValue => InputSelector == null || InputSelector.Count <= SelectedSingleInput || InputSelector[SelectedSingleInput].Values == null || !InputSelector[SelectedSingleInput].Values.Any() ? 0 : InputSelector[SelectedSingleInput].Values.Last();

        private int _singleFuncDiapasonIndexStart;
        /// <summary>
        /// Lower end of the index range into the single input's Values, which are also the
        /// single-function line indexes. The dependent count, tooltip and exceed flag are
        /// renotified before visibility is recomputed.
        /// </summary>
        public int SingleFuncDiapasonIndexStart
        {
            [DebuggerStepThrough]
            set
            {
                if (_singleFuncDiapasonIndexStart != value)
                {
                    _singleFuncDiapasonIndexStart = value;
                    OnPropertyChanged(() => SingleFuncDiapasonIndexStart);
                    OnPropertyChanged(() => SingleFuncMaxDiapasonCountView);
                    OnPropertyChanged(() => ToolTipContentLower);
                    OnPropertyChanged(() => IsSingleFuncMaxCountViewExceeds);
                    FillVisibleFunction();
                }
            }
            [DebuggerStepThrough]
            get
            {
                return _singleFuncDiapasonIndexStart;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public string ToolTipContentLower => InputSelector == null || InputSelector.Count <= SelectedSingleInput || InputSelector[SelectedSingleInput].Values == null || !InputSelector[SelectedSingleInput].Values.Any() ? "" : InputSelector[SelectedSingleInput].Values[SingleFuncDiapasonIndexStart].ToString();

        private int _singleFuncDiapasonIndexStop;
        /// <summary>
        /// Upper end of the same index range, handled like SingleFuncDiapasonIndexStart.
        /// </summary>
        public int SingleFuncDiapasonIndexStop
        {
            [DebuggerStepThrough]
            set
            {
                if (_singleFuncDiapasonIndexStop != value)
                {
                    _singleFuncDiapasonIndexStop = value;
                    OnPropertyChanged(() => SingleFuncDiapasonIndexStop);
                    OnPropertyChanged(() => SingleFuncMaxDiapasonCountView);
                    OnPropertyChanged(() => ToolTipContentHigher);
                    OnPropertyChanged(() => IsSingleFuncMaxCountViewExceeds);
                    FillVisibleFunction();
                }
            }
            [DebuggerStepThrough]
            get
            {
                return _singleFuncDiapasonIndexStop;
            }
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public string ToolTipContentHigher => InputSelector == null || InputSelector.Count <= SelectedSingleInput || InputSelector[SelectedSingleInput].Values == null || !InputSelector[SelectedSingleInput].Values.Any() ? "" : InputSelector[SelectedSingleInput].Values[SingleFuncDiapasonIndexStop].ToString();

        /// <summary>
        /// Size of the index range, clamped to between 2 and FuncSelector.SingleFuncMaxCountView.
        /// E.g. Start 3 and Stop 10 give 8, which a cap of 5 cuts to 5. Start equal to Stop gives
        /// 1, which is raised to 2.
        /// </summary>
        public int SingleFuncMaxDiapasonCountView
        {
            get
            {
                var val = SingleFuncDiapasonIndexStop - SingleFuncDiapasonIndexStart + 1;
                if (val >= FuncSelector.SingleFuncMaxCountView)
                {
                    val = FuncSelector.SingleFuncMaxCountView;
                }
                else if (val < 2)
                {
                    val = 2;
                }
                return val;
            }
        }

        /// <summary>
        /// True when the raw range size is over the cap. E.g. 3..10 is 8 lines, which exceeds a cap
        /// of 5, while SingleFuncMaxDiapasonCountView reports 5.
        /// </summary>
        public bool IsSingleFuncMaxCountViewExceeds => SingleFuncDiapasonIndexStop - SingleFuncDiapasonIndexStart + 1 > FuncSelector.SingleFuncMaxCountView;

        public string SingleFuncMaxCountViewDescription => String.Format(Properties.Resources.SingleFuncMaxCountViewDescription, FuncSelector.SingleFuncMaxCountView);

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        public int SingleFuncMaxCountView => InputSelector == null || InputSelector.Count <= SelectedSingleInput || InputSelector[SelectedSingleInput].Values == null ? 0 : InputSelector[SelectedSingleInput].Values.Count;

        /// <summary>
        /// Highest slider index, one less than the value count, never below 0.
        /// </summary>
        public int SingleFuncMaxCountViewSlider => SingleFuncMaxCountView <= 0 ? 0 : SingleFuncMaxCountView - 1;

        public bool IsViewStrategyFunctions => FuncSelector.IsViewStrategyFunctions;

        public bool IsViewPopulateInputs => FuncSelector != null ? FuncSelector.IsViewPopulateInputs : false;

        private int _selectedSingleInput;
        /// <summary>
        /// Keeps the X-axis and single inputs distinct by swapping them on a clash. E.g. X = 0 and
        /// single = 1; setting 0 moves X to 1. An index out of range leaves the field unchanged but
        /// still renotifies and re-clamps. CreateSeries runs last because the line count depends on
        /// the new input's values.
        /// </summary>
        public int SelectedSingleInput
        {
            set
            {
                if (value != _selectedSingleInput)
                {
                    var rebuildSeries = false;
                    if (value < InputSelector.Count && value >= 0)
                    {
                        if (value == _selectedAxisXInput)
                        {
                            _selectedAxisXInput = _selectedSingleInput;
                            OnPropertyChanged(() => SelectedAxisXInput);
                            OnPropertyChanged(() => SelectedInputXAxisInfo);
                        }
                        _selectedSingleInput = value;
                        rebuildSeries = true;
                    }
                    OnPropertyChanged(() => SelectedSingleInput);
                    OnPropertyChanged(() => SelectedInputSingleInfo);
                    OnPropertyChanged(() => SelectedInputSingleRangeInfo);
                    onChangeInput();
                    if (rebuildSeries)
                        CreateSeries();
                }
            }
            get { return _selectedSingleInput; }
        }

        /// <summary>
        /// The index is stored in FuncSelector. A valid change rebuilds the series, since line
        /// titles and values come from the selected function, and notifications follow the rebuild.
        /// </summary>
        public int SelectedSingleFunc
        {
            [DebuggerStepThrough]
            set
            {
                if (value != FuncSelector.SelectedSingleFunc)
                {
                    var rebuildSeries = false;
                    if (value < FuncSelector.Count && value >= 0)
                    {
                        FuncSelector.SelectedSingleFunc = value;
                        rebuildSeries = true;
                    }
                    if (rebuildSeries)
                        CreateSeries();
                    OnPropertyChanged(() => SelectedSingleFunc);
                    OnPropertyChanged(() => SelectedFuncInfo);
                }
            }
            [DebuggerStepThrough]
            get { return FuncSelector.SelectedSingleFunc; }
        }

        private int _selectedAxisXInput;
        /// <summary>
        /// Mirrors SelectedSingleInput: picking the single input as X swaps the two. After a swap
        /// in populate-inputs view the lines stand for another input's values, so series are
        /// recreated. Otherwise only the model is rebuilt for new X values and axis. An index out
        /// of range rebuilds nothing.
        /// </summary>
        public int SelectedAxisXInput
        {
            [DebuggerStepThrough]
            set
            {
                if (value != _selectedAxisXInput)
                {
                    var rebuildAxis = false;
                    var rebuildSeries = false;
                    if (value < InputSelector.Count && value >= 0)
                    {
                        if (value == _selectedSingleInput)
                        {
                            rebuildSeries = IsViewPopulateInputs;
                            _selectedSingleInput = _selectedAxisXInput;
                            OnPropertyChanged(() => SelectedSingleInput);
                            OnPropertyChanged(() => SelectedInputSingleInfo);
                            OnPropertyChanged(() => SelectedInputSingleRangeInfo);
                        }
                        _selectedAxisXInput = value;
                        rebuildAxis = true;
                    }
                    OnPropertyChanged(() => SelectedAxisXInput);
                    OnPropertyChanged(() => SelectedInputXAxisInfo);
                    onChangeInput();
                    if (rebuildSeries)
                        CreateSeries();
                    else if (rebuildAxis)
                        RebuildModel();
                }
            }
            [DebuggerStepThrough]
            get { return _selectedAxisXInput; }
        }

        /// <summary>
        /// The getter first resolves the -1 placeholder to the first visible function and shows its
        /// axis. With no visible function, SetYAxis(-1) changes nothing and the default axis index
        /// FuncSelector.Count is used. The setter shows the chosen axis, marks its line and
        /// notifies Model so the view redraws.
        /// </summary>
        public int SelectedYAxisFunc
        {
            get
            {
                if (_selectedYAxisFunc < 0)
                {
                    _selectedYAxisFunc = FuncSelector.FirstVisibleFuncIndex;
                    SetYAxis(_selectedYAxisFunc);
                    if (_selectedYAxisFunc < 0)
                    {
                        _selectedYAxisFunc = FuncSelector.Count;
                    }
                }
                return _selectedYAxisFunc;
            }
            set
            {
                if (value != _selectedYAxisFunc)
                {
                    _selectedYAxisFunc = value;
                    SetYAxis(_selectedYAxisFunc);
                    OnPropertyChanged(() => SelectedYAxisFunc);
                    OnPropertyChanged(() => Model);
                }
            }
        }

        /// <summary>
        /// Builds a new watermark on each read, sized to the model at 96 dpi. It carries the
        /// product name at the top right and the creation time at the bottom right, both in black
        /// at alpha 120 of 255.
        /// </summary>
        private WaterMark2BitMap WaterMark
        {
            get
            {
                var wm = new WaterMark2BitMap
                {
                    Width = (int)Model.Width,
                    Height = (int)Model.Height,
                    Resolution = 96
                };
                var wmLbl = new Label
                {
                    Content = ProductPathInfo.ProductPathInfo.ProductName,
                    Foreground = (new SolidColorBrush(Color.FromArgb(120, 0, 0, 0)))
                };
                Canvas.SetRight(wmLbl, 5);
                Canvas.SetTop(wmLbl, 5);
                wm.AddWaterMark(wmLbl);
                var wmLbl1 = new Label
                {
                    Content = $"Created: {DateTime.Now}",
                    Foreground = (new SolidColorBrush(Color.FromArgb(120, 0, 0, 0)))
                };
                Canvas.SetRight(wmLbl1, 5);
                Canvas.SetBottom(wmLbl1, 5);
                wm.AddWaterMark(wmLbl1);
                return wm;
            }
        }

        /// <summary>
        /// Only the visible series, for the legend; null when Model or its Series is null.
        /// </summary>
        public IEnumerable<Series> ActualSeries
        {
            get
            {
                return Model?.Series?.Where(s => s.IsVisible);
            }
        }

        /// <summary>
        /// Legend controls cached per requesting parent and created on first use.
        /// </summary>
        private Dictionary<object, Chart2DLegendControl> rendersLegend { get; set; }
        /// <summary>
        /// Factory the model uses as CustomLegendControl. A parent gets the same legend control on
        /// every call, while a null parent gets a new, uncached control each time. A
        /// FrameworkElement parent's entry is removed when it unloads, and each cached control
        /// redraws the plot when resized.
        /// </summary>
        private Func<object, Control> GetLegend
        {
            get
            {
                return (object parent) =>
                {
                    if (rendersLegend == null)
                    {
                        rendersLegend = new Dictionary<object, Chart2DLegendControl>();
                    }
                    if (parent == null || (!rendersLegend.ContainsKey(parent)))
                    {
                        var view = new Chart2DLegendControl { DataContext = this };
                        if (parent != null)
                        {
                            if (parent is FrameworkElement)
                            {
                                var frame = parent as FrameworkElement;
                                frame.Unloaded += delegate (object sender, RoutedEventArgs e)
                                {
                                    if (rendersLegend.ContainsKey(sender))
                                    {
                                        (sender as FrameworkElement).SizeChanged -= Control_SizeChanged;
                                        rendersLegend.Remove(sender);
                                    }
                                };
                            }
                            view.SizeChanged += Control_SizeChanged;
                            rendersLegend.Add(parent, view);
                        }
                        else
                        {
                            return view;
                        }
                    }
                    return rendersLegend[parent];
                };
            }
        }

        /// <summary>
        /// Combo boxes cached per requesting parent, used as the X-axis title.
        /// </summary>
        private Dictionary<object, ComboBox> rendersCombo { get; set; }
        /// <summary>
        /// Factory the X axis uses as TitleControl, cached per parent like GetLegend. The combo
        /// lists Inputs and binds its selected index to SelectedAxisXInput, so picking an entry
        /// switches the X input. The style is set as a resource reference, so it resolves at
        /// runtime.
        /// </summary>
        private Func<object, Control> GetCmb
        {
            get
            {
                return (object parent) =>
                {
                    if (rendersCombo == null)
                    {
                        rendersCombo = new Dictionary<object, ComboBox>();
                    }
                    if (parent == null || (!rendersCombo.ContainsKey(parent)))
                    {
                        var view = new ComboBox
                        {
                            Height = 21,
                            VerticalAlignment = System.Windows.VerticalAlignment.Center,
                            Name = "CmbXAxis"
                        };
                        view.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Inputs") { Source = this });
                        view.SetBinding(Selector.SelectedIndexProperty, new Binding("SelectedAxisXInput") { Source = this });
                        view.SetResourceReference(FrameworkElement.StyleProperty, "ComboBoxNoBorderStyle");
                        if (parent != null)
                        {
                            if (parent is FrameworkElement)
                            {
                                var frame = parent as FrameworkElement;
                                frame.Unloaded += delegate (object sender, RoutedEventArgs e)
                                {
                                    if (rendersCombo.ContainsKey(sender))
                                    {
                                        (sender as FrameworkElement).SizeChanged -= Control_SizeChanged;
                                        rendersCombo.Remove(sender);
                                    }
                                };
                            }
                            view.SizeChanged += Control_SizeChanged;
                            rendersCombo.Add(parent, view);
                        }
                        else
                        {
                            return view;
                        }
                    }
                    return rendersCombo[parent];
                };
            }
        }

        /// <summary>
        /// Error controls cached per requesting parent.
        /// </summary>
        private Dictionary<object, Chart2DErrorControl> rendersError { get; set; }
        /// <summary>
        /// Factory the model uses as CustomErrorControl, cached per parent like GetLegend. The
        /// model shows it while IsCustomError is set by Chart2DViewModel_PropertyChanged.
        /// </summary>
        private Func<object, Control> GetError
        {
            get
            {
                return (object parent) =>
                {
                    if (rendersError == null)
                    {
                        rendersError = new Dictionary<object, Chart2DErrorControl>();
                    }
                    if (parent == null || (!rendersError.ContainsKey(parent)))
                    {
                        var view = new Chart2DErrorControl { DataContext = this };
                        if (parent != null)
                        {
                            if (parent is FrameworkElement)
                            {
                                var frame = parent as FrameworkElement;
                                frame.Unloaded += delegate (object sender, RoutedEventArgs e)
                                {
                                    if (rendersError.ContainsKey(sender))
                                    {
                                        (sender as FrameworkElement).SizeChanged -= Control_SizeChanged;
                                        rendersError.Remove(sender);
                                    }
                                };
                            }
                            view.SizeChanged += Control_SizeChanged;
                            rendersError.Add(parent, view);
                        }
                        else
                        {
                            return view;
                        }
                    }
                    return rendersError[parent];
                };
            }
        }

        /// <summary>
        /// Read from the registry at construction and written back in Dispose; setting it raises no
        /// change notification.
        /// </summary>
        private bool _isDisabledMessage2DHollowData;
        public bool IsDisabledMessage2DHollowData
        {
            set
            {
                _isDisabledMessage2DHollowData = value;
            }
            get { return _isDisabledMessage2DHollowData; }
        }

        /// <summary>
        /// True only while ShowSettings has its dialog open.
        /// </summary>
        public bool IsShowSettings { get; set; }

        public string HeaderRegView2D
        {
            get
            {
                switch (FuncSelector.RegViewType)
                {
                    case RegView2D.MultipleFunctions:
                        return Properties.Resources.Header_RegView2D_MultipleFunctions;
                    case RegView2D.SingleFunction:
                        return Properties.Resources.Header_RegView2D_SingleFunction;
                    default:
                        return "";
                }
            }
        }

        #region ctor
        /// <summary>
        /// Order matters: the model and both selectors must exist before ORData is assigned, since
        /// its setter uses all of them. The PropertyChanged hook is attached first, so the
        /// IsChartError pass at the end of that setter and later notifications reach it. Without an
        /// ORVViewModel, no data is assigned and no series are built.
        /// </summary>
        public Chart2DViewModel(ORVViewModel orvVM)
            : base(null)
        {
            Controller = createPlotController();
            _model = new ExtPlotModel();
            _model.CustomLegendControl = GetLegend;
            _model.LegendVPadding = 17;
            _model.CustomErrorControl = GetError;
            _model.IsCustomLegend = true;
            InputSelector = new NoAxisInputSelector(false);
            FuncSelector = new FuncSelector();
            PropertyChanged += Chart2DViewModel_PropertyChanged;
            LoadSettings();
            OrvVM = orvVM;
            if (OrvVM != null)
            {
                ORData = OrvVM.Data;
            }
        }

        #endregion

        #region private funcs

        /// <summary>
        /// Re-clamps the single-function range after the single input or X input changes, writing
        /// fields directly so that no setter recomputes visibility. E.g. with 10 values: start 12
        /// becomes 9, stop 0 or 10+ becomes 9, and a count view of 0 or above 10 becomes the
        /// clamped range size. All dependent properties are then renotified.
        /// </summary>
        private void onChangeInput()
        {
            OnPropertyChanged(() => SingleFuncMaxCountView);
            OnPropertyChanged(() => SingleFuncMaxCountViewSlider);
            if (_singleFuncDiapasonIndexStart >= SingleFuncMaxCountView)
            {
                _singleFuncDiapasonIndexStart = Math.Max(0, SingleFuncMaxCountView - 1);
                OnPropertyChanged(() => SingleFuncDiapasonIndexStart);
            }
            if (_singleFuncDiapasonIndexStop == 0 || _singleFuncDiapasonIndexStop >= SingleFuncMaxCountView)
            {
                _singleFuncDiapasonIndexStop = SingleFuncMaxCountView - 1;
                OnPropertyChanged(() => SingleFuncDiapasonIndexStop);
            }
            if (_singleFuncCountView == 0 || _singleFuncCountView > SingleFuncMaxCountView)
            {
                _singleFuncCountView = SingleFuncMaxDiapasonCountView;
                OnPropertyChanged(() => SingleFuncCountView);
            }
            OnPropertyChanged(() => SingleFuncMaxDiapasonCountView);
            OnPropertyChanged(() => SingleFuncDiapasonFirstValue);
            OnPropertyChanged(() => SingleFuncDiapasonLastValue);
            OnPropertyChanged(() => ToolTipContentLower);
            OnPropertyChanged(() => ToolTipContentHigher);
            OnPropertyChanged(() => InputSelectorView);
            OnPropertyChanged(() => IsInputSelectorView);
            OnPropertyChanged(() => IsSingleFuncMaxCountViewExceeds);
        }

        /// <summary>
        /// Tracker text builder given to every line. Multiple-function view shows X and Y with
        /// their titles. Single-function view takes the bracketed part of the Y title (Y axes copy
        /// series titles such as "F [In: 2]", giving "In: 2") and labels the value with the
        /// selected function's name. Other view types show nothing.
        /// </summary>
        public Func<String, String, Object, String, Object, String> CustomTrackerInfo
        {
            get
            {
                return (String Title, String xTitle, Object xValue, String yTitle, Object yValue) =>
                {
                    String Out = "";
                    if (FuncSelector != null)
                    {
                        var r = FuncSelector.RegViewType;
                        switch (r)
                        {
                            case RegView2D.MultipleFunctions:
                                Out = $"{xTitle}: {xValue}\r\n{yTitle}: {yValue}";
                                break;
                            case RegView2D.SingleFunction:
                                Regex reg = new Regex(@"\[(.*?)\]");
                                Out = $"{reg.Match(yTitle).Groups[1].Value}\r\n{xTitle}: {xValue}\r\n{FuncSelector[SelectedSingleFunc].Name}: {yValue}";
                                break;
                        }
                    }
                    return Out;
                };
            }
        }

        /// <summary>
        /// Recreates all lines and buffers for the current view type. Selection handlers are
        /// detached from the old series before the list is cleared, so removed lines no longer call
        /// back. The method ends with RebuildModel, which fills the new buffers and the axes.
        /// </summary>
        private void CreateSeries()
        {
            if ((_model.Series != null) && (_model.Series.Any()))
            {
                foreach (Series ls in _model.Series)
                {
                    ls.SelectionChanged -= LsOnSelectionChanged;
                }
                _model.Series.Clear();
            }
            switch (FuncSelector.RegViewType)
            {
                case RegView2D.MultipleFunctions:
                    {
                        // One buffer per function column of the Value matrix. Each line takes its
                        // title, colour and visibility from its function's settings.
                        _series = new ValueSeria[_data.FuncNames.Length];
                        for (int fidx = 0; fidx < FuncSelector.Count; fidx++)
                        {
                            _series[fidx] = new ValueSeria();
                            LineSeries ls = new LineSeries
                            {
                                Title = string.Format("{0}", FuncSelector[fidx].Name),
                                IsVisible = FuncSelector[fidx].IsVisible,
                                Selectable = true,
                                Color = FuncSelector[fidx].Color,
                                ToolTip = Properties.Resources.Oxy_toolTip,
                                MarkerType = MarkerType.None,
                                MarkerFill = Colors.Black.ToOxyColor(),
                                InterpolationAlgorithm = FuncSelector.IsSmooth ? InterpolationAlgorithms.CanonicalSpline : null,
                                CustomTrackerInfo = CustomTrackerInfo,
                                CanTrackerInterpolatePoints = false
                            };
                            ls.SelectionChanged += LsOnSelectionChanged;
                            _model.Series.Add(ls);
                        }
                    }
                    break;
                case RegView2D.SingleFunction:
                    {
                        // One line per value of the single input; line i stands for Values[i], the
                        // index fillActualSeries computes for each row. Lines start hidden, and
                        // FillVisibleFunction and FillGradientColor later choose which show and
                        // how they are coloured.
                        _series = new ValueSeria[InputSelector[SelectedSingleInput].Values.Count];
                        for (int fidx = 0; fidx < _series.Length; fidx++)
                        {
                            _series[fidx] = new ValueSeria();
                            LineSeries ls = new LineSeries
                            {
                                Title = $"{FuncSelector[SelectedSingleFunc].Name} [{InputSelector[SelectedSingleInput].Name}: {InputSelector[SelectedSingleInput].Values[fidx]}]",
                                IsVisible = false,
                                Selectable = true,
                                ToolTip = Properties.Resources.Oxy_toolTip,
                                MarkerType = MarkerType.None,
                                MarkerFill = Colors.Black.ToOxyColor(),
                                InterpolationAlgorithm = FuncSelector.IsSmooth ? InterpolationAlgorithms.CanonicalSpline : null,
                                CustomTrackerInfo = CustomTrackerInfo,
                                CanTrackerInterpolatePoints = false
                            };
                            ls.SelectionChanged += LsOnSelectionChanged;
                            _model.Series.Add(ls);
                        }
                    }
                    break;
                default:
                    break;
            }
            RebuildModel();
        }

        /// <summary>
        /// Spreads the gradient from GradientColorFrom to GradientColorTo over the visible lines in
        /// order. E.g. 5 visible lines get positions 0, 0.25, 0.5, 0.75 and 1. With one visible
        /// line the divisor is raised to 1, so that line gets position 0. Redrawing is optional so
        /// that callers can batch it.
        /// </summary>
        private void FillGradientColor(bool isInvalidatePlot = true)
        {
            var gc = ColorHelper.GetGradientStopCollection(new System.Windows.Media.Color[] { FuncSelector.GradientColorFrom.ToColor(), FuncSelector.GradientColorTo.ToColor() });
            var actualSeriesArray = Model.Series.Where(s => s.IsVisible).ToArray();
            var _lastIndex = (double)actualSeriesArray.Length - 1;
            if (_lastIndex < 1) _lastIndex = 1;
            int i = 0;
            foreach (var s in actualSeriesArray)
            {
                var ls = ((LineSeries)s);
                ls.Color = ColorHelper.GetRelativeColor(i / _lastIndex, gc).ToOxyColor();
                i++;
            }
            if (isInvalidatePlot)
                Model.InvalidatePlot(false);
        }

        private void FillVisibleFunction(bool isInvalidatePlot = true)
        {
            if (FuncSelector != null)
            {
                var isFSelIdxVis = true;
                var firstVisibleFuncIndex = -1;
                if (IsViewPopulateInputs)
                {
                    var viewCount = SingleFuncCountView;
                    if (viewCount > SingleFuncMaxDiapasonCountView)
                        viewCount = SingleFuncMaxDiapasonCountView;
                    // Step between shown lines across the range. E.g. a range of 10 and 4 lines
                    // give (10-1)/(4-1) = 3.
                    var increment = (double)(SingleFuncMaxDiapasonCountView - 1.0) / (viewCount - 1.0);
                    var currIdx = (double)0;
                    var count = 0;
                    var isVis = false;
                    for (var i = 0; i < Model.Series.Count; i++)
                    {
                        if (SingleFuncCountViewEnable)
                        {
                            isVis = false;
                            if ((i >= SingleFuncDiapasonIndexStart) && (i <= SingleFuncDiapasonIndexStop))
                            {
                                if ((i == SingleFuncDiapasonIndexStart) || (i == SingleFuncDiapasonIndexStop))
                                {
                                    count++;
                                    currIdx += increment;
                                    isVis = true;
                                }
                                else if ((count < (viewCount - 1)) && (i - SingleFuncDiapasonIndexStart >= currIdx))
                                {
                                    count++;
                                    currIdx += increment;
                                    isVis = true;
                                }
                            }
                        }
                        else
                        {
                            isVis = true;
                        }
                        if (isVis)
                        {
                            if (firstVisibleFuncIndex < 0)
                                firstVisibleFuncIndex = i;
                            // The flag name reads inversely: it stays true while the selected
                            // axis's line has not been found among the visible lines.
                            if (i == SelectedYAxisFunc)
                            {
                                isFSelIdxVis = false;
                            }
                        }
                        Model.Series[i].IsVisible = isVis;
                    }
                    // Visibility has just changed, so the gradient is reapplied to the new set of
                    // visible lines.
                    FillGradientColor(false);
                }
                else
                {
                    for (var i = 0; i < Model.Series.Count; i++)
                    {
                        if (Model.Series[i].IsVisible)
                        {
                            if (firstVisibleFuncIndex < 0)
                                firstVisibleFuncIndex = i;
                            if (i == SelectedYAxisFunc)
                            {
                                isFSelIdxVis = false;
                                break;
                            }
                        }
                    }
                }
                // When the selected axis's line is hidden, the first visible line takes over the Y
                // axis; otherwise the current axis and its markers are reapplied.
                if (isFSelIdxVis
                    && firstVisibleFuncIndex >= 0)
                {
                    SelectedYAxisFunc = firstVisibleFuncIndex;
                }
                else
                {
                    SetYAxis(SelectedYAxisFunc);
                }
                if (isInvalidatePlot)
                {
                    Model.InvalidatePlot(false);
                }
            }
        }

        /// <summary>
        /// Saves only the two selector states and the X-axis index with BinaryFormatter, replacing
        /// any existing file. Any exception gives false.
        /// </summary>
        public bool SaveState(string file_name)
        {
            var state = new Chart2DState();
            state.FuncSelectorState = FuncSelector.State;
            state.InputSelectorState = InputSelector.State;
            state.SelectedAxisX = SelectedAxisXInput;
            var formatter = new BinaryFormatter();
            try
            {
                using (var stream = new FileStream(file_name, FileMode.Create))
                {
                    formatter.Serialize(stream, state);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Gives false for a missing file. Otherwise it restores the selectors and then the X axis,
        /// whose setter rebuilds the model when the index changes. On any failure, including a type
        /// refused by StateFileBinder, function settings are reloaded from the registry and false
        /// is returned.
        /// </summary>
        public bool LoadState(string file_name)
        {
            if (!File.Exists(file_name))
                return false;
            var formatter = new BinaryFormatter();
            formatter.Binder = new StateFileBinder();
            try
            {
                Chart2DState state;
                using (var stream = new FileStream(file_name, FileMode.OpenOrCreate))
                {
                    state = (Chart2DState)formatter.Deserialize(stream);
                    InputSelector.Update(state.InputSelectorState);
                    FuncSelector.UpdateFromDefault(state.FuncSelectorState);
                    SelectedAxisXInput = state.SelectedAxisX;
                }
                return true;
            }
            catch (Exception)
            {
                FuncSelector.LoadFromRegistry();
            }
            return false;
        }

        /// <summary>
        /// Binds only the types that SaveState writes into a state file; any other type is refused
        /// with a SerializationException, and LoadState falls back as for an unreadable file.
        /// </summary>
        private sealed class StateFileBinder : System.Runtime.Serialization.SerializationBinder
        {
            /// <summary>
            /// Types accepted from a state file: the state classes and the collection types that
            /// hold their entries.
            /// </summary>
            private static readonly Type[] s_types =
            {
                typeof(Chart2DState), typeof(Chart2D_OxyPlot.FunctionSelectorState.FuncSelectorState),
                typeof(Dictionary<string, SeraiaAttrState>), typeof(KeyValuePair<string, SeraiaAttrState>), typeof(SeraiaAttrState),
                typeof(InputSelectorState), typeof(List<InputInfoState>), typeof(InputInfoState)
            };

            /// <summary>
            /// Resolves each type name as the stream records it. It accepts exact listed types,
            /// plus the runtime type of the default string equality comparer, which a Dictionary
            /// with string keys stores alongside its entries.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && (s_types.Contains(type) || type == EqualityComparer<string>.Default.GetType()))
                    return type;
                throw new System.Runtime.Serialization.SerializationException("Unexpected type in chart state file: " + typeName);
            }
        }

        /// <summary>
        /// Axes[0] is the X axis, so line i owns Axes[i+1]. Only the axis of index is shown, and
        /// its line gets square markers. The top valid index is the trailing default axis, which
        /// has no line. Indexes outside 0..Axes.Count-2, such as -1, change nothing.
        /// </summary>
        private void SetYAxis(int index)
        {
            if ((Model != null) && (Model.Axes != null))
            {
                if ((index >= 0) && (index < (Model.Axes.Count - 1)))
                {
                    var isVisible = false;
                    for (var i = 0; i < Model.Axes.Count - 1; i++)
                    {
                        LineSeries ls = null;
                        isVisible = i == index;
                        if (Model.Axes[i + 1].IsAxisVisible != isVisible)
                        {
                            Model.Axes[i + 1].IsAxisVisible = isVisible;
                        }
                        if (Model.Series.Count > i)
                        {
                            ls = Model.Series[i] as LineSeries;
                            if (ls != null)
                            {
                                ls.MarkerType = isVisible ? MarkerType.Square : MarkerType.None;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fallback Y axis keyed by FuncSelector.Count, appended last by createAxes. It is visible
        /// only when SelectedYAxisFunc points at it.
        /// </summary>
        private LinearAxis createDefaultYAxis()
        {
            return new LinearAxis
            {
                Key = FuncSelector.Count.ToString(),
                Title = "",
                Position = AxisPosition.Left,
                Minimum = 0,
                Maximum = 100,
                MaximumPadding = 100,
                MaximumRange = 1000,
                MinimumRange = 50,
                TickStyle = OxyPlot.Axes.TickStyle.Inside,
                IsAxisVisible = SelectedYAxisFunc == FuncSelector.Count,
                AxisTitleDistance = 30
            };
        }

        /// <summary>
        /// Order matters: buffers are filled from data, copied into line points, then axes are
        /// rebuilt from the buffer ranges, then visibility and the Y axis are applied, then a full
        /// redraw with data update runs. Nothing happens before CreateSeries has made buffers. The
        /// hollow-data check is signalled only when the state differs from the previous rebuild.
        /// </summary>
        private void RebuildModel()
        {
            if ((Model == null) || (_series == null))
            {
                return;
            }
            Model.IsLegendVisible = FuncSelector.IsLegendVisible;
            fillActualSeries();
            rebuildPlotSeries();
            createAxes();
            FillVisibleFunction(false);
            Model.InvalidatePlot(true);
            Chart2DState state = new Chart2DState();
            BackUpState(state);
            if ((_lastState == null) || (!_lastState.CompareFromMessage(state)))
            {
                OnPropertyChanged(() => "CheckShowMessageHollowData");
            }
            _lastState = state;
            OnPropertyChanged(() => ActualSeries);
        }

        /// <summary>
        /// Builds a map from X value to one slot per line, in parallel over all data rows. The
        /// buffers are then written in ascending order of the X input's known values, with NaN for
        /// X values no row produced. A row matches only when its fixed inputs equal the chosen
        /// values.
        /// </summary>
        private void fillActualSeries()
        {
            Trace.TraceInformation("Start Fill 2D Series");
            clearSeries();
            // A concurrent dictionary is used because rows are processed in parallel. TryAdd lets
            // the first row for an X create the slot array, and later rows with that X write into
            // the same array.
            var map = new System.Collections.Concurrent.ConcurrentDictionary<double, double[]>();
            switch (FuncSelector.RegViewType)
            {
                case RegView2D.MultipleFunctions:
                    {
                        // Multiple-function view: each matching row supplies every function's
                        // value at its X, and the X values are checked for gaps.
                        var dih = new DetectInputHollow(ORData.IsNormalizeData, ORData.IsNormalizeDataToDetectHollow);
                        Parallel.For(0, _data.RowCount, (row) =>
                        {
                            if (filter(row))
                            {
                                var x = _data.Input[row, _selectedAxisXInput];
                                dih.AddVal(x);
                                map.TryAdd(x, new double[_series.Length]);
                                for (var f = 0; f < _series.Length; f++)
                                {
                                    map[x][f] = _data.Value[row, f];
                                }
                            }
                        });
                        IsSelectedDataContainsHollow = dih.CheckIsDataContainsHollow();
                        // Data counts as available when more than one X value was collected.
                        IsSelectedDataAvaible = dih.CountVals > 1;
                    }
                    break;
                case RegView2D.SingleFunction:
                    {
                        // Single-function view: the single input may vary too. The row's
                        // single-input value selects the line slot, and only the selected
                        // function's value is stored there, so the other slots stay NaN.
                        var dih = Enumerable.Range(0, _series.Length).Select(_ => new DetectInputHollow(ORData.IsNormalizeData, ORData.IsNormalizeDataToDetectHollow)).ToArray();
                        Parallel.For(0, _data.RowCount, (row) =>
                        {
                            if (filterSingle(row))
                            {
                                var x = _data.Input[row, _selectedAxisXInput];
                                var idx = InputSelector[_selectedSingleInput].Values.IndexOf(_data.Input[row, _selectedSingleInput]);
                                dih[idx].AddVal(x);
                                map.TryAdd(x, Enumerable.Repeat(double.NaN, _series.Length).ToArray());
                                map[x][idx] = _data.Value[row, SelectedSingleFunc];
                            }
                        });
                        var maxCountVals = dih.Max(d => d.CountVals);
                        // Hollow when any line has no points, when lines differ in point count
                        // from the fullest line, or when any line has gaps in X. Available when at
                        // least one line has more than one value.
                        IsSelectedDataContainsHollow = dih.Any(d => (d.CountVals == 0) || (d.CountVals != maxCountVals)) || dih.Any(d => d.CheckIsDataContainsHollow());
                        IsSelectedDataAvaible = dih.Where(d => d.CountVals > 0).Count() > 0 && dih.Any(d => d.CountVals > 1);
                    }
                    break;
                default:
                    IsSelectedDataContainsHollow = true;
                    IsSelectedDataAvaible = false;
                    break;
            }
            if (map.Any())
            {
                // X values are looked up in the map by exact double equality with the input's
                // listed values.
                var xsorted = InputSelector[_selectedAxisXInput].Values.OrderBy(o => o).ToArray();
                foreach (var x in xsorted)
                {
                    for (var f = 0; f < _series.Length; f++)
                    {
                        if (map.ContainsKey(x))
                        {
                            _series[f].Add(map[x][f]);
                        }
                        else
                        {
                            _series[f].Add(double.NaN);
                        }
                    }
                }
            }
            Trace.TraceInformation("End Fill 2D Series");
        }

        /// <summary>
        /// Empties each buffer without changing how many buffers there are.
        /// </summary>
        private void clearSeries()
        {
            foreach (var r in _series)
                r.clear();
        }

        /// <summary>
        /// A row passes when every input other than the X and single inputs equals that input's
        /// CurrentValue according to Utils.Equals.
        /// </summary>
        private bool filterSingle(int row)
        {
            for (var j = 0; j < InputSelector.Count; j++)
            {
                if ((j != SelectedAxisXInput) && (j != _selectedSingleInput) && (!Utils.Equals(_data.Input[row, j], InputSelector[j].CurrentValue)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same test as filterSingle, but only the X input may vary.
        /// </summary>
        private bool filter(int row)
        {
            for (var j = 0; j < InputSelector.Count; j++)
            {
                if ((j != _selectedAxisXInput) && (!Utils.Equals(_data.Input[row, j], InputSelector[j].CurrentValue)))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Detaches the old axis handlers, then adds the X axis at index 0, one Y axis per buffer
        /// and the default axis last, giving _series.Length + 2 axes. Each axis renotifies
        /// IsChartsViewDefault on change.
        /// </summary>
        private void createAxes()
        {
            if (Model.Axes.Any())
            {
                foreach (var a in Model.Axes)
                {
                    a.AxisChanged -= Axis_AxisChanged;
                }
            }
            Model.Axes.Clear();
            Model.Axes.Add(createXAxis());
            for (var i = 0; i <= _series.Length; i++)
            {
                var yaxis = createYAxis(i);
                yaxis.AxisChanged += Axis_AxisChanged;
                Model.Axes.Add(yaxis);
            }
        }

        /// <summary>
        /// The range is the X input's min to max. When the two coincide within double.Epsilon, the
        /// absolute limits widen by 1 on each side, e.g. 5 and 5 give 4..6, so the axis keeps a
        /// nonzero span. The title is drawn with the combo box from GetCmb.
        /// </summary>
        private LinearAxis createXAxis()
        {
            var result = new LinearAxis
            {
                Title = ORData.SingnalInputNames[SelectedInputXAxisInfo.MyIndex],
                TitleControl = GetCmb,
                Position = AxisPosition.Bottom,
                Minimum = SelectedInputXAxisInfo.MinVal,
                Maximum = SelectedInputXAxisInfo.MaxVal,
                TickStyle = OxyPlot.Axes.TickStyle.Inside,
                AbsoluteMaximum = (Math.Abs(SelectedInputXAxisInfo.MaxVal - SelectedInputXAxisInfo.MinVal) <= double.Epsilon
                                    ? SelectedInputXAxisInfo.MinVal + 1
                                    : SelectedInputXAxisInfo.MaxVal),
                AbsoluteMinimum = (Math.Abs(SelectedInputXAxisInfo.MaxVal - SelectedInputXAxisInfo.MinVal) <= double.Epsilon
                                    ? SelectedInputXAxisInfo.MinVal - 1
                                    : SelectedInputXAxisInfo.MinVal),
                LabelFormatter = (double d) =>
                {
                    return String.Format("{0}", d);
                },
                AxisTitleDistance = 30
            };
            result.AxisChanged += Axis_AxisChanged;
            return result;
        }

        /// <summary>
        /// In multiple-function view each axis fits its own line. In single-function view every
        /// axis uses the overall min, max and largest interval, so all lines share one scale. The
        /// range is padded by 2.5% of interval on each side, e.g. min 10, max 50 and interval 40
        /// give 9..51. Zoom is limited to between interval/2 and 10 intervals.
        /// </summary>
        private LinearAxis createYAxis(int fidx)
        {
            if (fidx >= _series.Length)
                return createDefaultYAxis();
            var ser = _series[fidx];
            var min = (FuncSelector.RegViewType == RegView2D.MultipleFunctions) ? ser.Min : _series.Min(s => s.Min);
            var max = (FuncSelector.RegViewType == RegView2D.MultipleFunctions) ? ser.Max : _series.Max(s => s.Max);
            var interval = (FuncSelector.RegViewType == RegView2D.MultipleFunctions) ? ser.Interval : _series.Max(s => s.Interval);
            return new LinearAxis
            {
                Key = fidx.ToString(),
                Title = _model.Series[fidx].Title,
                Position = AxisPosition.Left,
                Minimum = min - (interval * 0.025),
                Maximum = max + (interval * 0.025),
                MaximumPadding = interval,
                MaximumRange = interval * 10,
                MinimumRange = interval / 2,
                TickStyle = OxyPlot.Axes.TickStyle.Inside,
                IsAxisVisible = SelectedYAxisFunc == fidx,
                LabelFormatter = (double d) =>
                {
                    return String.Format("{0}", d);
                },
                AxisTitleDistance = 30
            };
        }

        private void rebuildPlotSeries()
        {
            for (int i = 0; i < _series.Length; i++)
                fillPlot(i);
        }

        /// <summary>
        /// Point j pairs Values[j] of the X input with buffer entry j and stops at the shorter of
        /// the two. NaN entries are added as points too. The YAxisKey ties the line to its axis and
        /// is parsed back to an index by LsOnSelectionChanged.
        /// </summary>
        private void fillPlot(int funcIdx)
        {
            ValueSeria ser = _series[funcIdx];
            LineSeries ls = Model.Series[funcIdx] as LineSeries;
            if ((ser != null) && (ls != null))
            {
                ls.Points.Clear();
                IList<double> ix = SelectedInputXAxisInfo.Values;
                var vals = ser.Values;
                if (vals.Length > 0)
                {
                    for (int j = 0; j < ix.Count; j++)
                    {
                        if (j < ix.Count && j < vals.Count())
                        {
                            ls.Points.Add(new DataPoint(ix[j], vals[j]));
                        }
                    }
                }
                ls.YAxisKey = funcIdx.ToString();
            }
        }

        private static ORVChart2DViewController createPlotController()
        {
            return new ORVChart2DViewController();
        }

        /// <summary>
        /// Exports the current render canvas at the model's size on white and overlays a new
        /// watermark.
        /// </summary>
        private BitmapSource makeImgeSource()
        {
            PngExporter exporter = new PngExporter()
            {
                Width = (int)(Model.Width),
                Height = (int)(Model.Height),
                Background = OxyColors.White
            };
            var bmp = exporter.ExportToBitmap(Model.PlotView.RenderCanvas);
            return WaterMark.FlushWaterMarks2BitMapSource(bmp);
        }

        public void Copy2ClipboardAsPNG()
        {
            Clipboard.SetImage(makeImgeSource());
        }

        public void SaveAsPNG(string fileName)
        {
            PngExporter exporter = new PngExporter()
            {
                Width = (int)(Model.Width),
                Height = (int)(Model.Height),
                Background = OxyColors.White
            };
            var bmp = exporter.ExportToBitmap(Model.PlotView.RenderCanvas);
            WaterMark.FlushWaterMarks2PNGFile(bmp, fileName);
        }

        #endregion

        /// <summary>
        /// Passes each input's value in data row index to that input selector's Select.
        /// </summary>
        public void FixInputRow(int index)
        {
            for (int i = 0; i < InputSelector.Count; i++)
            {
                var info = InputSelector[i];
                double val = _data.Input[index, i];
                info.Select(val);
            }
        }

        #region settings

        /// <summary>
        /// A missing, blank or unparsable registry value leaves the flag false.
        /// </summary>
        private void LoadSettings()
        {
            string reg = String.Empty;
            RegHelpers.ReadRegistryString(RegMain, "IsDisableMessage2DHollowData", ref reg);
            bool isDisabled = false;
            if (!string.IsNullOrWhiteSpace(reg) && bool.TryParse(reg, out isDisabled))
            {
                IsDisabledMessage2DHollowData = isDisabled;
            }
        }

        private void SaveSettings()
        {
            RegHelpers.SaveRegistryString(RegMain, "IsDisableMessage2DHollowData", IsDisabledMessage2DHollowData.ToString());
        }

        #endregion

        #region events handlers

        /// <summary>
        /// Redraws without updating data when a cached legend, error or title control changes size.
        /// </summary>
        private void Control_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Model.InvalidatePlot(false);
        }

        /// <summary>
        /// Only IsChartError is handled. While the chart is in error, plot manipulation is disabled
        /// and the model shows the control from GetError.
        /// </summary>
        private void Chart2DViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var m = sender as Chart2DViewModel;
            if (m != null)
            {
                if (e.PropertyName == Notify.GetPropertyName(() => m.IsChartError))
                {
                    Controller.IsManipulationEnabled = !m.IsChartError;
                    if (Model != null)
                    {
                        Model.IsCustomError = m.IsChartError;
                    }
                }
            }
        }

        /// <summary>
        /// Routes the selector's X-axis change through the property, so the swap and rebuild rules
        /// apply.
        /// </summary>
        private void InputSelectorOnAxisXChanged(object sender, EventArgs eventArgs)
        {
            SelectedAxisXInput = InputSelector.SelectedAxisX;
        }

        /// <summary>
        /// A new fixed input value changes which rows match, so buffers, points and axes are
        /// refilled, but lines are not recreated.
        /// </summary>
        private void InputSelectorOnInputValueSelected(object sender, EventArgs eventArgs)
        {
            RebuildModel();
        }

        /// <summary>
        /// Applies the legend flag only when it differs, and renotifies Model so the view
        /// refreshes.
        /// </summary>
        private void LegendVisibleChange(object sender, EventArgs eventArgs)
        {
            if (Model.IsLegendVisible != FuncSelector.IsLegendVisible)
            {
                Model.IsLegendVisible = FuncSelector.IsLegendVisible;
                OnPropertyChanged(() => Model);
            }
        }

        /// <summary>
        /// A view-type change alters both the number and the meaning of the lines, so series are
        /// recreated after the dependent properties are renotified.
        /// </summary>
        private void RegViewChange(object sender, EventArgs eventArgs)
        {
            OnPropertyChanged(() => IsViewStrategyFunctions);
            OnPropertyChanged(() => IsViewPopulateInputs);
            OnPropertyChanged(() => InputSelectorView);
            OnPropertyChanged(() => IsInputSelectorView);
            OnPropertyChanged(() => HeaderRegView2D);
            CreateSeries();
        }

        private void GradientColorChange(object sender, EventArgs eventArgs)
        {
            FillGradientColor();
        }

        /// <summary>
        /// Switches every line between canonical spline and straight segments and redraws without
        /// refilling data.
        /// </summary>
        private void SmoothChange(object sender, EventArgs eventArgs)
        {
            foreach (var ser in Model.Series)
            {
                var ls = ser as LineSeries;
                if (ls != null)
                {
                    ls.InterpolationAlgorithm = FuncSelector.IsSmooth ? InterpolationAlgorithms.CanonicalSpline : null;
                }
            }
            Model.InvalidatePlot(false);
        }

        /// <summary>
        /// Clicking a line selects its Y axis through the key set in fillPlot. The selection is
        /// cleared at once, so the only effect of the click is the axis switch.
        /// </summary>
        private void LsOnSelectionChanged(object sender, EventArgs eventArgs)
        {
            var ls = sender as LineSeries;
            if ((ls != null) && (ls.IsSelected() == true))
            {
                int index = int.Parse(ls.YAxisKey);
                SelectedYAxisFunc = index;
                ls.ClearSelection();
            }
        }

        /// <summary>
        /// The event index is a function index and is used directly as the Model.Series index. It
        /// throws when that series is not a line series.
        /// </summary>
        private void FuncColorChange(object sender, FuncSelector.IndexEventArg indexEventArg)
        {
            var line = Model.Series[indexEventArg.Index] as LineSeries;
            if (line == null)
                throw new Exception("No LineSeries object");
            line.Color = FuncSelector[indexEventArg.Index].Color;
            Model.InvalidatePlot(false);
        }

        /// <summary>
        /// A function that becomes visible takes the Y axis when no function axis is selected. When
        /// the function owning the selected axis is hidden, selection moves to the first visible
        /// function. The line's visibility then follows FuncSelector, and the legend list is
        /// renotified.
        /// </summary>
        private void FuncVisibleChange(object sender, FuncSelector.IndexEventArg indexEventArg)
        {
            if (FuncSelector[indexEventArg.Index].IsVisible)
            {
                if (SelectedYAxisFunc < 0 || SelectedYAxisFunc >= FuncSelector.Count)
                {
                    SelectedYAxisFunc = indexEventArg.Index;
                }
            }
            else if (SelectedYAxisFunc == indexEventArg.Index)
            {
                SelectedYAxisFunc = FuncSelector.FirstVisibleFuncIndex;
            }
            Model.Series[indexEventArg.Index].IsVisible = FuncSelector[indexEventArg.Index].IsVisible;
            OnPropertyChanged(() => ActualSeries);
            Model.InvalidatePlot(false);
        }

        /// <summary>
        /// Any zoom or pan on any axis may change whether the view is still the default.
        /// </summary>
        private void Axis_AxisChanged(object sender, AxisChangedEventArgs e)
        {
            OnPropertyChanged(() => IsChartsViewDefault);
        }

        #endregion

        #region settings window function

        /// <summary>
        /// Captures everything RestoreState reapplies, and what CompareFromMessage compares between
        /// snapshots.
        /// </summary>
        public void BackUpState(Chart2DState backupState)
        {
            backupState.FuncSelectorState = FuncSelector.State;
            backupState.InputSelectorState = InputSelector.State;
            backupState.SelectedAxisX = SelectedAxisXInput;
            backupState.SelectedFunction = SelectedSingleFunc;
            backupState.SelectedInput = SelectedSingleInput;
            backupState.GradientColorFrom = FuncSelector.GradientColorFrom;
            backupState.GradientColorTo = FuncSelector.GradientColorTo;
            backupState.RegViewType = (int)FuncSelector.RegViewType;
            backupState.IsSmooth = FuncSelector.IsSmooth;
            backupState.SingleFuncCountView = SingleFuncCountView;
            backupState.SingleFuncDiapasonIndexStart = SingleFuncDiapasonIndexStart;
            backupState.SingleFuncDiapasonIndexStop = SingleFuncDiapasonIndexStop;
        }

        /// <summary>
        /// Order matters: selectors come first, then X axis, function and single input, each of
        /// whose setters may rebuild, then view options through FuncSelector events. Range and
        /// count come last, so the backed-up values override the clamping that onChangeInput
        /// applied while inputs changed.
        /// </summary>
        public void RestoreState(Chart2DState backupState)
        {
            InputSelector.Update(backupState.InputSelectorState);
            FuncSelector.UpdateFromDefault(backupState.FuncSelectorState);
            SelectedAxisXInput = backupState.SelectedAxisX;
            SelectedSingleFunc = backupState.SelectedFunction;
            SelectedSingleInput = backupState.SelectedInput;
            FuncSelector.GradientColorFrom = backupState.GradientColorFrom;
            FuncSelector.GradientColorTo = backupState.GradientColorTo;
            FuncSelector.RegViewType = (RegView2D)backupState.RegViewType;
            FuncSelector.IsSmooth = backupState.IsSmooth;
            SingleFuncCountView = backupState.SingleFuncCountView;
            SingleFuncDiapasonIndexStart = backupState.SingleFuncDiapasonIndexStart;
            SingleFuncDiapasonIndexStop = backupState.SingleFuncDiapasonIndexStop;
        }

        /// <summary>
        /// The dialog edits this view model live through DataContext, and cancelling restores the
        /// snapshot taken before it opened. On accept, a difference from that snapshot signals the
        /// hollow-data check, and the new state becomes _lastState for the next RebuildModel
        /// comparison.
        /// </summary>
        public void ShowSettings(Window owner)
        {
            var lastBackSettings = new Chart2DState();
            IsShowSettings = true;
            var sets = new Chart2DSettingsWindow();
            sets.Owner = owner;
            BackUpState(lastBackSettings);
            sets.DataContext = this;
            if (!sets.ShowDialog().GetValueOrDefault(false))
            {
                RestoreState(lastBackSettings);
                IsShowSettings = false;
                return;
            }
            IsShowSettings = false;
            var state = new Chart2DState();
            BackUpState(state);
            if (!lastBackSettings.CompareFromMessage(state))
            {
                OnPropertyChanged(() => "CheckShowMessageHollowData");
            }
            _lastState = state;
        }

        /// <summary>
        /// Each read creates a new command, which passes its parameter as the dialog owner.
        /// </summary>
        public ICommand ShowSettingsCommand
        {
            get
            {
                return new BaseCommand((win) => ShowSettings(win as Window));
            }
        }

        #endregion

        /// <summary>
        /// Undoes the setup: it detaches series, axis, selector and own handlers, clears the model,
        /// writes the hollow-data flag to the registry and drops the data. Model and Controller
        /// become null, so members that use them must not run afterwards.
        /// </summary>
        public override void Dispose()
        {
            PropertyChanged -= Chart2DViewModel_PropertyChanged;
            if ((_model.Series != null) && (_model.Series.Any()))
            {
                foreach (Series ls in _model.Series)
                {
                    ls.SelectionChanged -= LsOnSelectionChanged;
                }
                _model.Series.Clear();
            }
            if (Model.Axes.Any())
            {
                foreach (var a in Model.Axes)
                {
                    a.AxisChanged -= Axis_AxisChanged;
                }
            }
            Model.Axes.Clear();
            Model = null;
            Controller = null;
            InputSelector.AxisXChanged -= InputSelectorOnAxisXChanged;
            InputSelector.InputValueSelected -= InputSelectorOnInputValueSelected;
            FuncSelector.LegendVisibleChange -= LegendVisibleChange;
            FuncSelector.RegViewChange -= RegViewChange;
            FuncSelector.VisibleChange -= FuncVisibleChange;
            FuncSelector.ColorChange -= FuncColorChange;
            FuncSelector.GradientColorChange -= GradientColorChange;
            FuncSelector.SmoothChange -= SmoothChange;
            SaveSettings();
            _data = null;
        }
    }
}
