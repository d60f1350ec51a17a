using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading;

using WPFGraph.Interface;


namespace WPFGraph.ViewElements
{
    public class GraphEvents : Grid, IGraphRender
    {
        private enum VisualTimeType
        {
            Start,
            Only,
            End
        }

        private class HelperTimeElements
        {
            public VisualTimeType TimeType { get; set; }
            public VisualEntityBaseControl Element { get; set; }
            public DateTime Time { get; set; }
            public Double OriginalMinWidth { get; set; }
            public Double OriginalWidth { get; set; }
            public Double LastActualHeight { get; set; }
            public Double LastActualWidth { get; set; }


            public HelperTimeElements(VisualTimeType timeType, VisualEntityBaseControl element,
                DateTime time, Double originalMinWidth, Double originalWidth)
            {
                this.TimeType = timeType;
                this.Element = element;
                this.Time = time;
                this.OriginalMinWidth = originalMinWidth;
                this.OriginalWidth = originalWidth;
            }
        }

        public static readonly DependencyProperty GraphProperty = DependencyProperty.Register("Graph", typeof(Object), typeof(GraphEvents),
                                                                                                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, Graph_PropertyChanged));
        public static readonly DependencyProperty ZoomScaleProcProperty = DependencyProperty.Register("ZoomScaleProc", typeof(Double), typeof(GraphEvents), new PropertyMetadata(100.0, ZoomScaleProcPropertyChanged));


        public static readonly DependencyProperty GrapfWidthProperty = DependencyProperty.Register("GrapfWidth", typeof(Double), typeof(GraphEvents), new PropertyMetadata(0.0));
        public static readonly DependencyProperty GrapfHeightProperty = DependencyProperty.Register("GrapfHeight", typeof(Double), typeof(GraphEvents), new PropertyMetadata(0.0));


        double _scrollHValue = 0, _scrollVValue = 0;
        Boolean _isCalcMousePoint = false;
        int _countRenderPerSecond = 0;

        //##Обьявление объектов##//
        ScrollBar _scrollBarH = new ScrollBar { Orientation = Orientation.Horizontal };
        ScrollBar _scrollBarV = new ScrollBar { Orientation = Orientation.Vertical };
        ScrollViewer _scrollViewerGraph = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden };
        ScrollViewer _scrollViewerTime = new ScrollViewer { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden };
        Canvas _canvasGraph = new Canvas { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left };
        Canvas _canvasTime = new Canvas { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left };
        Point _startMousePoint = new Point();
        List<Popup> OpenedPopup = new List<Popup>();

        List<FrameworkElement> allElements = new List<FrameworkElement>();
        List<FrameworkElement> rootElements = new List<FrameworkElement>();

        List<VisualTimePointControl> elemsRealTP = new List<VisualTimePointControl>();
        List<VisualTimePointControl> elemsAllTP = new List<VisualTimePointControl>();

        List<HelperTimeElements> HelpTimeElements = new List<HelperTimeElements>();

        private DateTime _lastTimeRender = DateTime.Now;
        private System.Threading.SynchronizationContext _syncContext { get; set; }

        public Object Graph
        {
            get { return this.GetValue(GraphProperty); }
            set { this.SetValue(GraphProperty, value); }
        }

        protected static void Graph_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GraphEvents ge = (GraphEvents)obj;
            IGraphTime NewGraph = e.NewValue as IGraphTime;

            // Any non-null value that is not an IGraphTime is rejected. Null clears the graph.
            if (e.NewValue != null && NewGraph == null)
                throw new Exception("Graph must be IGraphTime object");

            ge.CreateGraph();
        }


        public Double ZoomScaleProc
        {
            get { return (Double)this.GetValue(ZoomScaleProcProperty); }
            set { this.SetValue(ZoomScaleProcProperty, value); }
        }

        private static void ZoomScaleProcPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var cl = (GraphEvents)d;
            if (cl != null)
                cl.SetZoom();
        }


        public Double GrapfWidth
        {
            get { return (Double)this.GetValue(GrapfWidthProperty); }
            private set { this.SetValue(GrapfWidthProperty, value); }
        }


        public Double GrapfHeight
        {
            get { return (Double)this.GetValue(GrapfHeightProperty); }
            private set { this.SetValue(GrapfHeightProperty, value); }
        }


        /// <summary>
        /// Same stable-sort pattern: the order is by TimeElement, with OrderZ breaking ties.
        /// </summary>
        IEnumerable<VisualTimeEntityControl> elemsVTE { get { return allElements.OfType<VisualTimeEntityControl>().OrderBy(o => (o.DataContext as IVisualTimeEntity).OrderZ).OrderBy(o => (o.DataContext as IVisualTimeEntity).TimeElement); } }


        public GraphEvents()
        {
            _syncContext = BrineLia.BaseViewModel.GetSynchronizationContext();
            this.Background = Brushes.Transparent;

            this.PreviewMouseWheel += GraphEvents_PreviewMouseWheel;
            this.PreviewMouseMove += GraphEvents_PreviewMouseMove;
            this.PreviewMouseLeftButtonUp += GraphEvents_PreviewMouseLeftButtonUp;

            _scrollViewerGraph.Content = _canvasGraph;
            _canvasGraph.SizeChanged += ScrollVisibilityChanged;
            _scrollViewerGraph.SizeChanged += ScrollVisibilityChanged;

            _scrollViewerTime.Content = _canvasTime;

            _scrollBarH.ValueChanged += _scrollBarH_ValueChanged;
            _scrollBarV.ValueChanged += _scrollBarV_ValueChanged;

            _canvasGraph.SetBinding(WidthProperty, new Binding { Source = this, Path = new PropertyPath("GrapfWidth"), Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            _canvasGraph.SetBinding(HeightProperty, new Binding { Source = this, Path = new PropertyPath("GrapfHeight"), Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

            _canvasTime.SetBinding(WidthProperty, new Binding { Source = this, Path = new PropertyPath("GrapfWidth"), Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            _scrollViewerGraph.PreviewMouseLeftButtonDown += GraphEvents_PreviewMouseLeftButtonDown;
            _scrollViewerTime.PreviewMouseLeftButtonDown += GraphEvents_PreviewMouseLeftButtonDown;

            this.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            this.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            this.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            this.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            this.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            Grid.SetRow(_scrollViewerGraph, 0);
            Grid.SetColumn(_scrollViewerGraph, 0);

            Grid.SetRow(_scrollViewerTime, 1);
            Grid.SetColumn(_scrollViewerTime, 0);

            Grid.SetRow(_scrollBarH, 2);
            Grid.SetColumn(_scrollBarH, 0);

            Grid.SetRow(_scrollBarV, 0);
            Grid.SetColumn(_scrollBarV, 1);

            this.Children.Add(_scrollViewerGraph);
            this.Children.Add(_scrollViewerTime);
            this.Children.Add(_scrollBarH);
            this.Children.Add(_scrollBarV);


            // The template has to be applied before its scroll bars can be found. The outer
            // visible bars copy range and size from the hidden inner ones through bindings, and
            // each side passes value changes to the other.
            _scrollViewerGraph.ApplyTemplate();
            ScrollBar _originalH = _scrollViewerGraph.Template.FindName("PART_HorizontalScrollBar", _scrollViewerGraph) as ScrollBar;
            _originalH.ValueChanged += OriginalH_ValueChanged;
            _scrollBarH.SetBinding(ScrollBar.MaximumProperty, new Binding("Maximum") { Source = _originalH });
            _scrollBarH.SetBinding(ScrollBar.ViewportSizeProperty, new Binding("ViewportSize") { Source = _originalH });
            _scrollBarH.SetBinding(ScrollBar.SmallChangeProperty, new Binding("SmallChange") { Source = _originalH });
            _scrollBarH.SetBinding(ScrollBar.LargeChangeProperty, new Binding("LargeChange") { Source = _originalH });

            ScrollBar _originalV = _scrollViewerGraph.Template.FindName("PART_VerticalScrollBar", _scrollViewerGraph) as ScrollBar;
            _originalV.ValueChanged += OriginalV_ValueChanged;
            _scrollBarV.SetBinding(ScrollBar.MaximumProperty, new Binding("Maximum") { Source = _originalV });
            _scrollBarV.SetBinding(ScrollBar.ViewportSizeProperty, new Binding("ViewportSize") { Source = _originalV });
            _scrollBarV.SetBinding(ScrollBar.SmallChangeProperty, new Binding("SmallChange") { Source = _originalV });
            _scrollBarV.SetBinding(ScrollBar.LargeChangeProperty, new Binding("LargeChange") { Source = _originalV });
        }

        private void OriginalH_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The equality check stops the two-way value hand-off between the inner and outer
            // scroll bars from bouncing back and forth.
            if (_scrollBarH.Value != e.NewValue)
                _scrollBarH.Value = e.NewValue;
        }

        private void OriginalV_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_scrollBarV.Value != e.NewValue)
                _scrollBarV.Value = e.NewValue;
        }

        private void SetZoom()
        {
            // ZoomScaleProc is a percentage, so 150 gives a scale of 1.5 on both canvases.
            // LayoutTransform changes DesiredSize, and that is what the scroll-bar visibility
            // check compares.
            Double zoom = ZoomScaleProc / 100.0;
            _canvasGraph.LayoutTransform = new ScaleTransform(zoom, zoom);
            _canvasTime.LayoutTransform = new ScaleTransform(zoom, zoom);
            _canvasGraph.UpdateLayout();
            _canvasTime.UpdateLayout();

            ScrollVisibilityChanged(null, null);
        }

        private void CreateGraph()
        {
            _canvasGraph.Children.Clear();
            _canvasTime.Children.Clear();
            rootElements.Clear();
            allElements.Clear();
            elemsRealTP.Clear();
            elemsAllTP.Clear();
            HelpTimeElements.Clear();


            IGraphTime NewGraph = Graph as IGraphTime;
            if (NewGraph == null)
                return;


            FrameworkElement[] elemsByEntity;
            foreach (IVisualEntity ve in NewGraph.VisualElements)
            {
                elemsByEntity = null;
                rootElements.AddRange(ViewUtils.GetUIElements(ve, out elemsByEntity, true));
                allElements.AddRange(elemsByEntity);
            }

            VisualTimeEntityControl[] elemsVtEntitys = elemsVTE.ToArray();
            IEnumerable<VisualTimeRangeEntityControl> elemsVtRangeEntitys = allElements.OfType<VisualTimeRangeEntityControl>();
            IEnumerable<VisualTimeRangeEntityControl> elemsVtRangeRootEntitys = rootElements.OfType<VisualTimeRangeEntityControl>();


            // A graph with no root range controls shows nothing. Time points and event hooks are
            // not built, and the canvases stay empty.
            if (!elemsVtRangeRootEntitys.Any())
                return;

            foreach (VisualTimeRangeEntityControl re in elemsVtRangeRootEntitys)
                _canvasGraph.Children.Add(re);

            // Each range adds two entries, one for its start time and one for its end time. Each
            // single event adds one entry. All of them record the MinWidth and Width the control
            // had when the graph was built.
            HelpTimeElements.AddRange(from re in elemsVtRangeEntitys select new HelperTimeElements(VisualTimeType.Start, re, re.TimeStartElement, re.MinWidth, re.Width));
            HelpTimeElements.AddRange(from re in elemsVtRangeEntitys select new HelperTimeElements(VisualTimeType.End, re, re.TimeEndElement, re.MinWidth, re.Width));
            HelpTimeElements.AddRange(from ve in elemsVtEntitys select new HelperTimeElements(VisualTimeType.Only, ve, ve.TimeElement, ve.MinWidth, ve.Width));
            // OrderBy is stable, so the second sort is the main key: entries are ordered by Time,
            // and entries with equal Time keep the first sort's order Start, Only, End. A range
            // that starts and an event that happens at the same moment are therefore laid out
            // start first, and an end comes last.
            HelpTimeElements = HelpTimeElements.OrderBy(o => o.TimeType).OrderBy(o => o.Time).ToList();


            VisualTimeLineControl gv = new VisualTimeLineControl(true) { };
            gv.SetBinding(WidthProperty, new Binding { Source = _canvasGraph, Path = new PropertyPath("ActualWidth") });
            ViewUtils.TransformGroup(gv, 0, 3, 0, 0, 0, true);
            _canvasTime.Children.Add(gv);


            VisualTimePointControl NewPoint;
            DateTime he;
            for (int i = 0; i < HelpTimeElements.Count; i++)
            {
                he = HelpTimeElements[i].Time;
                NewPoint = null;


                NewPoint = new VisualTimePointControl(null, String.Format("\r\n{0}", he.ToLongTimeString()), he, Orientation.Vertical, true)
                {
                    // A time with a non-zero millisecond part gets a shorter tick (10 instead of
                    // 16).
                    HeightPoint = (he.Millisecond > 0) ? 10 : 16
                };
                NewPoint.MouseEnter += Controls_MouseEnter;
                NewPoint.MouseLeave += Controls_MouseLeave;


                // elemsRealTP is filled in the same order as HelpTimeElements, one point per
                // entry. RenderGraph reads elemsRealTP[i] for HelpTimeElements[i], so both lists
                // must keep the same length and order.
                elemsRealTP.Add(NewPoint);
                elemsAllTP.Add(NewPoint);
                _canvasTime.Children.Add(NewPoint);
            }


            foreach (VisualTimeRangeEntityControl re in elemsVtRangeEntitys)
            {
                re.SizeChanged += GroupElements_SizeChanged;

                re.MouseEnter += Controls_MouseEnter;
                re.MouseLeave += Controls_MouseLeave;
            }

            RenderGraph();
        }


        public void RenderGraph()
        {
            RenderGraph(false);
        }
        public void RenderGraph(Boolean isOffsetRender)
        {
            // Throttle: more than 20 calls within a second of the last completed render are
            // dropped. The counter resets only when over a second has passed since
            // _lastTimeRender, which is set in the finally block even when a render returns early.
            if ((DateTime.Now - _lastTimeRender).TotalSeconds > 1)
                _countRenderPerSecond = 0;
            else
                _countRenderPerSecond++;

            if (_countRenderPerSecond > 20)
            {
                // A dropped direct call schedules one retry on a worker thread, 500 ms later,
                // marshalled back through _syncContext. The retry passes true, so a retry that is
                // itself throttled schedules nothing more and is simply lost.
                if (!isOffsetRender)
                {
                    new Thread(() =>
                            {
                                Thread.Sleep(500);
                                // Send blocks the worker thread until the UI thread has run the
                                // render, so the control is touched only on the context captured
                                // in the constructor.
                                _syncContext.Send(__ => { RenderGraph(true); }, null);
                            }).Start();
                }

                return;
            }


            List<Size> sizesPoints = new List<Size>();
            var elemsGroups = _canvasGraph.Children.OfType<VisualTimeRangeEntityControl>();


            try
            {
                IGraphTime NewGraph = Graph as IGraphTime;
                if (NewGraph == null || !HelpTimeElements.Any() || !elemsGroups.Any())
                    return;


                Double xCoordLast = 0,
                       xCoord = 0,
                       xOffset = 0,
                       xSizeElements = 0,
                       yOffset = 0;
                Point tempPoint;

                // Single left-to-right pass. xCoordLast is the right edge of everything placed so
                // far. An element is pushed right by xOffset until it clears that edge, and each
                // time point is centred under its element. Hidden elements keep their slot in the
                // list, but their point is collapsed and they do not advance the layout.
                for (int i = 0; i < HelpTimeElements.Count; i++)
                {
                    var he = HelpTimeElements[i];


                    if (he.Element.IsVisible)
                    {
                        //##Начало вычислений##//
                        {
                            xOffset = xCoord = xSizeElements = yOffset = 0;

                            var pVis = VisualTreeHelper.GetParent(he.Element) as Canvas;
                            var iV = pVis.Children.IndexOf(he.Element);

                            if (he.TimeType == VisualTimeType.Start || he.TimeType == VisualTimeType.End)
                            {
                                var elemGroup = he.Element as VisualTimeRangeEntityControl;

                                if (he.TimeType == VisualTimeType.Start)
                                {
                                    // Vertical position of a range is the sum of the heights of
                                    // the siblings before it in its parent canvas, each rounded up
                                    // with Padding.Bottom added. For example, heights of 20.2 and
                                    // 30 with padding 5 give yOffset = 26 + 35 = 61.
                                    for (int slV = 0; slV < iV; slV++)
                                        yOffset += Math.Ceiling((pVis.Children[slV] as FrameworkElement).ActualHeight + NewGraph.Padding.Bottom); // получение высоты и смещения каждой строки

                                    if (elemGroup.StartTimePointContent != null)
                                        xSizeElements += Math.Ceiling(elemGroup.StartTimePointContent.ActualWidth);
                                }
                                else if (elemGroup.EndTimePointContent != null)
                                    xSizeElements += elemGroup.EndTimePointContent.ActualWidth;
                            }
                            else // он просто один
                            {
                                var elemPoint = he.Element as VisualTimeEntityControl;
                                xSizeElements += Math.Ceiling(elemPoint.ActualWidth);
                            }


                            xCoord += xSizeElements;
                            tempPoint = (pVis != _canvasGraph) ? ViewUtils.TranslatePoint(pVis, _canvasGraph, false) : new Point(0, 0);

                            if (he.TimeType != VisualTimeType.End)
                            {
                                // The offset is measured from the parent's position inside
                                // _canvasGraph, so nested elements are shifted relative to their
                                // own container. When the parent already lies past xCoordLast, the
                                // offset would be negative; instead it is clamped to 0 and the
                                // surplus is added to xCoord.
                                xOffset = Math.Ceiling(xCoordLast - Math.Ceiling(tempPoint.X));
                                if (xOffset < 0)
                                {
                                    xCoord -= xOffset;
                                    xOffset = 0;
                                }
                                ViewUtils.TransformGroup(he.Element, xOffset, yOffset, 0, 0, 0, true);
                            }
                            else // это конец рэнжа, чекаем и корректируем рэнж и TP
                            {
                                // The earlier transforms must be applied before the range's real
                                // position can be read, so layout is forced here.
                                _canvasGraph.UpdateLayout();
                                Point endPoint = ViewUtils.TranslatePoint(he.Element, _canvasGraph, true);
                                // MinWidth is restored first, so that a stretch from an earlier
                                // render does not add up over repeated renders.
                                if (he.Element.MinWidth != he.OriginalMinWidth)
                                    he.Element.MinWidth = he.OriginalMinWidth;
                                Size realSizeRange = ViewUtils.GetCalcSize(he.Element, true);
                                Double WidthRange = Math.Ceiling(realSizeRange.Width),
                                       endRangePointXOffest = Math.Ceiling(endPoint.X) + WidthRange;


                                xCoordLast = Math.Ceiling(xCoordLast + xCoord);
                                xCoord = 0;
                                // If the range's right edge lies past the laid-out content, the
                                // cursor moves up to that edge. Otherwise the range is widened
                                // through MinWidth so it reaches xCoordLast. For example,
                                // WidthRange 100 with its end at 250 and xCoordLast 300 gives
                                // MinWidth 150.
                                if (endRangePointXOffest > xCoordLast)
                                    xCoord += Math.Ceiling(endRangePointXOffest - xCoordLast);
                                else
                                {
                                    he.Element.MinWidth = Math.Ceiling(WidthRange + (xCoordLast - endRangePointXOffest));
                                }
                            }

                            elemsRealTP[i].Visibility = System.Windows.Visibility.Visible;
                            sizesPoints.Add(ViewUtils.GetCalcSize(elemsRealTP[i], true)); // получение высоты и ширины измеряемого обьекта
                            xCoordLast = Math.Ceiling(xCoordLast + xCoord);
                            // The point's left edge is the element centre minus half the point's
                            // width. For example, xCoordLast 200, element width 40 and point width
                            // 60 give 200 - 20 - 30 = 150.
                            ViewUtils.TransformGroup(elemsRealTP[i], xCoordLast - xSizeElements / 2 - sizesPoints.Last().Width / 2, 0, 0, 0, 0, true); // сдвиг TimePoint к центру обьекта
                            xCoordLast = Math.Ceiling(xCoordLast + NewGraph.Padding.Right);
                        }
                        //##Конец вычислений##//
                    }
                    else
                        elemsRealTP[i].Visibility = System.Windows.Visibility.Collapsed;
                }

                //переcчет всех ренжей, чтоб они могли тянуться вплоть до последнего обьекта в TP
                for (int i = 1; i < HelpTimeElements.Count; i++) // 0 индекс не проверяется
                {
                    var he = HelpTimeElements[i];
                    if (he.Element.IsVisible && he.Element is VisualTimeRangeEntityControl)
                        (he.Element as VisualTimeRangeEntityControl).CheckSizes(-1);
                }
            }
            finally
            {
                // The finally block runs even on an early return. It sizes the canvases to the
                // furthest range bounds, with 20 units spare to the right, so the scroll extent
                // always matches what was drawn.
                Rect[] rects = (from el in elemsGroups
                                select new Rect() { Location = ViewUtils.TranslatePoint(el, _canvasGraph, false), Size = new Size(el.ActualWidth, el.ActualHeight) }).ToArray();


                if (rects.Any())
                {
                    _canvasGraph.Height = rects.Max(r => r.Bottom);
                    _canvasGraph.Width = rects.Max(r => r.Right) + 20;
                    _canvasTime.Width = _canvasGraph.Width;
                }

                if (sizesPoints.Any())
                    _canvasTime.Height = sizesPoints.Max(s => s.Height);
                else
                    _canvasTime.Height = 0;


                _lastTimeRender = DateTime.Now;
            }
        }

        private Boolean SetScroll(Boolean isHorizontal, Double value, Double customStartValue = Double.NaN)
        {
            ScrollBar LScroll = (isHorizontal) ? _scrollBarH : _scrollBarV;
            // Without a start value, the change is added to the current position. Drag passes the
            // value saved at mouse down, so that movement is measured from there and not summed
            // over each move. The result is clamped to 0..Maximum. Returns true only when the
            // value changed.
            value += (Double.IsNaN(customStartValue)) ? LScroll.Value : customStartValue;

            if (value < 0)
                value = 0;
            else if (value > LScroll.Maximum)
                value = LScroll.Maximum;

            if (LScroll.Value != value)
            {
                LScroll.Value = value;
                return true;
            }

            return false;
        }

        private void GroupElements_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RenderGraph();
        }


        private void CheckOpenedPoppup()
        { // перемещаем старые PP, чтоб они изменились, работает в случае изменения размеров экрана или прокрутки
            Popup[] openedPopup = OpenedPopup.ToArray();
            foreach (Popup pp in openedPopup)
            {
                if (pp.IsOpen)
                {
                    // Shifting the offset and setting it back makes an open popup recompute its
                    // position after a scroll or resize.
                    var offSize = pp.HorizontalOffset;
                    pp.HorizontalOffset += 1;
                    pp.HorizontalOffset = offSize;
                }
            }
        }

        private void Controls_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Controls_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        //#РАБОТА СО СКРОЛЛ БАРОМ#//
        private void ScrollVisibilityChanged(object sender, EventArgs e)
        {
            _scrollBarH.Visibility = (_scrollViewerGraph.ActualWidth < _canvasGraph.DesiredSize.Width) ? Visibility.Visible : Visibility.Collapsed;
            _scrollBarV.Visibility = (_scrollViewerGraph.ActualHeight < _canvasGraph.DesiredSize.Height) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void _scrollBarH_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _scrollViewerGraph.ScrollToHorizontalOffset(_scrollBarH.Value);
            _scrollViewerTime.ScrollToHorizontalOffset(_scrollBarH.Value);
            CheckOpenedPoppup();
        }

        private void _scrollBarV_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _scrollViewerGraph.ScrollToVerticalOffset(_scrollBarV.Value);
        }

        //#Прокручивания#//
        private void GraphEvents_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed && !e.Handled && !ViewUtils.IsControlDown)
            {
                ScrollBar LScroll = (ViewUtils.IsShiftDown) ? _scrollBarV : _scrollBarH;
                // Each wheel notch scrolls 5% of the viewport, and a positive delta scrolls back.
                // Shift switches to vertical scrolling, and Ctrl is left for other handlers. The
                // event is marked handled only if the position actually moved, so at either end
                // the wheel event goes on to parents.
                e.Handled = SetScroll(!ViewUtils.IsShiftDown, (LScroll.ViewportSize / 100 * 5) * ((e.Delta > 0) ? -1 : 1));
            }
        }

        private void GraphEvents_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isCalcMousePoint)
            {
                _isCalcMousePoint = false;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private void GraphEvents_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The positions at mouse down are saved so that dragging pans relative to them.
            if (!_isCalcMousePoint)
            {
                _isCalcMousePoint = true;
                _startMousePoint = Mouse.GetPosition(this);
                this.Cursor = System.Windows.Input.Cursors.SizeAll;

                _scrollHValue = _scrollBarH.Value;
                _scrollVValue = _scrollBarV.Value;
            }
        }

        private void GraphEvents_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _isCalcMousePoint)
            {
                // The start point minus the current point means that dragging right moves the view
                // left, like grabbing the content.
                var LPosMouseDown = _startMousePoint - Mouse.GetPosition(this);

                SetScroll(true, LPosMouseDown.X, _scrollHValue);
                SetScroll(false, LPosMouseDown.Y, _scrollVValue);
            }
            else if (_isCalcMousePoint)
            {
                GraphEvents_PreviewMouseLeftButtonUp(sender, null);
            }
        }
    }
}
