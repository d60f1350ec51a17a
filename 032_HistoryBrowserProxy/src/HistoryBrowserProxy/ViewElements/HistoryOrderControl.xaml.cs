/*
 * Draws a history of time events as a time-grid graph and hands it to the glayout element, with a
 * slider controlling zoom. ShowTimeGridGraphic builds a new GraphTime on each call. It flattens
 * and sorts the event tree, creates one row group per instance name, places events as children,
 * and adds broker chains and relations between them. Changing ItemsSource, the stroke and fill
 * properties or IsViewAllObjects triggers a full rebuild, while PaddingGraph and
 * IsRelationsColorRandom patch the existing graph and re-render it. Ctrl+wheel moves the slider
 * one step, and SliderGraph_ValueChanged turns the slider position into a zoom percentage.
 */
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.HistoryOrder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using eltavio;
using CSGeneratorEnums;
using BrineLia;
using WPFGraph;
using WPFGraph.EnumTypes;
using WPFGraph.Interface;
using WPFGraph.Model;
using WPFGraph.ViewElements;
using System.Windows.Input;

namespace HistoryBrowserProxy.ViewElements
{
    /// <summary>
    /// График истории событий
    /// </summary>
    public partial class HistoryOrderControl : UserControl
    {
        public HistoryOrderControl()
        {
            InitializeComponent();

            // The tunnelling preview event fires before glayout's descendants see the wheel, so
            // marking it handled for Ctrl+wheel stops it from also scrolling the view.
            this.glayout.PreviewMouseWheel += Glayout_PreviewMouseWheel;
        }

        /// <summary>
        /// Источник коллекции объектов
        /// </summary>
        public IEnumerable<ITimeEvent> ItemsSource
        {
            get => (IEnumerable<ITimeEvent>)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Defaults to null. Only assigning a different collection runs the callback, because the
        /// control does not subscribe to collection-change events, so changing items in place does
        /// not rebuild the graph.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable<ITimeEvent>), typeof(HistoryOrderControl), new UIPropertyMetadata(null, new PropertyChangedCallback(ItemsSourcePropertyChanged)));

        private static void ItemsSourcePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            if (sd != null)
            {
                // Throws the current graph away and rebuilds it from ItemsSource.
                sd.ShowTimeGridGraphic();
            }
        }

        /// <summary>
        /// Толщина линии объекта
        /// </summary>
        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(HistoryOrderControl), new UIPropertyMetadata(2.0, new PropertyChangedCallback(StrokeThicknessPropertyChanged)));

        private static void StrokeThicknessPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            if (sd != null)
            {
                sd.ShowTimeGridGraphic();
            }
        }

        /// <summary>
        /// Пунктирные линии объекта
        /// </summary>
        public DoubleCollection StrokeDashArray
        {
            get => (DoubleCollection)GetValue(StrokeDashArrayProperty);
            set => SetValue(StrokeDashArrayProperty, value);
        }

        /// <summary>
        /// Defaults to null; any change triggers a full rebuild.
        /// </summary>
        public static readonly DependencyProperty StrokeDashArrayProperty =
            DependencyProperty.Register("StrokeDashArray", typeof(DoubleCollection), typeof(HistoryOrderControl), new UIPropertyMetadata(null, new PropertyChangedCallback(StrokeDashArrayPropertyChanged)));

        private static void StrokeDashArrayPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            if (sd != null)
            {
                sd.ShowTimeGridGraphic();
            }
        }

        /// <summary>
        /// Закрашивание
        /// </summary>
        public Brush Fill
        {
            get => (Brush)GetValue(FillProperty);
            set => SetValue(FillProperty, value);
        }

        /// <summary>
        /// Defaults to Brushes.Black; any change triggers a full rebuild.
        /// </summary>
        public static readonly DependencyProperty FillProperty =
            DependencyProperty.Register("Fill", typeof(Brush), typeof(HistoryOrderControl), new UIPropertyMetadata(Brushes.Black, new PropertyChangedCallback(FillPropertyChanged)));

        private static void FillPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            if (sd != null)
            {
                sd.ShowTimeGridGraphic();
            }
        }

        /// <summary>
        /// Закрашивание линий у объекта
        /// </summary>
        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        /// <summary>
        /// Defaults to Brushes.Black; any change triggers a full rebuild.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.Register("Stroke", typeof(Brush), typeof(HistoryOrderControl), new UIPropertyMetadata(Brushes.Black, new PropertyChangedCallback(StrokePropertyChanged)));

        private static void StrokePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            if (sd != null)
            {
                sd.ShowTimeGridGraphic();
            }
        }

        /// <summary>
        /// Показать все объекты (в том числе внутренние)
        /// </summary>
        public bool IsViewAllObjects
        {
            get => (bool)GetValue(IsViewAllObjectsProperty);
            set => SetValue(IsViewAllObjectsProperty, value);
        }

        /// <summary>
        /// When true, the rebuild adds a leading None group and shows every flattened event. When
        /// false, only events with IsView or a profile code are shown.
        /// </summary>
        public static readonly DependencyProperty IsViewAllObjectsProperty =
            DependencyProperty.Register("IsViewAllObjects", typeof(bool), typeof(HistoryOrderControl), new UIPropertyMetadata(false, new PropertyChangedCallback(IsViewAllObjectsPropertyChanged)));

        private static void IsViewAllObjectsPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            if (sd != null)
            {
                sd.ShowTimeGridGraphic();
            }
        }

        /// <summary>
        /// Отступ графа
        /// </summary>
        public double PaddingGraph
        {
            get => (double)GetValue(PaddingGraphProperty);
            set => SetValue(PaddingGraphProperty, value);
        }

        /// <summary>
        /// Defaults to 50.0, which gives a Thickness of (50, 5, 50, 5): only the left and right
        /// sides follow this value, and top and bottom stay fixed at 5.
        /// </summary>
        public static readonly DependencyProperty PaddingGraphProperty =
            DependencyProperty.Register("PaddingGraph", typeof(double), typeof(HistoryOrderControl), new UIPropertyMetadata(50.0, new PropertyChangedCallback(PaddingGraphPropertyChanged)));

        private static void PaddingGraphPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            // Before the first graph exists, the change is skipped; ShowTimeGridGraphic reads
            // PaddingGraph when it builds the graph, so the value still takes effect.
            if (sd != null && sd.glayout.Graph != null)
            {
                (sd.glayout.Graph as IGraph).Padding = new Thickness(sd.PaddingGraph, 5, sd.PaddingGraph, 5);
                // Re-renders the existing graph instead of rebuilding it, so event elements and
                // relations are kept.
                sd.glayout.RenderGraph();
            }
        }

        /// <summary>
        /// Разноцветные связи
        /// </summary>
        public bool IsRelationsColorRandom
        {
            get => (bool)GetValue(IsRelationsColorRandomProperty);
            set => SetValue(IsRelationsColorRandomProperty, value);
        }

        public static readonly DependencyProperty IsRelationsColorRandomProperty =
            DependencyProperty.Register("IsRelationsColorRandom", typeof(bool), typeof(HistoryOrderControl), new UIPropertyMetadata(false, new PropertyChangedCallback(IsRelationsColorRandomPropertyChanged)));

        private static void IsRelationsColorRandomPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            HistoryOrderControl sd = obj as HistoryOrderControl;
            // Patches only the flag on the current graph, so relation colours change without
            // rebuilding the events.
            if (sd != null && sd.glayout.Graph != null)
            {
                (sd.glayout.Graph as IGraph).IsRelationsColorRandom = sd.IsRelationsColorRandom;
                sd.glayout.RenderGraph();
            }
        }

        /// <summary>
        /// Строка статуса на подсказке
        /// </summary>
        public string StatusBar
        {
            get => (string)GetValue(StatusBarProperty);
            set => SetValue(StatusBarProperty, value);
        }

        /// <summary>
        /// Has no change callback, so setting it never rebuilds or re-renders the graph.
        /// </summary>
        public static readonly DependencyProperty StatusBarProperty =
            DependencyProperty.Register("StatusBar", typeof(string), typeof(HistoryOrderControl), new UIPropertyMetadata(null));

        /// <summary>
        /// Видимость строки статуса на подсказке
        /// </summary>
        public Visibility VisibilityStatusBar
        {
            get => (Visibility)GetValue(VisibilityStatusBarProperty);
            set => SetValue(VisibilityStatusBarProperty, value);
        }

        /// <summary>
        /// Defaults to Visible and has no change callback.
        /// </summary>
        public static readonly DependencyProperty VisibilityStatusBarProperty =
            DependencyProperty.Register("VisibilityStatusBar", typeof(Visibility), typeof(HistoryOrderControl), new UIPropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Положение ползунка масштабирования в процентах
        /// </summary>
        public double ZoomScaleProc
        {
            get => (double)GetValue(ZoomScaleProcProperty);
            set => SetValue(ZoomScaleProcProperty, value);
        }

        /// <summary>
        /// Defaults to 100.0 and has no change callback.
        /// </summary>
        public static readonly DependencyProperty ZoomScaleProcProperty =
            DependencyProperty.Register("ZoomScaleProc", typeof(double), typeof(HistoryOrderControl), new PropertyMetadata(100.0));

        /// <summary>
        /// Значение положения ползунка масштабирования
        /// </summary>
        public double ZoomSliderValue
        {
            get { return (double)GetValue(ZoomSliderValueProperty); }
            set { SetValue(ZoomSliderValueProperty, value); }
        }

        /// <summary>
        /// Defaults to 8.0. With a slider Maximum of 16, that position maps to 100% in
        /// SliderGraph_ValueChanged.
        /// </summary>
        public static readonly DependencyProperty ZoomSliderValueProperty =
            DependencyProperty.Register("ZoomSliderValue", typeof(double), typeof(HistoryOrderControl), new PropertyMetadata(8.0));

        /// <summary>
        /// Команда обработки клика по событию
        /// </summary>
        public ICommand EventClickCommand
        {
            get => (ICommand)GetValue(EventClickCommandProperty);
            set => SetValue(EventClickCommandProperty, value);
        }

        public static readonly DependencyProperty EventClickCommandProperty =
            DependencyProperty.Register("EventClickCommand", typeof(ICommand), typeof(HistoryOrderControl), new PropertyMetadata(null));

        /// <summary>
        /// Режим загрузки
        /// </summary>
        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        /// <summary>
        /// Has no change callback, so toggling it does not touch the graph.
        /// </summary>
        public static readonly DependencyProperty IsLoadingProperty =
            DependencyProperty.Register("IsLoading", typeof(bool), typeof(HistoryOrderControl), new UIPropertyMetadata(false));

        /// <summary>
        /// Each wheel notch moves the slider by exactly one step whatever the size of Delta, and
        /// only while ViewUtils reports Ctrl down. Without Ctrl the wheel passes through unhandled.
        /// </summary>
        private void Glayout_PreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (ViewUtils.IsControlDown)
            {
                var slice = this.sliderGraph.Value;
                //если энтер отрицательный  то вычитание  положительный прибавление
                slice += e.Delta > 0 ? 1 : -1;

                // Clamps to the slider range. For example, Value 16 with Maximum 16 and a positive
                // Delta stays at 16.
                if (slice > this.sliderGraph.Maximum)
                {
                    slice = this.sliderGraph.Maximum;
                }
                else if (slice < this.sliderGraph.Minimum)
                {
                    slice = this.sliderGraph.Minimum;
                }

                // Setting Value raises the slider's ValueChanged event whenever the value actually
                // changes.
                this.sliderGraph.Value = slice;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Maps raw instance names to display labels. It is cleared at the start of every rebuild
        /// because the TradingPlugin and Brokerage labels depend on the current event list.
        /// </summary>
        private Dictionary<string, string> _nameCache = new Dictionary<string, string>();

        /// <summary>
        /// Fixed labels cover UserInterface, ATEngine and TradingServer. TradingPlugin and
        /// Brokerage take their label from the first ProfileConnectedWithParamsEvent in the list;
        /// any other name, or those two without such an event, maps to itself.
        /// </summary>
        private string GetInstanceTrueName(string source, ITimeEvent[] list)
        {
            if (_nameCache.ContainsKey(source))
            {
                return _nameCache[source];
            }
            string result = source;

            if (source == EGroupContentFromHistoryOrder.UserInterface.ToString())
            {
                result = "User Interface";
            }
            else if (source == EGroupContentFromHistoryOrder.ATEngine.ToString())
            {
                result = "Auto Trading Engine";
            }
            else if (source == EGroupContentFromHistoryOrder.TradingPlugin.ToString() ||
                source == EGroupContentFromHistoryOrder.Brokerage.ToString())
            {
                // Only the first matching record counts, so with several connection events the
                // later ones never affect the labels.
                var data = list.FirstOrDefault(v => v is IRecordView && (v as IRecordView).RData.Data is ProfileConnectedWithParamsEvent);
                if (data != null)
                {
                    var cdata = (data as IRecordView).RData.Data as ProfileConnectedWithParamsEvent;
                    if (source == EGroupContentFromHistoryOrder.TradingPlugin.ToString())
                    {
                        // For example, a profileName of "Main" gives "Trading Plugin - Main".
                        result = string.Format("Trading Plugin - {0}", cdata.profileName);
                    }
                    else
                    {
                        result = cdata.pluginName;
                    }
                }
            }
            else if (source == EGroupContentFromHistoryOrder.TradingServer.ToString())
            {
                result = "Trading Server";
            }

            // The result is cached even when it fell back to the raw source, so each name is
            // resolved at most once per rebuild and the ContainsKey check above prevents a
            // duplicate-key Add.
            _nameCache.Add(source, result);
            return _nameCache[source];
        }

        private void ShowTimeGridGraphic()
        {
            // Must run before any labels are resolved, or labels from the previous ItemsSource
            // could leak into the new graph.
            _nameCache.Clear();
            GraphTime idata = new GraphTime();
            idata.IsRelationsColorRandom = IsRelationsColorRandom;
            idata.IsEqualsWidthRootGroup = true;
            // Uses the same Thickness shape as PaddingGraphPropertyChanged, so the two paths give
            // the same padding.
            idata.Padding = new Thickness(PaddingGraph, 5, PaddingGraph, 5);
            // A null or empty source skips all building, and the empty GraphTime is still assigned
            // at the end, which clears the display.
            if (ItemsSource != null && ItemsSource.Any())
            {
                // для связей
                List<TimeEventOrderBroker> listBroker = new List<TimeEventOrderBroker>();

                string name = EGroupContentFromHistoryOrder.TradingPlugin.ToString();
                string brokerName = EGroupContentFromHistoryOrder.Brokerage.ToString();
                // The position in this list becomes the group index passed to
                // AddVisualElementTimeRange, which sets the row order of the groups.
                List<string> groups = new string[] {
                    (EGroupContentFromHistoryOrder.UserInterface).ToString(),
                    (EGroupContentFromHistoryOrder.ATEngine).ToString(),
                    (EGroupContentFromHistoryOrder.TradingServer).ToString(),
                    name,
                    brokerName}.ToList();
                // Cast throws if any flattened node is not an IRecordViewTimeEvent. Sorting by
                // OrderZ, then IndexFromFirstParent, then TimeEvent fixes the index i each event
                // gets in the placement loops below.
                var list = BrineLia.TreeBase.GetFlatList(ItemsSource).Cast<IRecordViewTimeEvent>()
                    .OrderBy(o => o.OrderZ).ThenBy(o => o.IndexFromFirstParent).ThenBy(o => o.TimeEvent).ToArray();
                IRecordViewTimeEvent[] showEvents = null;



                // Records with these codes are handled as global profile events in the placement
                // loop, not only as children of their instance group.
                string[] profilesCode = new string[] { "TC", "TE", "TD" };

                if (IsViewAllObjects)
                {
                    // Inserting at 0 shifts every other group's index by one.
                    groups.Insert(0, EGroupContentFromHistoryOrder.None.ToString());
                    showEvents = list;
                }
                else
                {
                    showEvents = list.Where(r => r.IsView ||
                        profilesCode.Contains((r as IRecordView).RData.Code))
                        .ToArray();
                }

                // определяем время начала и окончания всех событий
                var alltimes = list.Select(o => o.TimeEvent).Distinct();
                // maxt receives the earliest time and mint the latest, as the names stand. The
                // range comes from all events, not only the shown ones.
                var maxt = alltimes.Min();
                var mint = alltimes.Max();

                // создаём группы
                foreach (var item in groups)
                {
                    // A group is created only if some shown event belongs to it. Brokerage is the
                    // exception and is always created, because broker elements are built below
                    // from TradingPlugin events rather than taken from showEvents.
                    if (!item.Equals(brokerName) && !showEvents.Any(v => v.InstanceName.Equals(item)))
                    {
                        continue;
                    }

                    // Widening the range by 1 ms on each side keeps the earliest and latest events
                    // strictly inside every group's range. A failed add only shows a message, and
                    // the loop continues.
                    if (!idata.AddVisualElementTimeRange(maxt.AddMilliseconds(-1), mint.AddMilliseconds(1), GetInstanceTrueName(item, list), groups.IndexOf(item), false, false))
                    {
                        MessageBox.Show("Ошибка добавления AddVisualElementTimeRange");
                    }
                }

                ETimeProgressType timeType = ETimeProgressType.Equally;
                // Stays false until the first shown event without a profile code, then stays true
                // for the rest of the loop.
                bool isSymbol = false;

                // упорядочиваем объекты внутри групп
                for (int i = 0; i < showEvents.Count(); i++)
                {
                    IRecordViewTimeEvent data = showEvents.ElementAt(i);

                    if (!isSymbol)
                    {
                        if (!profilesCode.Contains(data.RData.Code))
                        {
                            isSymbol = true;
                        }
                    }

                    // Profile-coded events seen before isSymbol turns true get no element at all.
                    // For example, with the order TC, X, TE: TC is dropped, X becomes a child, and
                    // TE becomes a global element.
                    if (profilesCode.Contains(data.RData.Code))
                    {
                        if (isSymbol)
                        {
                            TimeGlobalEventOrder idataG = new TimeGlobalEventOrder(data);
                            if (!idata.AddVisualElementTime(idataG.TimeEvent, idataG, timeType, i, true))
                            {
                                MessageBox.Show("Error AddVisualElementTime");
                            }
                        }
                    }

                    // Non-profile events always become children of their instance group.
                    // Profile-coded events also do so once isSymbol is true and they have IsView,
                    // so they appear twice.
                    if (!profilesCode.Contains(data.RData.Code) ||
                        (isSymbol && data.IsView))
                    {
                        if (!idata.AddVisualElementTimeChild(GetInstanceTrueName(data.InstanceName, list), data.TimeEvent, data, timeType, i, true))
                        {
                            MessageBox.Show("Ошибка добавления AddVisualElementTimeChild");
                        }
                    }

                    if (data.InstanceName.Equals(name))
                    {
                        bool isIndicatorEvent = false;
                        // The cast expects every TradingPlugin event to be a TimeEventOrder. The
                        // codes are compared case-sensitively, so "t0" must be lower case.
                        switch ((data as TimeEventOrder).RData.Code)
                        {
                            case "AP":
                            case "AN":
                            case "T1":
                            case "t0":
                            case "TA":
                                {
                                    isIndicatorEvent = true;
                                    break;
                                }
                        }

                        if (isIndicatorEvent)
                        {
                            var d = new TimeEventOrderBroker(data as TimeEventOrder, brokerName);
                            // Broker handling continues only when the wrapper resolves to the
                            // Brokerage instance and is visible; otherwise this event gets no
                            // broker elements.
                            if (d.InstanceName == brokerName && d.IsView)
                            {
                                // Visible targets are placed at the same index i in the Brokerage
                                // group and chained in order. For example, with targets A, B
                                // (hidden) and C, the links are data→A and A→C. These wrappers are
                                // not added to listBroker.
                                if (d.Targets != null && d.Targets.Any())
                                {
                                    TimeEventOrderBroker prev = null;
                                    foreach (var item in d.Targets)
                                    {
                                        var tt = new TimeEventOrderBroker(item, brokerName, true);
                                        if (tt.IsView)
                                        {
                                            if (!idata.AddVisualElementTimeChild(GetInstanceTrueName(tt.InstanceName, list), tt.TimeEvent, tt, timeType, i, tt.IsReal))
                                            {
                                                MessageBox.Show("Ошибка добавления AddVisualElementTimeChild");
                                            }
                                            if (prev == null)
                                            {
                                                if (!idata.AddRelation(data, tt))
                                                {
                                                    MessageBox.Show("Ошибка добавления AddRelation");
                                                }
                                            }
                                            else if (!idata.AddRelation(prev, tt))
                                            {
                                                MessageBox.Show("Ошибка добавления AddRelation");
                                            }
                                            prev = tt;
                                        }
                                    }
                                }
                                else
                                {
                                    // Only wrappers without targets go into listBroker, which the
                                    // dependency passes below use to skip or link events.
                                    listBroker.Add(d);

                                    // A wrapper related to its parent is placed one slot earlier,
                                    // and its relation runs from the wrapper to data instead of
                                    // from data to the wrapper.
                                    if (!idata.AddVisualElementTimeChild(GetInstanceTrueName(d.InstanceName, list), d.TimeEvent, d, timeType, d.IsRelateToParent ? i - 1 : i, d.IsReal))
                                    {
                                        MessageBox.Show("Ошибка добавления AddVisualElementTimeChild");
                                    }
                                    if (d.IsRelateToParent)
                                    {
                                        if (!idata.AddRelation(d, data))
                                        {
                                            MessageBox.Show("Ошибка добавления AddRelation");
                                        }
                                    }
                                    else if (!idata.AddRelation(data, d))
                                    {
                                        MessageBox.Show("Ошибка добавления AddRelation");
                                    }

                                    if (d.ReturnTarget != null)
                                    {
                                        // Builds a further wrapper from d for the return leg. It
                                        // is linked from d and also recorded in listBroker, so the
                                        // dependency pass skips its return target.
                                        TimeEventOrderBroker t = new TimeEventOrderBroker(d, brokerName);
                                        if (t.IsView)
                                        {
                                            if (!idata.AddVisualElementTimeChild(GetInstanceTrueName(t.InstanceName, list), t.TimeEvent, t, timeType, i, d.IsReal))
                                            {
                                                MessageBox.Show("Ошибка добавления AddVisualElementTimeChild");
                                            }
                                            listBroker.Add(t);
                                            if (!idata.AddRelation(d, t, true))
                                            {
                                                MessageBox.Show("Ошибка добавления AddRelation");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // добавление зависимостей между элементами
                for (int i = 0; i < showEvents.Count(); i++)
                {
                    var d = showEvents.ElementAt(i);
                    // Events that are a distinct-target Source or a ReturnTarget of a listBroker
                    // entry already got their links above and are skipped here. All other shown
                    // events get a link from the relation found by FindRevertRelation, if any.
                    if (!listBroker.Any(r => (r.Source == d && r.Source != r.Target) || r.ReturnTarget == d))
                    {
                        var relation = TimeEventBase.FindRevertRelation(d, true);
                        if (relation != null && !idata.AddRelation(relation, d))
                        {
                            MessageBox.Show("Ошибка добавления зависимости элементов");
                        }
                    }
                }
                foreach (var item in listBroker)
                {
                    // Links a broker entry to its own target only when the target differs from the
                    // source and is actually shown, so no relation points to an element that was
                    // never added.
                    if (item.Source != item.Target && showEvents.Contains(item.Target))
                    {
                        if (!idata.AddRelation(item, item.Target))
                        {
                            MessageBox.Show("Ошибка добавления AddRelation");
                        }
                    }
                }
            }
            // Replaces the previous graph completely; nothing from the old GraphTime is reused.
            this.glayout.Graph = idata;
        }

        /// <summary>
        /// Maps the slider position onto a zoom percentage in two linear segments. Up to half the
        /// Maximum, each step adds a small share of 100%; above it, each step adds a larger share
        /// of 800%.
        /// </summary>
        private void SliderGraph_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            Slider slider = sender as Slider;
            if (slider != null && e != null)
            {
                // Math.Round uses banker's rounding, so a Maximum of 17 gives half = 8, not 9.
                double half = Math.Round((double)slider.Maximum / 2, 0);
                double val = Math.Round(e.NewValue, 0);
                // The comparison uses the rounded value, but both formulas use the raw NewValue.
                // With Maximum 16 (half 8): value 4 gives 50, value 8 gives 100, value 9 gives 200
                // and value 16 gives 900.
                glayout.ZoomScaleProc = (half >= val) ? 100 / half * (double)e.NewValue :
                    800 / half * (e.NewValue - half + 1);
            }
        }
    }
}
