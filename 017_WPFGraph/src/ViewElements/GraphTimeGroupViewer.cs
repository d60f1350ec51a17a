/*
 * A Grid that shows a scrollable GraphLayout next to a strip canvas holding a timeline, a
 * start-date marker and one group control per mapped group. Setting Graph to an IGraph hands it to
 * the layout. After the layout renders, its ActionAfterRender callback rebuilds the grid for the
 * graph's orientation and refills the strip using the layout's sizes. The strip sits in a second
 * ScrollViewer with hidden scroll bars that follows the main viewer along the layout's axis.
 * RenderGraph starts this chain.
 */
using WPFGraph.Interface;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using WPFGraph.Model;
using System.Windows;
using System.Windows.Data;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Контейнер отображения временных диаграмм группированных сущностей
    /// </summary>
    public class GraphTimeGroupViewer : Grid, IGraphRender
    {

        /// <summary>
        /// DependencyField property for <see cref="GraphTimeGroupViewer.Graph"/>.
        /// </summary>
        public static readonly DependencyProperty GraphProperty = DependencyProperty.Register(
            "Graph", typeof (object), typeof (GraphTimeGroupViewer),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, Graph_PropertyChanged));


        /// <summary>
        /// XAML and bindings set the value through SetValue directly, so reactions to changes
        /// belong in Graph_PropertyChanged, not here.
        /// </summary>
        public object Graph
        {
            get
            {
                return GetValue(GraphProperty);
            }
            set
            {
                SetValue(GraphProperty, value);
            }
        }

        /// <summary>
        /// Метод вызываемый при изменении информационного графа
        /// </summary>
        protected static void Graph_PropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is registered only in this type's metadata, so obj is always a
            // GraphTimeGroupViewer.
            var control = (GraphTimeGroupViewer)obj;

            var newGraph = e.NewValue as IGraph;

            // A null value is accepted and clears the layout's graph; any other value that is not
            // an IGraph throws.
            if (e.NewValue != null  && newGraph == null)
            {
                throw new Exception("Graph must be IGraph object");
            }


            // When no layout is attached, the new graph is only stored in the property and is not
            // forwarded.
            if (control.GraphLayout != null)
            {
                control.GraphLayout.Graph = newGraph;
            }
            
        }
        /// <summary>
        /// Компонент отображения графа
        /// </summary>
        GraphLayout _graphLayout;

        public GraphLayout GraphLayout
        {
            get { return _graphLayout; }
            set
            {
                // Unsubscribes from the old layout so that a replaced layout no longer calls
                // OnRendering on this viewer.
                if (_graphLayout != null)
                    _graphLayout.ActionAfterRender -= OnRendering;

                _graphLayout = value;

                //Добавить графовый объект к просмотрщику с ползунком
                _scrollViewer.Content = value;
               
                // This subscription is what refreshes the strip each time the new layout finishes
                // rendering.
                _graphLayout.ActionAfterRender += OnRendering;
            }
        }

        /// <summary>
        /// Компонент отображения полоски с годами
        /// </summary>
        GraphCanvas _graphCanvas;

        public GraphCanvas GraphCanvas
        {
            get { return _graphCanvas; }
            set
            {
                _graphCanvas = value;

                // The canvas lives inside the follower viewer, so its scroll offset comes from
                // _scrollViewer_ScrollChanged and not from its own bars.
                _scrollViewerTarget.Content = value;

            }
        }

        /// <summary>
        /// Элементы визуализирующие группы с сущностями
        /// </summary>
        public List<VisualGroupEntityControl> ElemsVGE { get; private set; }


        /// <summary>
        /// Main viewer that holds the GraphLayout; its ScrollChanged event drives the follower
        /// viewer.
        /// </summary>
        ScrollViewer _scrollViewer = new ScrollViewer()
        {
            //Отображать ползунок по горизонтали при необходимости
            HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
            //Отображать ползунок по вертикали при необходимости
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto
        };


        /// <summary>
        /// График который двигается за основным
        /// </summary>
        ScrollViewer _scrollViewerTarget = new ScrollViewer()
        {
            HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden,
            VerticalScrollBarVisibility = ScrollBarVisibility.Hidden
      
        };

        /// <summary>
        /// Контейнер отображения временных диаграмм группированных сущностей.
        /// </summary>
        public GraphTimeGroupViewer()
        {
            // The list must exist before InitControls, which clears it.
            ElemsVGE = new List<VisualGroupEntityControl>();
            // Goes through the setter, which places the layout in _scrollViewer and subscribes
            // OnRendering; field initializers have already created _scrollViewer at this point.
            GraphLayout = new GraphLayout();

            if (Graph != null)
            {
                GraphLayout.Graph = Graph;
            }
           
            //Только итем следует добавлять в Grid иначе никак
            GraphCanvas = new GraphCanvas();
            // Without this handler the strip would stay in place while the graph scrolls.
            _scrollViewer.ScrollChanged += _scrollViewer_ScrollChanged;
            
            // Builds a default vertical arrangement; OnRendering rebuilds it later using the
            // graph's own orientation.
            InitControls(System.Windows.Controls.Orientation.Vertical);
        }

        /// <summary>
        /// Обрабатываем событие скрола, заставляем отображать график картинку таймлайна в соответствии с графиком
        /// </summary>
        void _scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // InitControls adds rows only for vertical layouts and columns only for horizontal
            // ones. Row definitions therefore mean the strip sits above the graph, follows the
            // horizontal offset and stays at vertical offset 0. For example, scrolling the main
            // viewer to x=300 moves the strip to 300.
            if (RowDefinitions.Count > 0)
            {
                if (_scrollViewerTarget.HorizontalOffset != _scrollViewer.HorizontalOffset)
                    _scrollViewerTarget.ScrollToHorizontalOffset(_scrollViewer.HorizontalOffset);

                if (_scrollViewerTarget.VerticalOffset != 0)
                    _scrollViewerTarget.ScrollToVerticalOffset(0);
            }
            else if (ColumnDefinitions.Count > 0)
            {
                // Horizontal case: the strip is to the left, so only the vertical offset is copied
                // and the horizontal one stays at 0.
                if (_scrollViewerTarget.HorizontalOffset != 0)
                    _scrollViewerTarget.ScrollToHorizontalOffset(0);

                if (_scrollViewerTarget.VerticalOffset != _scrollViewer.VerticalOffset)
                    _scrollViewerTarget.ScrollToVerticalOffset(_scrollViewer.VerticalOffset);
            }
        }

        /// <summary>
        /// Метод изменения ориентации отображения
        /// </summary>
        void InitControls(Orientation orientation)
        {
            // Every call drops the group controls and canvas content of the previous render, so
            // the caller must refill them afterwards.
            ElemsVGE.Clear();
            GraphCanvas.Children.Clear();
            Children.Clear();
            RowDefinitions.Clear();
            ColumnDefinitions.Clear();


            // Vertical: row 0 is sized to the strip and row 1 gives the main viewer the rest of
            // the height.
            if (orientation == Orientation.Vertical)
            {


                RowDefinitions.Add(

                    new System.Windows.Controls.RowDefinition()
                    {
                        Height = GridLength.Auto

                    });

                RowDefinitions.Add(

                    new System.Windows.Controls.RowDefinition()
                    {
                        Height = new GridLength(1.0, GridUnitType.Star)

                    });

                Grid.SetRow(_scrollViewerTarget, 0);
                Grid.SetColumn(_scrollViewerTarget, 0);

                Grid.SetRow(_scrollViewer, 1);
                Grid.SetColumn(_scrollViewer, 0);

                GraphLayout.VerticalAlignment = VerticalAlignment.Top;

                //как результат  необходимо в центр по горизонтали 
                GraphLayout.HorizontalAlignment = HorizontalAlignment.Center;


                _scrollViewerTarget.HorizontalAlignment = HorizontalAlignment.Left;
                _scrollViewerTarget.VerticalAlignment = VerticalAlignment.Center;

                // Keeps the strip as wide as the main viewer's visible area, excluding its scroll
                // bar, so equal offsets show matching positions.
                _scrollViewerTarget.SetBinding(WidthProperty,
                                               new Binding("ViewportWidth") {Source = _scrollViewer});

            }
            else
            {

                // Horizontal mirror of the above: column 0 is sized to the strip and column 1
                // takes the rest of the width.
                ColumnDefinitions.Add(

                    new System.Windows.Controls.ColumnDefinition()
                    {
                        Width = GridLength.Auto

                    });

                ColumnDefinitions.Add(

                    new System.Windows.Controls.ColumnDefinition()
                    {
                        Width = new GridLength(1.0, GridUnitType.Star)

                    });

                Grid.SetRow(_scrollViewerTarget, 0);
                Grid.SetColumn(_scrollViewerTarget, 0);

                Grid.SetRow(_scrollViewer, 0);
                Grid.SetColumn(_scrollViewer, 1);

                GraphLayout.VerticalAlignment = VerticalAlignment.Center;

                GraphLayout.HorizontalAlignment = HorizontalAlignment.Left;


                _scrollViewerTarget.HorizontalAlignment = HorizontalAlignment.Center;
                _scrollViewerTarget.VerticalAlignment = VerticalAlignment.Top;

                // Keeps the strip as tall as the main viewer's visible area, so vertical offsets
                // line up.
                _scrollViewerTarget.SetBinding(HeightProperty,
                                               new Binding("ViewportHeight") { Source = _scrollViewer });

            }

            // Children were cleared above, so both viewers are added again; their cells come from
            // the Grid.SetRow and Grid.SetColumn calls made earlier.
            Children.Add(_scrollViewer);
            Children.Add(_scrollViewerTarget);
        }

        /// <summary>
        /// Метод вызываемый после окончания рендера основного графа
        /// </summary>
        void OnRendering(GraphLayout graph, object context)
        {
            var contextGraph = context as IGraph;
            
            // Starts at 0×0 and is grown below into the canvas size.
            Size s = new Size();

            if (graph == null || context == null)
                return;

            // Rebuilding here also empties ElemsVGE and the canvas before they are refilled.
            InitControls(contextGraph.OrientationGraph);

            // The layout supplies the size along its own axis. The other dimension is taken below
            // as the largest measured child, or stays 0 when there are no groups.
            if (contextGraph.OrientationGraph == Orientation.Vertical)
            {
                s.Width = graph.Width;
            }
            else
            {
                s.Height = graph.Height;
            }

            //Создать графику таймлейна в соответствии с размерами большого графа
            if (graph.MapGroups.Any())
            {
                // The layout's timeline control is cloned for this canvas and not moved into it.
                var tlc = graph.TimeLineControl.Clone(GraphCanvas);

                GraphCanvas.Children.Add(tlc);

                //Элемент отображающий дату без привязки к временному диапазону
                var dtStart = graph.AllTimePoints.First().Date;
                // Start-date marker built from the first time point; it is always created with
                // vertical orientation, whatever the graph's orientation is.
                var vte = new VisualTimePointControl(null, dtStart, dtStart, new DateTime[] { dtStart }, Orientation.Vertical, true)
                {
                    RootCanvas = GraphCanvas
                };

                GraphCanvas.Children.Add(vte);



                //Определить вычисленный размер
                var calcSize = ViewUtils.GetCalcSize(vte);

                // Reset for each group and again before the marker is placed.
                double transLeft = 0;
                double transTop = 0;

                //Вычислить оптимальный размер. Необходимо учесть не только размеры элементов но и их расположение
                if (contextGraph.OrientationGraph == Orientation.Vertical)
                {
                    // The marker's measured cross size is the starting minimum for the strip.
                    if (s.Height < calcSize.Height)
                        s.Height = calcSize.Height;
                }
                else
                {
                    if (s.Width < calcSize.Width)
                        s.Width = calcSize.Width;
                }

                var s1 = new Size();

                ///Добавить элементы представляющие группы сущностей 
                foreach (var item in graph.MapGroups)
                {

                    // Val1 indexes ElemsVTRE; entries whose index is out of range are skipped
                    // without adding a control.
                    if (graph.ElemsVTRE.Count > item.Val1)
                    {
                        var helpElement = graph.ElemsVTRE[item.Val1];

                        //Создать элемент визуализирующий временной диапазон и размещенные сущности

                        var vgec = new VisualGroupEntityControl(helpElement, helpElement.VisualElement)
                        {
                            RootCanvas = GraphCanvas
                        };


                        ElemsVGE.Add(vgec);

                        //Расположить пользовательский элемент там где это необходимо
                        GraphCanvas.Children.Add(vgec);


                        // Val2 is expected to hold the group's size at index 0 and its position at
                        // index 1; the casts throw otherwise.
                        var sPos = (Size)item.Val2[0];

                        var point = (Point)item.Val2[1];

                        transLeft = 0;
                        transTop = 0;

                        //Вычислить положения элемента в соответствии с сортировкой
                        if (contextGraph.OrientationGraph == Orientation.Vertical)
                        {
                            // Vertical: each group takes the layout's X and width, and its height
                            // is measured from its content.
                            transLeft = point.X;

                            //Скорректировать размер групповоого элемента по ширине
                            vgec.Width = sPos.Width;

                            //Определить размер элемента исходя из присутствующей на данной внутри сущностей
                            s1 = ViewUtils.GetCalcSize(vgec);

                            // Keeps the largest height. For example, a marker of 40 and groups of
                            // 60 and 90 give s.Height 90.
                            if (s.Height < s1.Height)
                                s.Height = s1.Height;
                        }
                        else
                        {
                            transTop = point.Y;

                            //Скорректировать размер групповоого элемента по ширине
                            vgec.Height = sPos.Height;

                            //Определить размер элемента исходя из присутствующей на данной внутри сущностей
                            s1 = ViewUtils.GetCalcSize(vgec);

                            if (s.Width < s1.Width)
                                s.Width = s1.Width;
                        }

                        // Groups are positioned with render transforms, not Canvas.Left or
                        // Canvas.Top.
                        vgec.RenderTransform = ViewUtils.GetTransformGroup(transLeft, transTop);
                    }
                }

                //Выходим за пределы карты определение итоговой высоты компонента
                foreach (var vgetmp in ElemsVGE)
                {
                    // Once the maximum is known, every group is stretched to the same cross size.
                    if (contextGraph.OrientationGraph == Orientation.Vertical)
                    {
                        vgetmp.Height = s.Height;
                    }
                    else
                    {
                        vgetmp.Width = s.Width;
                    }
                }

                //Расположить пользовательский элемент таймлейн по центру

                transLeft = 0;
                transTop = 0;

                // Vertical: the marker takes the first time point's X and is centred across the
                // strip. With s.Height 90 and a marker height of 40, transTop is 25.
                if (contextGraph.OrientationGraph == Orientation.Vertical)
                {
                    var spointT = graph.TimePointsControlLocation.First();
                    transLeft = spointT.X;
                    transTop = s.Height / 2  - calcSize.Height/2;
                        
                    // The follower viewer and the timeline clone take the full computed height so
                    // that they cover every group.
                    _scrollViewerTarget.Height = s.Height;
                    tlc.Height = s.Height;
                }
                else
                {
                    // Horizontal mirror: Y comes from the first time point, and the marker is
                    // centred along the width.
                    transTop = graph.TimePointsControlLocation.First().Y;
                    transLeft = s.Width/2 - calcSize.Width/2;
                    _scrollViewerTarget.Width = s.Width;
                    tlc.Width = s.Width;
                }




                vte.RenderTransform = ViewUtils.GetTransformGroup(transLeft, transTop);
            }

            // Sets the canvas size so the follower viewer can scroll over its full extent.
            GraphCanvas.Width = s.Width;
            GraphCanvas.Height = s.Height;
        }
        /// <summary>
        /// Отобразить граф
        /// </summary>
        public void RenderGraph()
        {
            // Only the layout renders; this viewer updates later through OnRendering via
            // ActionAfterRender.
            if (GraphLayout != null)
                GraphLayout.RenderGraph();
        }
    }
}
