/*
 * Renders an IGraphTime as a scrollable timeline chart. Range rows have header cells on the left,
 * time-ordered entity controls run left to right, relation controls link them, and a time axis
 * with markers sits below. Setting Graph or calling RenderGraph runs CreateGraph, which clears six
 * canvases and the element lists, then builds and positions everything, or shows a no-data text
 * when there is nothing to draw. Two standalone scroll bars take their ranges from the graph
 * viewer's hidden inner bars, receive the inner bars' changes back, and scroll the graph, time and
 * header viewers together. Hovering an entity, its time point or a relation blurs everything
 * unrelated and opens tooltips, which CheckOpenedPoppup keeps inside the visible area and moves
 * apart; ZoomScaleProc, the mouse wheel and left-button drag change scale and scroll.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WPFGraph.Model;
using System.Windows;
using System.Windows.Media;
using WPFGraph.Interface;
using System.Windows.Controls;
using System.Windows.Input;
using VisualLibrary.Controls;
using System.Windows.Data;
using System.Collections;
using WPFGraph.ViewElements;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using VisualLibrary;
using System.Windows.Controls.Primitives;
using VisualLibrary.Converters;
using BrineLia;


namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Derives from Grid so the constructor can place the viewers, canvases and scroll bars
    /// directly into its own rows and columns.
    /// </summary>
    public class GraphHistoryOrder : Grid, IGraphRender
    {
        #region Поля

        /// <summary>
        /// External bars stand in for the hidden bars of the ScrollViewers; the constructor binds
        /// their Maximum, ViewportSize and step sizes to the graph viewer's template bars.
        /// </summary>
        private ScrollBar _scrollBarH = new ScrollBar() { Orientation = Orientation.Horizontal };
        private ScrollBar _scrollBarV = new ScrollBar() { Orientation = Orientation.Vertical };
        /// <summary>
        /// The background viewer shares a cell with the graph viewer and is added first, so its
        /// canvas is drawn under the graph.
        /// </summary>
        private ScrollViewer _scrollViewerGraphBacground = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden, FocusVisualStyle = null };
        private ScrollViewer _scrollViewerGraph = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden, FocusVisualStyle = null };
        private ScrollViewer _scrollViewerTime = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden, FocusVisualStyle = null };
        private ScrollViewer _scrollViewerTimeProgress = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden, FocusVisualStyle = null };
        private ScrollViewer _scrollViewerHeader = new ScrollViewer() { HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden, VerticalScrollBarVisibility = ScrollBarVisibility.Hidden, FocusVisualStyle = null };
        
        /// <summary>
        /// All six canvases are cleared by CreateGraph and scaled together by SetZoom; _canvasGraph
        /// holds the range rows, relations and entities.
        /// </summary>
        private Canvas _canvasGraph = new Canvas() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left };
        private Canvas _canvasGraphBacground = new Canvas() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left };
        private Canvas _canvasTime = new Canvas() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left };
        private Canvas _canvasTimeProgress = new Canvas() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Left };
        private Canvas _canvasHeader = new Canvas() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Right };
        private Canvas _canvasTimeHeader = new Canvas() { VerticalAlignment = VerticalAlignment.Center, HorizontalAlignment = HorizontalAlignment.Right };
        
        /// <summary>
        /// Pointer position and bar values captured when a drag starts; each move sets the scroll
        /// to these start values plus the total offset, rather than adding increments.
        /// </summary>
        private Point _startMousePoint = new Point();

        double _scrollHValue = 0;
        double _scrollVValue = 0;

        /// <summary>
        /// True while a left-button drag is scrolling the view.
        /// </summary>
        private bool _isCalcMousePoint = false;

        /// <summary>
        /// Entities whose tooltip popups belong to the current hover, kept in elemsVTE order;
        /// CheckOpenedPoppup opens, closes and separates them.
        /// </summary>
        private List<VisualTimeEntityControl> OpenedPopup = new List<VisualTimeEntityControl>();
        /// <summary>
        /// Every framework element produced for the graph's visual entities; elemsVTE and the
        /// range-row query in CreateGraph are both filtered from it.
        /// </summary>
        List<FrameworkElement> allElements = new List<FrameworkElement>();
        private List<VisualEntityRelationControl> elemsVER = new List<VisualEntityRelationControl>();
        private List<FrameworkElement> elemsVGE = new List<FrameworkElement>();
        /// <summary>
        /// elemsRealTP gets exactly one time point per entity, in elemsVTE order, so an index into
        /// one is an index into the other. elemsAllTP also holds the whole-second markers, in the
        /// order they are created.
        /// </summary>
        private List<VisualTimePointControl> elemsRealTP = new List<VisualTimePointControl>();
        private List<VisualTimePointControl> elemsAllTP = new List<VisualTimePointControl>();
        private List<VisualTimeProgressControl> elemsTPR = new List<VisualTimeProgressControl>();

        TextBlock _txtExternalService = null;
        TextBlock _txtNoData = null;
        TextBlock _txtDate = null;

        /// <summary>
        /// Fixed time label in the left-hand time header; CreateGraph and CheckTimeHeader rewrite
        /// its text to the time of the first point right of the scroll position.
        /// </summary>
        VisualTimePointControl _tpHeader = new VisualTimePointControl(null, "test", DateTime.MinValue, Orientation.Vertical, true);

        /// <summary>
        /// Used by CreateGraph to convert the row border thicknesses before they are applied to
        /// rows and header cells.
        /// </summary>
        ThicknessSizeByDPIAwareConverter thicnessDpiConverter = new ThicknessSizeByDPIAwareConverter();

        #endregion

        #region Реализация IGraphRender для VisualTree

        /// <summary>
        /// Any change rebuilds the whole graph through Graph_PropertyChanged.
        /// </summary>
        public static readonly DependencyProperty GraphProperty = DependencyProperty.Register("Graph", typeof(object), typeof(GraphHistoryOrder), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, Graph_PropertyChanged));

        public object Graph
        {
            get { return GetValue(GraphProperty); }
            set { SetValue(GraphProperty, value); }
        }

        /// <summary>
        /// Accepts null or an IGraphTime. Any other value throws before anything is rebuilt, while
        /// null rebuilds into the no-data state.
        /// </summary>
        protected static void Graph_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            GraphHistoryOrder sv = (GraphHistoryOrder)obj;

            IGraphTime obj2 = e.NewValue as IGraphTime;

            if (e.NewValue != null && obj2 == null)
                throw new Exception("Graph must be IGraphTime object");

            sv.CreateGraph();
        }

        #endregion 

        #region Масштабирование
        
        /// <summary>
        /// Zoom in percent with a default of 100; SetZoom divides by 100, so 150 gives a scale of
        /// 1.5 on every canvas.
        /// </summary>
        public static readonly DependencyProperty ZoomScaleProcProperty = DependencyProperty.Register("ZoomScaleProc", typeof(double), typeof(GraphHistoryOrder), new PropertyMetadata(100.0, ZoomScaleProcPropertyChanged));

        public double ZoomScaleProc
        {
            get { return (double)GetValue(ZoomScaleProcProperty); }
            set { SetValue(ZoomScaleProcProperty, value); }
        }

        private static void ZoomScaleProcPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GraphHistoryOrder control = d as GraphHistoryOrder;
            if (control != null)
            {
                control.SetZoom();
            }
        }

        #endregion

        /// <summary>
        /// Recomputed from allElements on every access. LINQ OrderBy is stable, so the second sort
        /// by TimeElement keeps the OrderZ order among entities with equal times: the result is
        /// ordered by time, then OrderZ. The mouse handlers pair indices of this sequence with
        /// elemsRealTP, so the order must match the one CreateGraph used.
        /// </summary>
        private IEnumerable<VisualTimeEntityControl> elemsVTE
        {
            get
            {
                return allElements
                .OfType<VisualTimeEntityControl>()
                .OrderBy(o => (o.DataContext as IVisualTimeEntity).OrderZ)
                .OrderBy(o => (o.DataContext as IVisualTimeEntity).TimeElement);
            }
        }

        #region Конструктор

        /// <summary>
        /// Builds the fixed layout once: three columns (auto row header, star content, auto
        /// vertical bar) and six rows. Rows 0, 2, 3 and 5 hold the parts, and rows 1 and 4 get no
        /// part of their own.
        /// </summary>
        public GraphHistoryOrder()
        {
            this.SnapsToDevicePixels = true;
            this.UseLayoutRounding = false;

            // A non-null brush, even a transparent one, makes empty areas of the grid
            // hit-testable, so the preview mouse handlers fire everywhere on it.
            this.Background = Brushes.Transparent;

            PreviewMouseWheel += new MouseWheelEventHandler(GraphHistoryOrder_PreviewMouseWheel);
            
            PreviewMouseMove += new MouseEventHandler(GraphHistoryOrder_PreviewMouseMove);

            PreviewMouseLeftButtonUp += new MouseButtonEventHandler(GraphHistoryOrder_PreviewMouseLeftButtonUp);

            // RecalcSizes measures against the parent's height, so once the control is in the tree
            // it also follows the parent's size changes and sizes itself immediately.
            Loaded += (s, e) =>
                      {
                          FrameworkElement parent = VisualTreeHelper.GetParent(this) as FrameworkElement;
                          if (parent != null)
                          {
                              parent.SizeChanged += new SizeChangedEventHandler(GraphHistoryOrder_SizeChanged);

                              GraphHistoryOrder_SizeChanged(null, null);
                          }

                      };
            
            SizeChanged += new SizeChangedEventHandler(GraphHistoryOrder_SizeChanged);

            _scrollViewerGraph.Content = _canvasGraph;

            // A change in either the canvas or its viewer can change whether content overflows, so
            // both re-evaluate scroll bar visibility.
            _canvasGraph.SizeChanged += new SizeChangedEventHandler(ScrollVisibilityChanged);

            _scrollViewerGraph.SizeChanged += new SizeChangedEventHandler(ScrollVisibilityChanged);



            _scrollViewerGraphBacground.Content = _canvasGraphBacground;

            // The background canvas is as wide as its viewer and as tall as the graph canvas, so
            // it follows the rows vertically but has nothing to scroll horizontally.
            _canvasGraphBacground.SetBinding(WidthProperty, new Binding("ActualWidth") { Source = _scrollViewerGraphBacground });

            _canvasGraphBacground.SetBinding(HeightProperty, new Binding("ActualHeight") { Source = _canvasGraph });



            _scrollViewerTimeProgress.Content = _canvasTimeProgress;

            _scrollViewerTime.Content = _canvasTime;

            _scrollViewerHeader.Content = _canvasHeader;



            _scrollBarH.ValueChanged += new RoutedPropertyChangedEventHandler<double>(_scrollBarH_ValueChanged);

            _scrollBarV.ValueChanged += new RoutedPropertyChangedEventHandler<double>(_scrollBarV_ValueChanged);

            // Drag scrolling can start on the graph, time, time progress or header viewers; move
            // and release are handled on the whole control.
            _scrollViewerGraph.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GraphHistoryOrder_PreviewMouseLeftButtonDown);
            
            _scrollViewerTime.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GraphHistoryOrder_PreviewMouseLeftButtonDown);
            
            _scrollViewerTimeProgress.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GraphHistoryOrder_PreviewMouseLeftButtonDown);
            
            _scrollViewerHeader.PreviewMouseLeftButtonDown += new MouseButtonEventHandler(GraphHistoryOrder_PreviewMouseLeftButtonDown);
            
            ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });

            ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength( 1.0, GridUnitType.Star ) });
            ColumnDefinitions.Add(new ColumnDefinition() { Width = GridLength.Auto });
            
            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });
            RowDefinitions.Add(new RowDefinition() { Height = new GridLength(1.0, GridUnitType.Star) });
            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            SetRow(_scrollViewerTimeProgress, 0);
            SetColumn(_scrollViewerTimeProgress, 1);



            SetRow(_scrollViewerHeader, 2);
            SetColumn(_scrollViewerHeader, 0);

            SetRow(_scrollViewerGraphBacground, 2);
            SetColumn(_scrollViewerGraphBacground, 1);

            SetRow(_scrollViewerGraph, 2);
            SetColumn(_scrollViewerGraph, 1);

            SetRow(_scrollViewerTime, 3);
            SetColumn(_scrollViewerTime, 1);



            // The time header canvas sits in row 3 beside the time axis but outside any viewer, so
            // it stays fixed while the content scrolls.
            SetRow(_canvasTimeHeader, 3);
            SetColumn(_canvasTimeHeader, 0);


            SetRow(_scrollBarH, 5);
            SetColumn(_scrollBarH, 1);

            SetRow(_scrollBarV, 2);
            SetColumn(_scrollBarV, 2);

            Children.Add(_scrollViewerGraphBacground);
            Children.Add(_scrollViewerGraph);
            Children.Add(_scrollViewerTimeProgress);
            Children.Add(_scrollViewerTime);
            Children.Add(_scrollViewerHeader);
            Children.Add(_canvasTimeHeader);

            Children.Add(_scrollBarH);
            Children.Add(_scrollBarV);



            // ApplyTemplate creates the template parts now, so FindName can return the inner
            // scroll bars before the control is loaded.
            _scrollViewerGraph.ApplyTemplate();

            var scroll = _scrollViewerGraph.Template.FindName("PART_HorizontalScrollBar", _scrollViewerGraph) as ScrollBar;
            // Scrolling done by the viewer itself moves this inner bar, and OriginalH_ValueChanged
            // copies that value to the external bar.
            scroll.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OriginalH_ValueChanged);

            // The external bar mirrors the inner bar's range and steps, so its values are in the
            // same units as the viewer's offsets.
            _scrollBarH.SetBinding(RangeBase.MaximumProperty, new Binding("Maximum") { Source = scroll });
            _scrollBarH.SetBinding(ScrollBar.ViewportSizeProperty, new Binding("ViewportSize") { Source = scroll });
            
            _scrollBarH.SetBinding(RangeBase.SmallChangeProperty, new Binding("SmallChange") { Source = scroll });
            _scrollBarH.SetBinding(RangeBase.LargeChangeProperty, new Binding("LargeChange") { Source = scroll });


            scroll = _scrollViewerGraph.Template.FindName("PART_VerticalScrollBar", _scrollViewerGraph) as ScrollBar;
            scroll.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OriginalV_ValueChanged);

            _scrollBarV.SetBinding(RangeBase.MaximumProperty, new Binding("Maximum") { Source = scroll });
            _scrollBarV.SetBinding(ScrollBar.ViewportSizeProperty, new Binding("ViewportSize") { Source = scroll });
            
            _scrollBarV.SetBinding(RangeBase.SmallChangeProperty, new Binding("SmallChange") { Source = scroll });
            _scrollBarV.SetBinding(RangeBase.LargeChangeProperty, new Binding("LargeChange") { Source = scroll });


            // The header viewer's inner bars also feed the external bars, so scrolling it directly
            // keeps the graph in step.
            _scrollViewerHeader.ApplyTemplate();

            scroll = _scrollViewerHeader.Template.FindName("PART_HorizontalScrollBar", _scrollViewerHeader) as ScrollBar;
            scroll.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OriginalH_ValueChanged);

            scroll = _scrollViewerHeader.Template.FindName("PART_VerticalScrollBar", _scrollViewerHeader) as ScrollBar;
            scroll.ValueChanged += new RoutedPropertyChangedEventHandler<double>(OriginalV_ValueChanged);



            // Starts with one repetition; CreateGraph later resizes the text and repeats it across
            // the graph width.
            _txtExternalService = new TextBlock() { Text = ExternalGetText(1), Foreground = Brushes.Silver, Opacity = 0.3, FontWeight = FontWeights.Bold };
            
            // Spans columns 0 to 2 and rows 0 to 3, and stays collapsed until CreateGraph finds
            // nothing to draw.
            _txtNoData = new TextBlock() { Text = WPFGraph.Properties.Resources.NoData, Foreground = Brushes.Silver, Opacity = 0.5, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center, Visibility = Visibility.Collapsed };
            
            _txtDate = new TextBlock() { Text = "Test", Foreground = Brushes.Black };

            SetColumnSpan(_txtNoData, 3);
            SetRowSpan(_txtNoData, 4);

            Children.Add(_txtNoData);

            
            
            // These bindings chain sizes: the time axis takes its height from the time header, the
            // time header takes its width from the row header, and the time progress canvas takes
            // its width from the time axis, so the left column and the bands line up.
            _canvasTime.SetBinding(HeightProperty, new Binding("ActualHeight") { Source = _canvasTimeHeader });

            _canvasTimeHeader.SetBinding(WidthProperty, new Binding("ActualWidth") { Source = _canvasHeader });
            
            _canvasTimeProgress.SetBinding(WidthProperty, new Binding("ActualWidth") { Source = _canvasTime });
            
        }

        /// <summary>
        /// Runs on the control's and the parent's size changes and is also called directly with
        /// null arguments. While the no-data text shows, its font size follows the control's
        /// height: ActualHeight 300 and a reported width of 150 give a font size of 2, and the size
        /// never goes below 1.
        /// </summary>
        private void GraphHistoryOrder_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (_txtNoData != null && _txtNoData.Visibility == Visibility.Visible)
            {
                double oldWidth = ViewUtils.GetOnePointToPixcelSize(_txtNoData, double.PositiveInfinity, double.PositiveInfinity).Width;

                double fs = ActualHeight / (oldWidth > 0 ? oldWidth : 1);

                if (fs < 1)
                    fs = 1;

                _txtNoData.FontSize = fs;
            }

            RecalcSizes();
        }

        #endregion

        #region internal

        /// <summary>
        /// Caps the header, background and graph viewers at the height the parent leaves after the
        /// time progress, time axis, horizontal bar and 5 more. A parent of 600 with 20, 40 and 17
        /// gives 518; negative results become 0. All three get the same value, so they show the
        /// same rows at the same vertical offset.
        /// </summary>
        private void RecalcSizes()
        {
            if (RowDefinitions.Count > 2)
            {
                FrameworkElement parent = VisualTreeHelper.GetParent(this) as FrameworkElement;
                if (parent != null)
                {
                    double h = parent.ActualHeight - _scrollViewerTimeProgress.ActualHeight - _scrollViewerTime.ActualHeight - _scrollBarH.ActualHeight - 5;
                    if (h < 0)
                        h = 0;

                    _scrollViewerHeader.MaxHeight = _scrollViewerGraphBacground.MaxHeight = _scrollViewerGraph.MaxHeight = h;
                }
            }
        }

        /// <summary>
        /// Repeats the ExternalService resource count times, each copy followed by ten spaces; a
        /// count of 0 or less returns an empty string.
        /// </summary>
        private string ExternalGetText(int count)
        {
            StringBuilder strReturn = new StringBuilder();

            for (int i = 0; i < count; i++)
            {
                strReturn.Append(WPFGraph.Properties.Resources.ExternalService);
                strReturn.Append("          ");
            }

            return strReturn.ToString();
        }

        private void SetZoom()
        {
            double s = ZoomScaleProc / 100.0;

            // Each canvas gets a LayoutTransform, so the scroll viewers and layout see the scaled
            // size.
            _canvasGraphBacground.LayoutTransform = new ScaleTransform(s, s);
            _canvasGraph.LayoutTransform = new ScaleTransform(s, s);

            _canvasTimeProgress.LayoutTransform = new ScaleTransform(s, s);
            _canvasTime.LayoutTransform = new ScaleTransform(s, s);

            _canvasHeader.LayoutTransform = new ScaleTransform(s, s);
            _canvasTimeHeader.LayoutTransform = new ScaleTransform(s, s);


            // UpdateLayout forces a synchronous layout pass, so ScrollVisibilityChanged reads a
            // DesiredSize that already includes the new scale.
            _canvasGraphBacground.UpdateLayout();
            _canvasGraph.UpdateLayout();

            _canvasTimeProgress.UpdateLayout();
            _canvasTime.UpdateLayout();

            _canvasHeader.UpdateLayout();
            _canvasTimeHeader.UpdateLayout();


            ScrollVisibilityChanged(null, null);

            RecalcSizes();
        }

        #endregion

        #region Рендеринг

        /// <summary>
        /// Rebuilds everything from Graph. Children are cleared before the null check, so a missing
        /// or empty graph leaves only the no-data text. Order matters: range rows and entities are
        /// measured first, the row height maxH is derived from them, and then rows, entities, time
        /// points and relations are positioned with it.
        /// </summary>
        private void CreateGraph()
        {
            _canvasGraphBacground.Children.Clear();
            _canvasGraph.Children.Clear();
            _canvasTimeProgress.Children.Clear();
            _canvasTime.Children.Clear();
            _canvasHeader.Children.Clear();
            _canvasTimeHeader.Children.Clear();
            allElements.Clear();
            elemsVER.Clear();
            elemsVGE.Clear();
            elemsRealTP.Clear();
            elemsAllTP.Clear();
            elemsTPR.Clear();

            _txtNoData.Visibility = Visibility.Collapsed;



            IGraphTime g = Graph as IGraphTime;


            if (g == null)
            {
                _txtNoData.Visibility = Visibility.Visible;

                GraphHistoryOrder_SizeChanged(null, null);

                return;
            }


            // ViewUtils.GetUIElements supplies the controls for each visual entity; ranges and
            // entities are separated by type afterwards.
            foreach (IVisualEntity e in g.VisualElements)
            {
                FrameworkElement[] frameworkElements;
                ViewUtils.GetUIElements(e, out frameworkElements, false);
                allElements.AddRange(frameworkElements);
            }
            


            // This local snapshot shadows the elemsVTE property, so every index below refers to
            // one fixed order.
            var elemsVTE = this.elemsVTE.ToArray();

            // With no entities there is nothing to lay out; this return also guarantees
            // strIngGroups is non-empty when its Max is taken below.
            if (!elemsVTE.Any())
            {
                _txtNoData.Visibility = Visibility.Visible;

                GraphHistoryOrder_SizeChanged(null, null);

                return;
            }



            // Deferred query over allElements. Each Count and ElementAt re-runs it, with the same
            // result, because allElements is not changed again in this method.
            var elemsTRE = allElements.OfType<VisualTimeRangeEntityControl>();

            // Parallel size lists: strIngGroups holds one size per entity in elemsVTE order,
            // notifyColumns one per header cell in row order, and timePointSizes one per time
            // point created.
            var strIngGroups = new List<Size>();
            var notifyColumns = new List<Size>();

            var timePointSizes = new List<Size>();

            // Header part that spans all rows but one and sits left of the header cells.
            var uglyGraphPart = new VisualBraraVexControl(true) { CornerRadius = new CornerRadius(10, 0, 0, 10) };
            _canvasHeader.Children.Add(uglyGraphPart);

            


            var size = ViewUtils.GetCalcSize(new TextBlock() { Text = " - " }, false);



            for (int h = 0; h < elemsTRE.Count(); h++)
            {
                var ht = elemsTRE.ElementAt(h);

                _canvasGraph.Children.Add(ht);
                // Binding the row's width to the canvas makes each range row stretch across the
                // whole graph.
                ht.SetBinding(WidthProperty, new Binding("ActualWidth") { Source = _canvasGraph });


                // A label such as "A - B" is split on '-' and shown as two trimmed lines, "A" and
                // "B".
                var lines = ht.VisualElement.ToString().Split('-');

                VisualGroupEntityControl gcell = new VisualGroupEntityControl(ht.DataContext, string.Join("\r\n", lines.Select(s => s.Trim())), true);

                // Only the first row gets a top border, and every row but the last gets a bottom
                // border. With three rows the thicknesses are (0,1,0,1), (0,0,0,1) and (0,0,0,0),
                // so adjacent rows share one line.
                Thickness thickness = (Thickness)thicnessDpiConverter.Convert(new Thickness(0, h == 0 ? 1 : 0, 0, h > elemsTRE.Count() - 2 ? 0 : 1), null, null, null);

                ht.BorderThickness = thickness;
                gcell.BorderThickness = thickness;

                _canvasHeader.Children.Add(gcell);


                notifyColumns.Add(ViewUtils.GetCalcSize(gcell, false));

                elemsVGE.Add(gcell);

                if (gcell.ControlHelperVisualElement != null)
                {
                    // The right padding reserves the rounded width of the helper element.
                    gcell.PaddingVisualElement = new Thickness(0, 0, Math.Round(ViewUtils.GetCalcSize(gcell.ControlHelperVisualElement, false).Width, 0), 0);

                    if (lines.Length > 1)
                    {
                        gcell.ControlHelperVisualElement.Visibility = Visibility.Visible;

                        if (gcell.ControlHelperVisualElement is TextBlock)
                            ((TextBlock)gcell.ControlHelperVisualElement).Text = string.Join(" - \r\n", lines.Select(s => ""));
                    }
                }
            }



            _canvasGraphBacground.Children.Add(_txtExternalService);



            // Relations are inserted at this index further down, ahead of every entity control in
            // the child list; with no range rows it is 0.
            int inx = _canvasGraph.Children.Count - 1;
            if (inx < 0) inx = 0;


            foreach (FrameworkElement fe in elemsVTE)
            {
                _canvasGraph.Children.Add(fe);
                // strIngGroups[j] is the size of entity j; it is reused for row centering, time
                // point positions and the canvas width.
                strIngGroups.Add(ViewUtils.GetCalcSize(fe, false));

                fe.MouseEnter += new MouseEventHandler(Controls_MouseEnter);
                fe.MouseLeave += new MouseEventHandler(Controls_MouseLeave);
            }



            Size uglyGraphPartSize = ViewUtils.GetCalcSize(uglyGraphPart, true);


            // Row height is the ceiling of the largest of: the tallest entity, the tallest header
            // cell, and the header part's height divided by rows minus one (at least 1). Entities
            // 30 high, cells 24 high and a header part 90 high with four rows give max(30, 24, 30)
            // = 30.
            double maxH = Math.Ceiling(
                  Math.Max(
                      Math.Max(
                        strIngGroups.Max(s => s.Height),
                        notifyColumns.Select(s => s.Height).DefaultIfEmpty(0).Max()),
                      uglyGraphPartSize.Height / (notifyColumns.Count - 1 > 0 ? notifyColumns.Count - 1 : 1)
                      ) );



            // The header part covers rows minus one rows: four rows at 30 give 90, and a single
            // row gives 0.
            uglyGraphPart.Height = maxH * Math.Max(notifyColumns.Count - 1, 0);

            uglyGraphPart.Width = Math.Ceiling(uglyGraphPartSize.Width);




            uglyGraphPartSize = new Size(uglyGraphPart.Width, uglyGraphPart.Height);

            double maxW = Math.Ceiling(notifyColumns.Select(s => s.Width).DefaultIfEmpty(0).Max());

            // Each entity takes its width plus the graph's right padding, so widths 40 and 60 with
            // padding 10 give 120. Height is one maxH per range row, at least one.
            _canvasGraph.Width = strIngGroups.Sum(s => s.Width + g.Padding.Right);
            _canvasGraph.Height = maxH * Math.Max(elemsTRE.Count(), 1);

            double widthHeader = uglyGraphPartSize.Width + maxW;
            _canvasHeader.Width = widthHeader;
            _canvasHeader.Height = _canvasGraph.Height;



            // Stacks the rows at y = maxH * h. Header cells are shifted right by the header part's
            // width and all get the widest cell's width and the row height. elemsVGE and elemsTRE
            // were filled in the same loop, so index h pairs them.
            for (int h = 0; h < elemsTRE.Count(); h++)
            {
                ViewUtils.TransformGroup(elemsTRE.ElementAt(h), 0, maxH * h, 0, 0, 0, true);
                ViewUtils.TransformGroup(elemsVGE.ElementAt(h), uglyGraphPartSize.Width, maxH * h, 0, 0, 0, true);
                elemsVGE.ElementAt(h).Width = maxW;

                elemsTRE.ElementAt(h).Height = elemsVGE.ElementAt(h).Height = maxH;
            }



            //Внешнее обслуживание

            double sizeTestHeight = ViewUtils.GetOnePointToPixcelSize(_txtExternalService, double.PositiveInfinity, double.PositiveInfinity).Height;

            // Sizes the text to about one row by dividing maxH by the height ViewUtils reports for
            // it; a zero height is replaced by 1.
            _txtExternalService.FontSize = maxH / (sizeTestHeight > 0 ? sizeTestHeight : 1);
            _txtExternalService.Text = ExternalGetText(1);


            //Размер текста по ширине один к одному
            size = ViewUtils.GetCalcSize(_txtExternalService, true);

            double sizeOneText = size.Width;

            //Количество подходит по ширине
            double countExternalService = Math.Ceiling(_canvasGraph.Width / (sizeOneText > 0 ? sizeOneText : 1));


            _txtExternalService.Text = ExternalGetText((int)countExternalService);

            // Placed 5 pixels in, on the last row.
            ViewUtils.TransformGroup(_txtExternalService, 5, maxH * (elemsTRE.Count() - 1), 0, 0, 0, true);




            //Отрисовка времени



            double nextX = 0;

            double recalcXInvert = 0;


            VisualTimeLineControl tline = new VisualTimeLineControl(true) { VisibilityFirstSegment = Visibility.Collapsed } ;
            tline.Width = _canvasGraph.Width;
            _canvasTime.Children.Add(tline);
            size = ViewUtils.GetCalcSize(tline, false);


            // prevTimeElem holds the previous entity's time cut to whole seconds; headerTime
            // collects the first time point found right of the current horizontal offset.
            DateTime prevTimeElem = DateTime.MinValue;


            DateTime headerTime = DateTime.MinValue;


            VisualTimePointControl itp = null;



            // lastVTEC is the previous entity in a range row; its tooltip side is decided only
            // once the next entity's row is known.
            VisualTimeEntityControl lastVTEC = null;

            PlacementMode lastPlacementMode = PlacementMode.Bottom;



            for (int j = 0; j < elemsVTE.Count(); j++)
            {
                var vte = elemsVTE.ElementAt(j);

                // An entity whose data parent is a VisualTimeRangeEntity sits in that range's row;
                // any other entity spans the full height at y = 0.
                var range = (vte.DataContext as BrineLia.TreeBase).Parent as VisualTimeRangeEntity;

                if (range != null)
                {
                    double oldRecalcXInvert = recalcXInvert;

                    // Row top plus vertical centering: maxH 30, row 2 and an entity 20 high give
                    // 60 + (15 - 10) = 65.
                    recalcXInvert = (maxH * (elemsTRE.Select(c => c.DataContext).IndexOf(range))) + ((maxH / 2) - (strIngGroups[j].Height / 2));



                    if (lastVTEC != null)
                    {

                        // The previous entity's tooltip goes to the side away from this entity. If
                        // this entity is higher (smaller y), that tooltip opens below; if lower,
                        // above; on the same row it alternates from the last choice. The offset is
                        // 5 below and -5 above.
                        if (recalcXInvert < oldRecalcXInvert)
                        {
                            lastVTEC.ToolTipPlacement = PlacementMode.Bottom;
                        }
                        else if (recalcXInvert > oldRecalcXInvert)
                        {
                            lastVTEC.ToolTipPlacement = PlacementMode.Top;
                        }
                        else
                        {
                            lastVTEC.ToolTipPlacement = lastPlacementMode == PlacementMode.Bottom ? PlacementMode.Top : PlacementMode.Bottom;
                        }

                        lastPlacementMode = lastVTEC.ToolTipPlacement;

                        lastVTEC.ToolTipVerticalOffset = lastPlacementMode == PlacementMode.Bottom ? 5 : -5;
                    }


                    lastVTEC = vte;
                }
                else
                {
                    // A full-height entity breaks the chain, so the next ranged entity sets no
                    // placement on it.
                    lastVTEC = null;
                    recalcXInvert = 0;

                    vte.Height = _canvasGraph.Height;
                }

                


                 ViewUtils.TransformGroup(vte, nextX, recalcXInvert, 0, 0, 0, true);



                DateTime vteTime = vte.DataContextEntity.TimeElement;

                double hh = 0;

                itp = null;

                // Entities with a non-zero millisecond part get a short ".fff" label and a shorter
                // tick, 10 instead of 16.
                bool flagDateTime = vteTime.Millisecond > 0;

                // A whole-second marker goes before this entity when it is not the first, has
                // milliseconds, and at least a second has passed since the previous whole second.
                // Previous 10:00:00.500 (cut to 10:00:00) and this 10:00:01.200 differ by 1.2 s,
                // so a 10:00:01.000 marker is added and this entity is labelled ".200".
                if (j > 0 && (vteTime - prevTimeElem).TotalSeconds >= 1 && vteTime.Millisecond > 0)
                {
                    prevTimeElem = vteTime.AddMilliseconds(-vteTime.Millisecond);

                    itp = new VisualTimePointControl(null, prevTimeElem.ToLongTimeString() + ".000", prevTimeElem, Orientation.Vertical, true) { HeightPoint = 16 };
                    elemsAllTP.Add(itp);
                    _canvasTime.Children.Add(itp);
                    timePointSizes.Add(ViewUtils.GetCalcSize(itp, false));


                    // The marker is centered in the padding gap just left of this entity.
                    hh = (nextX - (g.Padding.Right / 2) - (timePointSizes.Last().Width / 2));

                    ViewUtils.TransformGroup(itp, hh, 0, 0, 0, 0, true);

                    // headerTime takes the first point, marker or entity, whose x exceeds the
                    // current horizontal scroll value.
                    if (headerTime.Equals(DateTime.MinValue) && hh > _scrollBarH.Value)
                    {
                        headerTime = prevTimeElem;
                    }
                }
                else
                {
                    prevTimeElem = vteTime.AddMilliseconds(-vteTime.Millisecond);
                }


                // One real time point per entity, appended to elemsRealTP in elemsVTE order; the
                // mouse handlers map between the two lists by index.
                itp = new VisualTimePointControl(null, flagDateTime ? vteTime.ToString(".fff") : vteTime.ToLongTimeString() + ".000", vteTime, Orientation.Vertical, true) { HeightPoint = flagDateTime ? 10 : 16 };
                itp.MouseEnter += new MouseEventHandler(Controls_MouseEnter);
                itp.MouseLeave += new MouseEventHandler(Controls_MouseLeave);
                elemsRealTP.Add(itp);
                elemsAllTP.Add(itp);
                _canvasTime.Children.Add(itp);
                timePointSizes.Add(ViewUtils.GetCalcSize(itp, false));

                // Centered under the entity: nextX 120, entity width 60 and point width 40 give
                // 120 + 30 - 20 = 130.
                hh = (nextX + ((strIngGroups[j].Width / 2) - (timePointSizes.Last().Width / 2)));

                ViewUtils.TransformGroup(itp, hh, 0, 0, 0, 0, true);


                // Advances by the same width plus padding used for the canvas width, so the last
                // entity ends where the canvas does.
                nextX += strIngGroups[j].Width + g.Padding.Right;

                if (headerTime.Equals(DateTime.MinValue) && hh > _scrollBarH.Value)
                {
                    headerTime = vteTime;
                }
            }
            

            

            // One generator per rebuild supplies the relation colors when IsRelationsColorRandom
            // is set.
            Random rnd = new Random();

            foreach (IRelation r in g.Relations)
            {
                // SingleOrDefault gives null when no entity matches and throws when more than one
                // does.
                VisualTimeEntityControl from = elemsVTE.SingleOrDefault(v => v.VisualElement.Equals(r.Source));
                VisualTimeEntityControl to = elemsVTE.SingleOrDefault(v => v.VisualElement.Equals(r.Target));

                VisualEntityRelationControl rel = new VisualEntityRelationControl(true) { Source = from, Target = to, IsAwait = r.IsAwait };

                if (g.IsRelationsColorRandom)
                {
                    rel.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)rnd.Next(0, 255), (byte)rnd.Next(0, 255), (byte)rnd.Next(0, 255)));
                }

                elemsVER.Add(rel);

                // Inserting at inx keeps relations ahead of the entities in the child list, so
                // they are drawn beneath them.
                _canvasGraph.Children.Insert(inx, rel);

                rel.MouseEnter += new MouseEventHandler(Controls_MouseEnter);
                rel.MouseLeave += new MouseEventHandler(Controls_MouseLeave);
            }

            // Sets the time and date on two lines. CheckTimeHeader below replaces this with the
            // time alone when any point lies right of the scroll value.
            _tpHeader.VisualElement = string.Format("{1}.000\r\n{0}", headerTime.ToShortDateString(), headerTime.ToLongTimeString());
            _txtDate.Text = headerTime.ToString("dd MMM");

            ViewUtils.TransformGroup(tline, 0, 3, 0, 0, 0, true);

            _canvasTime.Width = _canvasGraph.Width;


            // The left-hand axis segment is as wide as the row header, so the time header lines up
            // with the header column.
            _canvasTimeHeader.Children.Add(new VisualTimeLineControl(true) { VisibilityLastSegment = Visibility.Collapsed, Width = widthHeader, RenderTransform = ViewUtils.GetTransformGroup(0, 3, 0, 0, 0 ) });
            _canvasTimeHeader.Children.Add(_tpHeader);

            _canvasTimeHeader.Children.Add(_txtDate);

            
            CheckTimeHeader();
        }

        /// <summary>
        /// Rebuilds the view from the current Graph without reassigning it.
        /// </summary>
        public void RenderGraph()
        {
            CreateGraph();
        }

        #endregion

        #region  Обработчики элементов, реализация взаимодействаия

        /// <summary>
        /// Moves a bar to a start value (the current value, or customStartValue when given) plus
        /// value, clamped to 0..Maximum, and reports whether it moved. Value 95 with Maximum 100
        /// and +10 gives 100 and true; repeating it gives false.
        /// </summary>
        private bool SetScroll(bool isHorizontal, double value, double customStartValue = double.NaN)
        {
            ScrollBar bar = isHorizontal ? _scrollBarH : _scrollBarV;

            value = value + (!double.IsNaN(customStartValue) ? customStartValue : bar.Value );

            if (value < 0)
                value = 0;
            else if (value > bar.Maximum)
                value = bar.Maximum;

            if (bar.Value != value)
            {
                bar.Value = value;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies a change of an inner template bar to the external bar; the inequality check stops
        /// the external bar's own scrolling from feeding back.
        /// </summary>
        private void OriginalH_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_scrollBarH.Value != e.NewValue)
            {
                _scrollBarH.Value = e.NewValue;
            }
        }


        private void OriginalV_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (_scrollBarV.Value != e.NewValue)
            {
                _scrollBarV.Value = e.NewValue;
            }
        }

        /// <summary>
        /// Opens each hovered entity's popup only while the entity overlaps the visible area, then
        /// moves later popups away from earlier ones. Runs on hover and on every horizontal scroll.
        /// </summary>
        private void CheckOpenedPoppup()
        {
            // Does nothing until the viewer has a finite size.
            if (double.IsNaN(_scrollViewerGraph.ActualWidth) || double.IsNaN(_scrollViewerGraph.ActualHeight) ||
                double.IsInfinity(_scrollViewerGraph.ActualWidth) || double.IsInfinity(_scrollViewerGraph.ActualHeight))
                return;


            // The loop works on a copy, so it sees a fixed list even if OpenedPopup changes.
            var items = OpenedPopup.ToArray();

            for (int z = 0; z < items.Length; z++)
            {
                var v = items[z];

                if (double.IsNaN(v.ActualWidth) || double.IsNaN(v.ActualHeight) ||
                        double.IsInfinity(v.ActualWidth) || double.IsInfinity(v.ActualHeight))
                    continue;

                Rect rElem = new Rect(v.TranslatePoint(new Point(0, 0), _scrollViewerGraph), new Size(v.ActualWidth, v.ActualHeight));

                // The visible area starts 10 pixels in and ends short by two thirds of the
                // entity's width: a viewer 600 wide and an entity 90 wide give x from 10 to 550.
                Rect rSV = new Rect(new Point(10, 0), new Size(_scrollViewerGraph.ActualWidth - (v.ActualWidth/1.5), _scrollViewerGraph.ActualHeight));


                bool intersum = rSV.IntersectsWith(rElem);

                if (v.ToolTipPopup.IsOpen != intersum)
                {
                    v.ToolTipPopup.IsOpen = intersum;
                }


                if (v.ToolTipPopup.IsOpen)
                {
                    double oldOffsetH = v.ToolTipPopup.HorizontalOffset;

                    // Changing and restoring HorizontalOffset makes the popup recompute its
                    // position after the entity has scrolled.
                    v.ToolTipPopup.HorizontalOffset = oldOffsetH + 1;
                    v.ToolTipPopup.HorizontalOffset = oldOffsetH;

                    
                    // Resets the offset to 5 below or -5 above before separating.
                    v.SetCurrentValue(VisualTimeEntityControl.ToolTipVerticalOffsetProperty, v.ToolTipPlacement == PlacementMode.Bottom ? 5.0 : -5.0);


                    // Compares with every earlier popup in the list, which follows time order, so
                    // each popup moves only away from those before it and the shifts add up.
                    for(int hh = z-1; hh >= 0; hh--)
                    {
                        VisualTimeEntityControl ict = items[hh];

                        if (ict == null)
                            continue;

                        if (ict.ToolTipPopup.IsOpen)
                        {
                            Rect rectPopup = new Rect(ict.ToolTipPopup.Child.PointToScreen(new Point(0, 0)), ViewUtils.GetCalcSize(ict.ToolTipPopup.Child, false));

                            Rect rectPopup2 = new Rect(v.ToolTipPopup.Child.PointToScreen( new Point(0, 0)), ViewUtils.GetCalcSize(v.ToolTipPopup.Child, false));



                            // On overlap the offset changes by the overlap. With Bottom placement,
                            // an earlier popup spanning y 100 to 140 and this one at 120 add 140 -
                            // min(100, 120) = 40. Otherwise the offset shrinks by the smaller
                            // bottom minus the earlier popup's top.
                            if (rectPopup2.IntersectsWith(rectPopup))
                            {
                                bool isUp = v.ToolTipPlacement == PlacementMode.Bottom;

                                if (isUp)
                                    v.SetCurrentValue(VisualTimeEntityControl.ToolTipVerticalOffsetProperty, v.ToolTipVerticalOffset + (rectPopup.Bottom - Math.Min(rectPopup.Y, rectPopup2.Y)));
                                else
                                    v.SetCurrentValue(VisualTimeEntityControl.ToolTipVerticalOffsetProperty, v.ToolTipVerticalOffset - (Math.Min(rectPopup.Bottom, rectPopup2.Bottom) - rectPopup.Y));
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Does nothing without time points. Otherwise it sets the fixed time header to the first
        /// point, in creation order, whose x on the time canvas exceeds the horizontal scroll
        /// value, then lays out the date and the time. The height it sets drives the time axis
        /// height through the constructor's binding.
        /// </summary>
        private void CheckTimeHeader()
        {
            if (elemsAllTP.Any())
            {
                foreach(VisualTimePointControl vtpc in elemsAllTP)
                {
                    if (ViewUtils.TranslatePoint(vtpc, _canvasTime, false).X > _scrollBarH.Value)
                    {
                        _tpHeader.VisualElement = string.Format("{0}.000", vtpc.TimeData.ToLongTimeString());
                        _txtDate.Text = vtpc.TimeData.ToString("dd MMM");

                        break;
                    }
                }

                Size sizeCalcOnePoint = ViewUtils.GetCalcSize(_tpHeader, true);

                Size sizeCalcDate = ViewUtils.GetCalcSize(_txtDate, true);

                // The date sits at y 19, and the time label 15 pixels right of the date.
                ViewUtils.TransformGroup(_txtDate, 0, 19, 0, 0, 0, true);

                ViewUtils.TransformGroup(_tpHeader, sizeCalcDate.Width + 15, 0, 0, 0, 0, true);

                _canvasTimeHeader.Height = sizeCalcOnePoint.Height;
            }
        }

        /// <summary>
        /// Hovering an entity or its time point highlights that entity and every relation touching
        /// it. Hovering a relation highlights only that relation and its two ends. Everything else
        /// is blurred, and highlighted entities with enabled popups are collected for
        /// CheckOpenedPoppup.
        /// </summary>
        private void Controls_MouseEnter(object sender, MouseEventArgs e)
        {
            var items = elemsVTE.ToArray();


            IEnumerable<VisualEntityRelationControl> openRels = null;


            VisualTimeEntityControl opened = null;

            if (sender is VisualTimeEntityControl)
            {
                opened = sender as VisualTimeEntityControl;

                openRels = elemsVER.Where(r => r.Source == sender || r.Target == sender);

            }
            else if (sender is VisualTimePointControl)
            {


                // A real time point maps to the entity at the same index, since elemsRealTP
                // follows elemsVTE order.
                VisualTimeEntityControl realsender = items.ElementAt(elemsRealTP.IndexOf(sender));


                opened = realsender;


                openRels = elemsVER.Where(r => r.Source == realsender || r.Target == realsender);

            }
            else if (sender is VisualEntityRelationControl)
            {
                // No entity is marked as opened, so only the relation's source and target stay
                // clear.
                openRels = new VisualEntityRelationControl[] { sender as VisualEntityRelationControl };

                
            }

            // Other senders leave the state unchanged.
            if (openRels != null)
            {
                OpenedPopup.Clear();

                for (int k = 0; k < items.Length; k++)
                {
                    VisualTimeEntityControl tec = items[k];

                    if (!openRels.Any(r => r.Source == tec || r.Target == tec) && tec != opened)
                    {
                        tec.IsBlur = true;
                    }
                    else
                    {
                        // Index k in elemsRealTP is entity k's own time point.
                        VisualTimePointControl vtpc = elemsRealTP[k];

                        vtpc.IsLogicalOver = true;


                        if (tec.ToolTipPopup != null && tec.ToolTipPopup.IsEnabled)
                        {
                            OpenedPopup.Add(tec);
                        }
                    }
                }

                foreach (VisualEntityRelationControl tec in elemsVER)
                {
                    if (!openRels.Contains(tec))
                    {
                        tec.IsBlur = true;
                    }
                }

                CheckOpenedPoppup();
            }
            
        }

        /// <summary>
        /// Undoes every hover effect: entities and relations are unblurred, time points unmarked,
        /// open popups closed and the list emptied.
        /// </summary>
        private void Controls_MouseLeave(object sender, MouseEventArgs e)
        {
            var items = elemsVTE.ToArray();


            OpenedPopup.Clear();

            for (int k = 0; k < items.Length; k++)
            {
                items[k].IsBlur = false;

                VisualTimePointControl vtpc = elemsRealTP[k];
                
                vtpc.IsLogicalOver = false;

                if ( items[k].ToolTipPopup != null && items[k].ToolTipPopup.IsOpen)
                {
                    items[k].ToolTipPopup.IsOpen = false;
                }
            }

            foreach (VisualEntityRelationControl tec in elemsVER)
            {
                tec.IsBlur = false;
            }
        }


        /// <summary>
        /// A bar shows only when the graph viewer is smaller than the canvas's desired size, which
        /// includes the zoom transform.
        /// </summary>
        private void ScrollVisibilityChanged(object sender, EventArgs e)
        {
            _scrollBarH.Visibility = _scrollViewerGraph.ActualWidth < _canvasGraph.DesiredSize.Width ?  Visibility.Visible : Visibility.Collapsed;

            _scrollBarV.Visibility = _scrollViewerGraph.ActualHeight < _canvasGraph.DesiredSize.Height ? Visibility.Visible : Visibility.Collapsed;
        }


        /// <summary>
        /// The graph, time axis and time progress move together; the background and row header do
        /// not scroll horizontally. Popups and the time header then follow the new position.
        /// </summary>
        private void _scrollBarH_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _scrollViewerGraph.ScrollToHorizontalOffset(_scrollBarH.Value);
            _scrollViewerTime.ScrollToHorizontalOffset(_scrollBarH.Value);
            _scrollViewerTimeProgress.ScrollToHorizontalOffset(_scrollBarH.Value);

            CheckOpenedPoppup();
            CheckTimeHeader();

        }

        /// <summary>
        /// The background, graph and row header move together, keeping rows and their header cells
        /// aligned.
        /// </summary>
        private void _scrollBarV_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            _scrollViewerGraphBacground.ScrollToVerticalOffset(_scrollBarV.Value);
            _scrollViewerGraph.ScrollToVerticalOffset(_scrollBarV.Value);
            _scrollViewerHeader.ScrollToVerticalOffset(_scrollBarV.Value);
        }


        /// <summary>
        /// Acts only with the left button up and the event unhandled, and does nothing here while
        /// Ctrl is held. Shift scrolls vertically, otherwise horizontally, by 5% of the viewport
        /// per event, so a viewport of 400 moves 20. A positive Delta scrolls toward the start.
        /// Handled is set only if the bar moved, so at either end the event continues.
        /// </summary>
        private void GraphHistoryOrder_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Released && !e.Handled)
            {
                if (!ViewUtils.IsControlDown)
                {
                    var sbar = ViewUtils.IsShiftDown ? _scrollBarV : _scrollBarH;

                    e.Handled = SetScroll(!ViewUtils.IsShiftDown, (sbar.ViewportSize / 100.0 * 5.0) * (e.Delta > 0 ? -1 : 1));
                }
            }
        }

        /// <summary>
        /// Ends a drag and restores the cursor; the move handler also calls this with null
        /// arguments.
        /// </summary>
        private void GraphHistoryOrder_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (_isCalcMousePoint)
            {
                _isCalcMousePoint = false;
                Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Starts a drag from one of the four viewers and saves the pointer and both bar values; a
        /// second press during a drag changes nothing.
        /// </summary>
        private void GraphHistoryOrder_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!_isCalcMousePoint)
            {
                _isCalcMousePoint = true;

                _startMousePoint = Mouse.GetPosition(this);

                Cursor = Cursors.SizeAll;

                _scrollHValue = _scrollBarH.Value;
                _scrollVValue = _scrollBarV.Value;
            }
        }

        private void GraphHistoryOrder_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && _isCalcMousePoint)
            {

                // Start minus current position, so content follows the pointer: dragging 30 to the
                // right lowers the horizontal value by 30 from where the drag began.
                Vector delta = _startMousePoint - Mouse.GetPosition(this);

                SetScroll(true, delta.X, _scrollHValue);
                SetScroll(false, delta.Y, _scrollVValue);



            }
            else if (_isCalcMousePoint)
            {
                // If the button was released without an up event reaching this control, the drag
                // ends on the next move.
                GraphHistoryOrder_PreviewMouseLeftButtonUp(sender, null);
            }
            
        }
        
        #endregion
    }
}
