/*
 * Lays out a time graph on a WPF canvas. RenderGraph clears all state and, for an IGraphTime,
 * RenderTimeCanvas builds a time line, one point control per distinct time, the controls of every
 * entity and a link for every relation. Groups (time ranges) and vertices (single times) are
 * sorted into two time-keyed size maps and into a group tree held in MapGroups, and each group's
 * size is summed from its own vertices and all its nested groups. CalcPos turns those maps into a
 * coordinate along the time axis. Time points, then groups, then vertices are positioned in that
 * order, each step reading sizes and origins stored by the step before. Finally Children is
 * reordered so ranges sit at the back and the time line and points on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Media;

using WPFGraph.Model;
using WPFGraph.EnumTypes;
using WPFGraph.Interface;

using BrineLia;

namespace WPFGraph.ViewElements {
    /// <summary>
    /// Авто компоновка
    /// </summary>
    public class GraphLayout: GraphCanvas {

        /// <summary>
        /// Список визуальных элементов - вершин
        /// </summary><remarks>для быстроты дабовлено</remarks>
        public List<VisualTimeEntityControl> ElemsVTE { get; private set; }

        /// <summary>
        /// Список визуальных элементов - групп
        /// </summary><remarks>для быстроты дабовлено</remarks>
        public List<VisualTimeRangeEntityControl> ElemsVTRE { get; private set; }

        /// <summary>
        /// 'Глобальная' карта группировок<br/>
        /// Load: <b>int</b> - VTRE.idx, <b>object[0]</b> - size; <b>object[1]</b> - позиция
        /// </summary>
        public List<HelperStruct<int, List<object>>> MapGroups { get; private set; }

        /// <summary>
        /// Действие после прорисовки графа<br/>
        /// 1-й параметр - сам граф<br/>
        /// 2-й параметр - сам контекст граф
        /// </summary>
        public Action<GraphLayout, object> ActionAfterRender { set; get; }

        /// <summary>
        /// Линия времени
        /// </summary>
        public VisualTimeLineControl TimeLineControl { get; private set; }

        /// <summary>
        /// Все точки времени
        /// </summary>
        public DateTime[] AllTimePoints { get; private set; }

        /// <summary>
        /// Список элементов времени
        /// </summary>
        public List<VisualTimePointControl> TimePointsControl { get; private set; }

        /// <summary>
        /// Список координат элементов времени
        /// </summary>
        public List<Point> TimePointsControlLocation { get; private set; }

        /// <summary>
        /// Создание компоновщика
        /// </summary>
        public GraphLayout() {
            // The lists are created once here and only cleared on each render, so references taken
            // by callers stay valid and are refilled.
            ElemsVTE = new List<VisualTimeEntityControl>();
            ElemsVTRE = new List<VisualTimeRangeEntityControl>();

            // Root nodes of MapGroups are the top-level groups and, when any vertex has no group,
            // a pseudo group whose index equals ElemsVTRE.Count; nested groups hang under their
            // parent's node as children.
            MapGroups = new List<HelperStruct<int, List<object>>>();

            TimePointsControl = new List<VisualTimePointControl>();
            TimePointsControlLocation = new List<Point>();

            // Both stay null until a time graph is rendered; RenderGraph resets them before each
            // pass.
            AllTimePoints = null;
            TimeLineControl = null;
        }

        /// <summary>
        /// Перевычисление графа
        /// </summary>
        public override void RenderGraph() {
            // Inherited and own lists and Children are emptied after the base call, so each render
            // starts from a blank canvas and no control from an earlier Graph survives.
            base.RenderGraph();

            ElemsVE.Clear();
            ElemsVER.Clear();
            ElemsVTE.Clear();
            ElemsVTRE.Clear();
            MapGroups.Clear();
            Children.Clear();
            TimePointsControl.Clear();
            TimePointsControlLocation.Clear();
            AllTimePoints = null;
            TimeLineControl = null;

            if(Graph != null) {
                // IGraphTime is tested first, so a graph that satisfies both checks gets the time
                // layout.
                if(Graph is IGraphTime) {
                    RenderTimeCanvas(Graph as IGraphTime);
                } else if(Graph is IGraph) {
                    RenderCanvas(Graph as IGraph);
                }

                // Runs only when Graph is non-null and after every control is placed; it receives
                // this layout and the graph object itself.
                if(ActionAfterRender != null) {
                    ActionAfterRender(this, Graph);
                }
            }
        }

        #region Rendering graph

        #region Обычный граф

        /// <summary>
        /// Рисование графа
        /// </summary>
        private void RenderCanvas(IGraph context) {
        }

        #endregion // Обычный граф

        #region Рисование времянного графа

        /// <summary>
        /// Рисование времянного графа
        /// </summary>
        private void RenderTimeCanvas(IGraphTime context) {

            #region #1. Таймлайн

            // The time line is created first; its size later offsets groups and time points, and
            // its transform is set in step 5.
            TimeLineControl = new VisualTimeLineControl(true) {
                RootCanvas = this
            };

            Children.Add(TimeLineControl);

            #endregion // #1. Таймлайн

            #region #2. Найдем все визуальные элементы

            // Only time entities are kept, and every later lookup of a model by VisualElement
            // searches this array, so each group and vertex control needs its model here for the
            // Single calls below to find it.
            IVisualEntity[] veEntity = context.FlatVisualElements.Where(el => el is VisualTimeEntity).ToArray();

            #endregion // #2. Найдем все визуальные элементы

            #region #3. Найти уникальные точки времени

            // Ranges contribute their start and end, plain entities one time; sorting and then
            // Distinct give the ordered axis. For example, a range from 10:00 to 12:00 and a point
            // at 11:00 give [10:00, 11:00, 12:00].
            AllTimePoints = veEntity
                .SelectMany(el => {
                    if(el is VisualTimeRangeEntity) {
                        return new DateTime[] { (el as VisualTimeRangeEntity).TimeElement, (el as VisualTimeRangeEntity).TimeEndElement };
                    } else {
                        return new DateTime[] { (el as VisualTimeEntity).TimeElement };
                    }
                })
                .OrderBy(o => o)
                .Distinct()
                .ToArray();

            #region #3.1. Создание точек и добавление на канвас

            // TimePointsControl, sizesElTime and TimePointsControlLocation all follow the order of
            // AllTimePoints, so one index addresses the same time in each.
            foreach(DateTime dt in AllTimePoints) {
                VisualTimePointControl tp = new VisualTimePointControl(
                        null, dt, dt, AllTimePoints,
                        Orientation.Vertical,
                        true
                    ) {
                        RootCanvas = this,

                        Visibility = veEntity.Where(
                                  el => {
                                      // Keeps the entities that touch dt. A range that matches
                                      // neither end falls through to the TimeElement test, which
                                      // it has already failed, so it is dropped.
                                      if(el is VisualTimeRangeEntity) {
                                          if((el as VisualTimeRangeEntity).TimeElement == dt
                                              ||
                                              (el as VisualTimeRangeEntity).TimeEndElement == dt) return true;
                                      }
                                      return (el as VisualTimeEntity).TimeElement == dt;
                                  }
                              )
                              .Any(el => {
                                  // A point is shown when at least one touching entity asks for
                                  // it: a range through IsViewTimePoint at its start or
                                  // IsViewTimeEndPoint at its end, a plain entity through
                                  // IsViewTimePoint. Otherwise it is Hidden rather than removed,
                                  // so it stays in the lists and keeps its slot on the axis.
                                  if(el is VisualTimeRangeEntity) {
                                      return
                                          (el as VisualTimeRangeEntity).TimeElement == dt &&
                                              (el as VisualTimeRangeEntity).IsViewTimePoint
                                          ||
                                          (el as VisualTimeRangeEntity).TimeEndElement == dt &&
                                              (el as VisualTimeRangeEntity).IsViewTimeEndPoint;
                                  }
                                  return (el as VisualTimeEntity).IsViewTimePoint;
                              }) ?
                            Visibility.Visible : Visibility.Hidden
                    };

                TimePointsControl.Add(tp);

                SetHighlightProperties(dt, tp);

                Children.Add(tp);
            }

            #endregion // #3.1. Создание точек и добавление на канвас

            #region #3.2. Замена элементов времени

            // elsVE gathers the sub-controls of every element; the sizing, element lists and
            // relation lookups below all read from it.
            List<FrameworkElement> elsVE = new List<FrameworkElement>();
            List<FrameworkElement> retVE = new List<FrameworkElement>();

            // Only top-level elements are asked for controls. The returned controls go straight
            // onto the canvas, while their sub-controls are collected for the layout.
            foreach(IVisualEntity entity in context.VisualElements) {
                FrameworkElement[] subControls = null;
                FrameworkElement[] controls = entity.GetUIElements(out subControls, false);

                foreach(var control in controls) {
                    retVE.Add(control);
                    Children.Add(control);
                }

                elsVE.AddRange(subControls);
            }

            #endregion // #3.2. Замена элементов времени

            #region #3.3. Получение размеров контролов точек

            // Sizes are measured once here and reused by index through the rest of the layout.
            Size timeLineSize = TimeLineControl.GetCalcSize(false);
            List<Size> sizesEls = new List<Size>();
            List<Size> sizesVTRE = new List<Size>();
            List<Size> sizesVTE = new List<Size>();
            List<Size> sizesElTime = new List<Size>();

            // The first matching type wins, so each control is counted in one list only.
            // sizesVTRE[i] and sizesVTE[i] are later read for ElemsVTRE[i] and ElemsVTE[i], which
            // are filtered from elsVE in the same order.
            foreach(FrameworkElement el in elsVE) {
                if(el is VisualTimeRangeEntityControl) sizesVTRE.Add(el.GetCalcSize(false));
                else if(el is VisualTimeEntityControl) sizesVTE.Add(el.GetCalcSize(false));
                else if(el is VisualEntityControl) sizesEls.Add(el.GetCalcSize(false));
            }
            foreach(FrameworkElement el in TimePointsControl) sizesElTime.Add(el.GetCalcSize(false));

            #endregion // #3.3. Получение размеров контролов точек

            #region #3.4. Заполнение списка ЭЛементов

            // Plain entity controls that are not time controls go to the inherited ElemsVE list;
            // this method sets no transform for them.
            ElemsVE.AddRange(
                elsVE
                    .Where(el => el is VisualEntityControl && !(el is VisualTimeEntityControl))
                    .Cast<VisualEntityControl>()
            );

            ElemsVTE.AddRange(
                elsVE
                    .Where(el => el is VisualTimeEntityControl)
                    .Cast<VisualTimeEntityControl>()
            );

            ElemsVTRE.AddRange(
                elsVE
                    .Where(el => el is VisualTimeRangeEntityControl)
                    .Cast<VisualTimeRangeEntityControl>()
            );

            #endregion // #3.4. Заполнение списка ЭЛементов

            #region #3.5. Заполнение карты элементов TimeSize

            // mapTimeSizeLeft holds groups per time: their size at the start time and an empty
            // Size at the end time. mapTimeSizeRight holds vertices per time. Each entry is a
            // group index, a size and a control. mapGroupEls maps a group index to the ElemsVTE
            // indexes of its vertices.
            Dictionary<DateTime, List<HelperStruct<int, Size, object>>> mapTimeSizeLeft = new Dictionary<DateTime, List<HelperStruct<int, Size, object>>>();
            Dictionary<DateTime, List<HelperStruct<int, Size, object>>> mapTimeSizeRight = new Dictionary<DateTime, List<HelperStruct<int, Size, object>>>();
            Dictionary<int, List<int>> mapGroupEls = new Dictionary<int, List<int>>();

            #endregion // #3.5. Заполнение карты элементов TimeSize

            #endregion // #3. Найти уникальные точки времени

            #region #4. Замена элементов

            #region #4.1. Вершины

            // Each vertex is put into its group's bucket at its own time. A vertex whose model
            // cannot be found is skipped and so lands in no group.
            for(int i = 0; i < ElemsVTE.Count; i++) {
                VisualTimeEntityControl item = ElemsVTE[i];

                if(item != null) {

                    VisualTimeEntity veTime = null;

                    if(item.Vertices != null && item.Vertices.Any()) {
                        // A vertex control is matched to its model first through its Vertices and
                        // then through its own VisualElement; SingleOrDefault throws if more than
                        // one entity matches.
                        veTime = veEntity.SingleOrDefault(el => item.Vertices.Any(ve => el.VisualElement.Equals((ve as VisualEntityControl).VisualElement))) as VisualTimeEntity;
                    }

                    if(veTime == null && item.VisualElement != null) {
                        veTime = veEntity.SingleOrDefault(el => el.VisualElement.Equals(item.VisualElement)) as VisualTimeEntity;
                    }

                    if(veTime != null) {

                        if(!mapTimeSizeRight.ContainsKey(veTime.TimeElement)) {
                            mapTimeSizeRight.Add(veTime.TimeElement, new List<HelperStruct<int, Size, object>>());
                        }

                        // When the parent is a range, the group index is that range control's
                        // position in ElemsVTRE; Single requires exactly one matching control.
                        VisualTimeRangeEntity vtre = veTime.Parent as VisualTimeRangeEntity;

                        int idxGroup = 0;

                        if(vtre != null) {
                            VisualTimeRangeEntityControl vtreAlone = ElemsVTRE.Single(e => e.VisualElement.Equals(vtre.VisualElement));
                            idxGroup = ElemsVTRE.IndexOf(vtreAlone);
                        } else {
                            // ElemsVTRE is already complete after step 3.4, so this index lies
                            // past every real group and cannot collide with one. The pseudo group
                            // is added as a root only once.
                            idxGroup = ElemsVTRE.Count;
                            if(!MapGroups.Any(v => v.Val1 == idxGroup)) {
                                MapGroups.Add(new HelperStruct<int, List<object>>(
                                                        idxGroup,
                                                        new List<object>()
                                                   ));
                            }
                        }

                        // Vertices of the same group at the same time keep their insertion order,
                        // and step 7 uses that order to place them one after another.
                        mapTimeSizeRight[veTime.TimeElement].Add(new HelperStruct<int, Size, object>(idxGroup, sizesVTE[i], item));

                        if(!mapGroupEls.ContainsKey(idxGroup)) {
                            mapGroupEls.Add(idxGroup, new List<int>());
                        }

                        mapGroupEls[idxGroup].Add(i);
                    }
                }
            }

            #endregion // #4.1. Вершины

            #region #4.2. Группы

            // Every real group gets a mapGroupEls entry, even one with no vertices, so the size
            // pass below stores a size for every group node.
            for(int i = 0; i < ElemsVTRE.Count; i++) {
                VisualTimeRangeEntityControl item = ElemsVTRE[i];

                if(!mapGroupEls.ContainsKey(i)) {
                    mapGroupEls.Add(i, new List<int>());
                }

                if(item != null) {
                    // Single throws unless exactly one model matches this group control.
                    VisualTimeRangeEntity vtre = veEntity.Single(el => el.VisualElement.Equals(item.VisualElement)) as VisualTimeRangeEntity;

                    if(!mapTimeSizeLeft.ContainsKey(vtre.TimeElement)) {
                        mapTimeSizeLeft.Add(vtre.TimeElement, new List<HelperStruct<int, Size, object>>());
                    }

                    if(!mapTimeSizeLeft.ContainsKey(vtre.TimeEndElement)) {
                        mapTimeSizeLeft.Add(vtre.TimeEndElement, new List<HelperStruct<int, Size, object>>());
                    }

                    // The start time carries the group's measured size. The end time gets an empty
                    // Size, so at that time the group adds only padding to the slot that CalcPos
                    // computes.
                    mapTimeSizeLeft[vtre.TimeElement].Add(new HelperStruct<int, Size, object>(i, sizesVTRE[i], item));
                    mapTimeSizeLeft[vtre.TimeEndElement].Add(new HelperStruct<int, Size, object>(i, new Size(), item));

                    // A nested group is attached under its parent's node, which is found in the
                    // flattened tree. Single needs that node to exist already, so a parent's
                    // control must come before its child's in ElemsVTRE.
                    VisualTimeRangeEntity vtreParent = vtre.Parent as VisualTimeRangeEntity;

                    if(vtreParent != null) {
                        VisualTimeRangeEntityControl vtreAlone = ElemsVTRE.Single(e => e.VisualElement.Equals(vtreParent.VisualElement));
                        int idxGroup = ElemsVTRE.IndexOf(vtreAlone);

                        BrineLia.TreeBase.GetFlatList(MapGroups)
                            .Cast<HelperStruct<int, List<object>>>()
                            .Single(v => v.Val1 == idxGroup)
                            .AddChild(new HelperStruct<int, List<object>>(i, new List<object>()), true);

                    } else {
                        MapGroups.Add(new HelperStruct<int, List<object>>(i, new List<object>()));
                    }
                }
            }

            // Вычисление размеров групп

            double maxGroupWidth = 0d;
            double maxGroupHeight = 0d;

            List<int> cacheIndex = new List<int>();

            // Each entry computes one group's total size. cacheIndex walks the group and all its
            // nested groups, and each one's own size is added into both running totals.
            foreach(var elGroup in mapGroupEls) {
                cacheIndex.Add(elGroup.Key);
                maxGroupWidth = 0d; maxGroupHeight = 0d;

                do {
                    // cacheIndex works as a queue: take the first index, append its children, then
                    // remove it.
                    int idxGroup = cacheIndex.First();
                    // Collects, per time, only this group's own vertices from mapTimeSizeRight.
                    var elements = mapTimeSizeRight
                                                .Where(
                                                    d => d.Value.Any(v => v.Val1 == idxGroup)
                                                )
                                                .Select(
                                                    d => new KeyValuePair<DateTime, HelperStruct<int, Size, object>[]>(
                                                        d.Key,
                                                        d.Value.Where(v => v.Val1 == idxGroup).ToArray()
                                                    )
                                                )
                                                .ToArray();

                    double width = 0d;
                    double height = 0d;

                    if(elements.Any()) {

                        // When time elements run across the graph, vertices at one time sit side
                        // by side, so a row is the sum of their sizes with a gap between each, and
                        // the widest row wins. For example, vertices 40 and 60 wide with
                        // Padding.Right 10 give (40+10)+(60+10)−10 = 110. Otherwise only the
                        // largest single vertex counts.
                        if(context.OrientationTimeElementsGraph != context.OrientationGraph) {
                            width = elements.Max(v => v.Value.Sum(g => g.Val2.Width + context.Padding.Right) - context.Padding.Right);
                            height = elements.Max(v => v.Value.Sum(g => g.Val2.Height + context.Padding.Bottom) - context.Padding.Bottom);
                        } else {
                            var sizes = elements
                                            .SelectMany(v => v.Value.Select(g => g.Val2))
                                            .ToArray();
                            width = sizes.Max(v => v.Width);
                            height = sizes.Max(v => v.Height);
                        }

                    }

                    // Only real groups, not the pseudo group, add their control Padding and never
                    // shrink below the control's measured size. For example, content 110 wide with
                    // Padding 5 on each side gives 120, which is kept over a measured width of
                    // 100.
                    if(idxGroup < sizesVTRE.Count) {
                        Thickness groupPadding = ElemsVTRE[idxGroup].Padding;
                        double paddedWidth = width + groupPadding.Left + groupPadding.Right;
                        double paddedHeight = height + groupPadding.Top + groupPadding.Bottom;

                        width = paddedWidth > sizesVTRE[idxGroup].Width ? paddedWidth : sizesVTRE[idxGroup].Width;
                        height = paddedHeight > sizesVTRE[idxGroup].Height ? paddedHeight : sizesVTRE[idxGroup].Height;
                    }

                    // Width and height are both summed over the group and all its nested groups,
                    // with one Padding.Left or Padding.Top gap between sibling children.
                    maxGroupWidth += width;
                    maxGroupHeight += height;

                    HelperStruct<int, List<object>> groupCurrentChild = BrineLia.TreeBase.GetFlatList(MapGroups)
                                .Cast<HelperStruct<int, List<object>>>()
                                .Single(v => v.Val1 == idxGroup);

                    if(groupCurrentChild.Children != null && groupCurrentChild.Children.Any()) {
                        var groupCurrentChildIdxs = groupCurrentChild.Children.Cast<HelperStruct<int, List<object>>>().Select(v => v.Val1);
                        cacheIndex.AddRange(groupCurrentChildIdxs);

                        maxGroupWidth += context.Padding.Left * (groupCurrentChildIdxs.Count() - 1);
                        maxGroupHeight += context.Padding.Top * (groupCurrentChildIdxs.Count() - 1);
                    }

                    cacheIndex.Remove(idxGroup);

                } while(cacheIndex.Any());

                // The total is stored as Val2[0] of the node. Step 6 appends the position as
                // Val2[1], so these two slots must be filled in this order.
                BrineLia.TreeBase.GetFlatList(MapGroups)
                    .Cast<HelperStruct<int, List<object>>>()
                    .Single(v => v.Val1 == elGroup.Key)
                    .Val2.Add(new Size(maxGroupWidth, maxGroupHeight));
            }

            // Подравнивание размеров групп

            if(context.IsEqualsWidthRootGroup) {
                // With IsEqualsWidthRootGroup every root, the pseudo group included, gets the
                // largest root width and the largest root height; nested groups keep their own
                // sizes.
                double maxHeight = MapGroups.Max(v => ((Size)v.Val2[0]).Height);
                double maxWidth = MapGroups.Max(v => ((Size)v.Val2[0]).Width);

                foreach(HelperStruct<int, List<object>> m in MapGroups) {
                    m.Val2[0] = new Size(maxWidth, maxHeight);
                }
            }

            #endregion // #4.2. Группы

            #endregion // #4. Замена элементов

            #region #5. Выкладывания всех TimePoints в линию

            // With no time points nothing is placed, and neither the canvas size nor the time line
            // transform is set.
            if(TimePointsControl.Any()) {
                // computedPoint is where the time line goes and currentPoint is where the time
                // points go. On the left or top, the line sits at zero and the points just after
                // it. On the right or bottom, the points follow every root group column plus its
                // Padding.Left, and the line follows the widest point.
                Point computedPoint = new Point(0, 0);
                Point currentPoint = new Point(0, 0);

                if(context.OrientationTime == ETimeOrientation.VerticalLeft) {
                    currentPoint.X = timeLineSize.Width;
                } else if(context.OrientationTime == ETimeOrientation.VerticalRight) {
                    currentPoint.X = MapGroups.Sum(v =>
                        ((Size)v.Val2[0]).Width + context.Padding.Left
                    );

                    computedPoint.X = currentPoint.X + sizesElTime.Max(v => v.Width);
                } else if(context.OrientationTime == ETimeOrientation.HorizontalTop) {
                    currentPoint.Y = timeLineSize.Height;
                } else { // HorizontalBottom
                    currentPoint.Y = MapGroups.Sum(v =>
                        ((Size)v.Val2[0]).Height + context.Padding.Top
                    );

                    computedPoint.Y = currentPoint.Y + sizesElTime.Max(v => v.Height);
                }

                for(int i = 0; i < TimePointsControl.Count; ++i) {
                    VisualTimePointControl item = TimePointsControl[i];

                    DateTime tp = (DateTime)item.VisualElement;

                    // Only the coordinate along the time axis changes per point; the cross
                    // coordinate stays as set above. The vertical call centres the point in its
                    // time slot, while the horizontal one passes isCenter false and so returns
                    // just the extent of all earlier times.
                    if(context.OrientationGraph == Orientation.Vertical) {
                        currentPoint.Y = CalcPos(context.Padding,
                            tp,
                            new Size[] { sizesElTime[i] },
                            null,
                            Orientation.Vertical,
                            context.OrientationTimeElementsGraph,
                            mapTimeSizeLeft,
                            mapTimeSizeRight
                        );
                    } else {
                        currentPoint.X = CalcPos(context.Padding,
                            tp,
                            new Size[] { sizesElTime[i] },
                            null,
                            Orientation.Horizontal,
                            context.OrientationTimeElementsGraph,
                            false,
                            mapTimeSizeLeft,
                            mapTimeSizeRight
                        );
                    }

                    // Point is a value type, so each stored location is a copy that later changes
                    // to currentPoint do not alter.
                    TimePointsControlLocation.Add(currentPoint);

                    item.RenderTransform = ViewUtils.GetTransformGroup(currentPoint.X, currentPoint.Y, 0, 0, 0);
                }

                // The time line ends at the last point's translation plus that point's size. The
                // canvas takes that length along the axis and, across it, the sum of the root
                // group columns, the widest time point and the time line.
                if(context.OrientationGraph == Orientation.Vertical) {
                    TimeLineControl.Height =
                        TimeLineControl.Height =
                            (
                                (((TransformGroup)TimePointsControl.Last().RenderTransform).Children.Where(
                                    tt => tt is TranslateTransform).Select(
                                    tt => (TranslateTransform)tt).First()).Y +
                                    sizesElTime.Last().Height);

                    this.Height = TimeLineControl.Height;
                    this.Width = MapGroups.Sum(v => ((Size)v.Val2[0]).Width + context.Padding.Left) +
                                                                sizesElTime.Max(v => v.Width) +
                                                                timeLineSize.Width;
                } else {
                    TimeLineControl.Width =
                        (
                            (((TransformGroup)TimePointsControl.Last().RenderTransform).Children.Where(
                                tt => tt is TranslateTransform).Select(
                                tt => (TranslateTransform)tt).First()).X +
                                sizesElTime.Last().Width);

                    this.Width = TimeLineControl.Width;

                    this.Height = MapGroups.Sum(v => ((Size)v.Val2[0]).Height + context.Padding.Top) +
                                                                sizesElTime.Max(v => v.Height) +
                                                                timeLineSize.Height;
                }

                // The time line is moved only after all points are placed, using the offset fixed
                // before the loop.
                TimeLineControl.RenderTransform = ViewUtils.GetTransformGroup(computedPoint.X, computedPoint.Y);
            }

            #endregion // #5. Выкладывания всех TimePoints в линию

            #region #6. Вычислим точку для группы

            double xTime = 0d;
            double yTime = 0d;

            // Each group's origin is computed here and appended to its node as Val2[1]; step 7
            // centres the vertices inside it.
            for(int i = 0; i < ElemsVTRE.Count; ++i) {
                VisualTimeRangeEntityControl item = ElemsVTRE[i];

                #region Сдвиг от оси

                xTime = 0.0;
                yTime = 0.0;

                // mtemp is this group's node at any depth, found by index in the flattened tree.
                HelperStruct<int, List<object>> mtemp = BrineLia.TreeBase.GetFlatList(MapGroups).Cast<HelperStruct<int, List<object>>>().Single(v => v.Val1 == i);
                VisualTimeRangeEntity veTime = veEntity.Single(el => el.VisualElement.Equals(item.VisualElement)) as VisualTimeRangeEntity;

                // The group's end time point is looked up so the group can be stretched to reach
                // past it. AllTimePoints is distinct, so exactly one point control matches.
                VisualTimePointControl vt = TimePointsControl.Single(v => v.VisualElement.Equals(veTime.TimeEndElement));

                TransformGroup timeGroup = vt.RenderTransform as TransformGroup;

                #region Если рисуем колонки

                // In columns, the group's top comes from CalcPos at its start time with its own
                // measured size, its width from the computed tree size, and its height runs to the
                // bottom of its end time point.
                if(context.OrientationGraph == Orientation.Vertical) {

                    // A left time line and the widest time point shift every column to the right,
                    // plus Padding.Left.
                    if(context.OrientationTime == ETimeOrientation.VerticalLeft) {
                        xTime = timeLineSize.Width + sizesElTime.Max(v => v.Width);
                        xTime += context.Padding.Left;
                    }

                    yTime = CalcPos(context.Padding,
                            veTime.TimeElement,
                            new Size[] { sizesVTRE[i] },
                            null,
                            Orientation.Vertical,
                            context.OrientationTimeElementsGraph,
                            mapTimeSizeLeft,
                            mapTimeSizeRight
                        );

                    item.Width = ((Size)BrineLia.TreeBase.GetFlatList(MapGroups).Cast<HelperStruct<int, List<object>>>().Single(v => v.Val1 == i).Val2[0]).Width;

                    // Adds every root group with a lower index, each with its Padding.Left gap.
                    // The pseudo group's index is above all real ones, so it never counts here.
                    xTime += MapGroups
                        .Where(v => v.Val1 < i)
                        .Sum(v => ((Size)v.Val2[0]).Width + context.Padding.Left);

                    // Если зашли в группу и не выглядываем за границу, то расчитываем смещение
                    if(mtemp.Parent != null) {

                        // For a nested group, the sum above counted the column of
                        // mtemp.FirstParent when that index is below i; this removes it. The walk
                        // below then rebuilds the offset inside it: each level descended adds this
                        // group's Padding.Left, and each earlier sibling at that level adds its
                        // width plus Padding.Right.
                        xTime -= (((Size)((HelperStruct<int, List<object>>)mtemp.FirstParent).Val2[0]).Width + context.Padding.Left);

                        BrineLia.ITreeBase itb = mtemp.FirstParent;

                        while(itb != mtemp) {
                            xTime += item.Padding.Left;

                            // The scan of a level stops at the child that is mtemp or holds it in
                            // its flattened subtree; only the siblings before it shift the group.
                            foreach(BrineLia.ITreeBase itbV in itb.Children) {
                                if(itbV == mtemp) {
                                    itb = itbV;
                                    break;
                                } else if(itbV.FlatThis.Contains(mtemp)) {
                                    itb = itbV;
                                    break;
                                } else {
                                    xTime += (((Size)((HelperStruct<int, List<object>>)itbV).Val2[0]).Width + context.Padding.Right);
                                }
                            }
                        }
                    }

                    // Выравниваение

                    item.Height = ((TranslateTransform)timeGroup.Children.Single(v => v is TranslateTransform)).Y - yTime +
                                sizesElTime[TimePointsControl.IndexOf(vt)].Height;
                }
                #endregion // Если рисуем колонки

                #region Если рисуем строки

                else {

                    // Rows mirror the column case with X and Y swapped. The left edge comes from
                    // CalcPos at the start time, the height from the tree size, and a top time
                    // line shifts every row down.
                    if(context.OrientationTime == ETimeOrientation.HorizontalTop) {
                        yTime = timeLineSize.Height + sizesElTime.Max(v => v.Height);
                        yTime += context.Padding.Top;
                    }

                    xTime = CalcPos(context.Padding,
                            veTime.TimeElement,
                            new Size[] { sizesVTRE[i] },
                            null,
                            Orientation.Horizontal,
                            context.OrientationTimeElementsGraph,
                            mapTimeSizeLeft,
                            mapTimeSizeRight
                        );

                    item.Height = ((Size)BrineLia.TreeBase.GetFlatList(MapGroups).Cast<HelperStruct<int, List<object>>>().Single(v => v.Val1 == i).Val2[0]).Height;

                    yTime += MapGroups
                        .Where(v => v.Val1 < i)
                        .Sum(v => ((Size)v.Val2[0]).Height + context.Padding.Top);

                    // Если зашли в группу и не выглядываем за границу, то расчитываем смещение
                    if(mtemp.Parent != null) {

                        // Same unwinding as for columns, but along Y using Padding.Top and
                        // Padding.Bottom.
                        yTime -= (((Size)((HelperStruct<int, List<object>>)mtemp.FirstParent).Val2[0]).Height + context.Padding.Top);

                        BrineLia.ITreeBase itb = mtemp.FirstParent;

                        while(itb != mtemp) {
                            yTime += item.Padding.Top;

                            foreach(BrineLia.ITreeBase itbV in itb.Children) {
                                if(itbV == mtemp) {
                                    itb = itbV;
                                    break;
                                } else if(itbV.FlatThis.Contains(mtemp)) {
                                    itb = itbV;
                                    break;
                                } else {
                                    yTime += (((Size)((HelperStruct<int, List<object>>)itbV).Val2[0]).Height + context.Padding.Bottom);
                                }
                            }
                        }
                    }

                    // Выравниваение

                    item.Width = ((TranslateTransform)timeGroup.Children.Single(v => v is TranslateTransform)).X - xTime +
                            sizesElTime[TimePointsControl.IndexOf(vt)].Width;
                }

                #endregion // Если рисуем строки

                // Val2 already holds the size at index 0, so this position becomes Val2[1].
                mtemp.Val2.Add(new Point(xTime, yTime));

                // The group control itself is moved to the same origin.
                item.RenderTransform = ViewUtils.GetTransformGroup(xTime, yTime);
                #endregion // Сдвиг от оси
            }

            #region Сдвиг группы под всеми
            // The pseudo group of ungrouped vertices has no control; only its origin is stored,
            // after every real root group along the cross axis.
            if(MapGroups.Any(v => v.Val1 == ElemsVTRE.Count)) {
                HelperStruct<int, List<object>> itemGroup = MapGroups.Single(v => v.Val1 == ElemsVTRE.Count);

                xTime = 0d;
                yTime = 0d;

                #region Если рисуем колонки

                if(context.OrientationGraph == Orientation.Vertical) {

                    if(context.OrientationTime == ETimeOrientation.VerticalLeft) {
                        xTime = timeLineSize.Width + sizesElTime.Max(v => v.Width);
                        xTime += context.Padding.Left;
                    }

                    xTime = xTime + MapGroups
                        .Where(v => v.Val1 < ElemsVTRE.Count)
                        .Sum(v => ((Size)v.Val2[0]).Width + context.Padding.Left);
                }

                #endregion // Если рисуем колонки

                #region Если рисуем строки
                else {

                    if(context.OrientationTime == ETimeOrientation.HorizontalTop) {
                        yTime = timeLineSize.Height + sizesElTime.Max(v => v.Height);
                        yTime += context.Padding.Top;
                    }

                    yTime = yTime + MapGroups
                        .Where(v => v.Val1 < ElemsVTRE.Count)
                        .Sum(v => ((Size)v.Val2[0]).Height + context.Padding.Top);

                }

                #endregion // Если рисуем строки

                itemGroup.Val2.Add(new Point(xTime, yTime));
            }
            #endregion // Сдвиг группы под всеми
            #endregion // #6. Вычислим точку для группы

            #region #7. Вычислим точку для вершины

            // allItems is a lazy query, so each Single below flattens MapGroups again.
            IEnumerable<HelperStruct<int, List<object>>> allItems = BrineLia.TreeBase.GetFlatList(MapGroups).Cast<HelperStruct<int, List<object>>>();

            for(int i = 0; i < ElemsVTE.Count; ++i) {
                VisualTimeEntityControl item = ElemsVTE[i];

                xTime = 0d;
                yTime = 0d;

                // The group found in step 4 decides which node's size and origin the vertex is
                // centred in.
                int idxGroup = mapGroupEls.First(v => v.Value.Contains(i)).Key;

                HelperStruct<int, List<object>> tempItemVE = allItems.Single(v => v.Val1 == idxGroup);

                VisualTimeEntity veTime = null;

                // Same model lookup as in step 4, so the vertex resolves to the same time and
                // group bucket.
                if(item.Vertices != null && item.Vertices.Any()) {
                    veTime = veEntity.SingleOrDefault(el => item.Vertices.Any(ve => el.VisualElement.Equals((ve as VisualEntityControl).VisualElement))) as VisualTimeEntity;
                }

                if(veTime == null && item.VisualElement != null) {
                    veTime = veEntity.SingleOrDefault(el => el.VisualElement.Equals(item.VisualElement)) as VisualTimeEntity;
                }

                if(veTime != null) {

                    // Siblings are the vertices of the same group at the same time; valIndex is
                    // this vertex's place among them in insertion order.
                    var curMaps = mapTimeSizeRight[veTime.TimeElement].Where(m => m.Val1 == idxGroup);

                    Size[] curMapsSizes = curMaps.Select(m => m.Val2).ToArray();

                    int valIndex = curMaps.Select(m => m.Val3).ToList().IndexOf(item);

                    if(context.OrientationGraph == Orientation.Vertical) {

                        // Along the time axis, CalcPos centres the vertex, or the stack of its
                        // siblings, in its time slot and moves it past the earlier siblings.
                        yTime = CalcPos(context.Padding,
                            veTime.TimeElement,
                            curMapsSizes,
                            valIndex,
                            context.OrientationGraph,
                            context.OrientationTimeElementsGraph,
                            mapTimeSizeLeft,
                            mapTimeSizeRight
                        );

                        // Если таймлайн перевернут,тогда выровняем значения вершин графа
                        if(context.OrientationTimeElementsGraph != context.OrientationGraph) {
                            // Across the axis, a side-by-side row of siblings is centred in the
                            // group, then each earlier sibling adds its width and a gap. For
                            // example, a group at X 100 and 200 wide with siblings 40 and 60 and
                            // Padding.Right 10 gives a row of 110 starting at 145, so the second
                            // sibling is at 145+40+10 = 195.
                            xTime = ((Point)tempItemVE.Val2[1]).X + (((Size)tempItemVE.Val2[0]).Width - (curMapsSizes.Sum(v => v.Width + context.Padding.Right) - context.Padding.Right)) / 2;

                            for(int idxVal = 0; idxVal < valIndex; ++idxVal) {
                                xTime += curMapsSizes[idxVal].Width;

                                if(idxVal < curMapsSizes.Length - 1) xTime += context.Padding.Right;
                            }
                        } else {
                            // When siblings stack along the axis, each vertex is centred on its
                            // own width inside the group.
                            xTime = ((Point)tempItemVE.Val2[1]).X + (((Size)tempItemVE.Val2[0]).Width - sizesVTE[i].Width) / 2;
                        }
                    } else {
                        xTime = CalcPos(context.Padding,
                            veTime.TimeElement,
                            curMapsSizes,
                            valIndex,
                            context.OrientationGraph,
                            context.OrientationTimeElementsGraph,
                            mapTimeSizeLeft,
                            mapTimeSizeRight
                        );

                        // Rows repeat the same centring along Y, using Padding.Bottom.
                        if(context.OrientationTimeElementsGraph != context.OrientationGraph) {
                            yTime = ((Point)tempItemVE.Val2[1]).Y
                                    + (((Size)tempItemVE.Val2[0]).Height
                                    - (curMapsSizes.Sum(v => v.Height + context.Padding.Bottom) - context.Padding.Bottom)) / 2;

                            for(int idxVal = 0; idxVal < valIndex; ++idxVal) {
                                yTime += curMapsSizes[idxVal].Height;

                                if(idxVal < curMapsSizes.Length - 1) yTime += context.Padding.Bottom;
                            }
                        } else {
                            yTime = ((Point)tempItemVE.Val2[1]).Y
                                    + (((Size)tempItemVE.Val2[0]).Height
                                    - sizesVTE[i].Height) / 2;
                        }
                    }

                    item.RenderTransform = ViewUtils.GetTransformGroup(xTime, yTime);
                }
            }

            #endregion // #6. Вычислим точку для вершины

            #region #7. Применим дополнительные эффекты

            Random rand = new Random();

            foreach(IRelation relation in context.Relations) {

                // Both ends are matched among the sub-controls by VisualElement; SingleOrDefault
                // gives null when none matches and throws when several do.
                FrameworkElement addedSource = elsVE
                                .Where(el => el is IVisualEntityBaseControl)
                                .SingleOrDefault(v => (v as IVisualEntityBaseControl).VisualElement.Equals(relation.Source));

                FrameworkElement addedTarget = elsVE
                                .Where(el => el is IVisualEntityBaseControl)
                                .SingleOrDefault(v => (v as IVisualEntityBaseControl).VisualElement.Equals(relation.Target));

                // Each relation gets a new link control, which is kept in the inherited ElemsVER
                // list and added to the canvas.
                VisualEntityRelationControl currLink = new VisualEntityRelationControl(true) {
                    Source = addedSource,
                    Target = addedTarget,
                    RootCanvas = this,
                    IsAwait = relation.IsAwait
                };

                if(context.IsRelationsColorRandom) {
                    // Random.Next excludes its upper bound, so each channel falls between 0 and
                    // 254.
                    currLink.Foreground = new SolidColorBrush(Color.FromRgb((byte)rand.Next(0, 255), (byte)rand.Next(0, 255), (byte)rand.Next(0, 255)));
                }

                ElemsVER.Add(currLink);

                Children.Add(currLink);
            }

            #region Сортировка элементов

            // OrderBy is stable, so controls of the same rank keep their insertion order. A Canvas
            // draws later children over earlier ones, so ranges end up at the back and the time
            // line and points, ranked 999, on top.
            var sortedNoLink = Children.Cast<UIElement>()
                        .Select(el => new KeyValuePair<int, UIElement>(GetIdSorted(el), el))
                        .OrderBy(o => o.Key)
                        .ToArray();

            // Children is emptied before re-adding because a WPF element cannot be added to a
            // panel it already belongs to.
            Children.Clear();

            foreach(var el in sortedNoLink) {
                Children.Add(el.Value);
            }

            #endregion // Сортировка элементов

            #endregion // #7. Применим дополнительные эффекты
        }

        /// <summary>
        /// Получить индекс сортировки
        /// </summary>
        /// <returns></returns>
        private int GetIdSorted(UIElement element) {
            // 999 ranks anything unlisted, such as the time line and time points, last. The first
            // matching test wins, so the order of these checks decides the rank of a control that
            // matches more than one type.
            int ret = 999;

            if(element is VisualTimeRangeEntityControl) ret = 0;
            else if(element is VisualEntityRelationControl) ret = 1;
            else if(element is VisualTimeEntityControl) ret = 2;
            else if(element is VisualEntityControl) ret = 3;

            return ret;
        }

        /// <summary>
        /// Вычислить позицию т.с.в. Вычисления опираются на переданной списке (карте) элементов
        /// </summary>
        /// <param name="padding">Отступы</param>
        /// <param name="keyPoint">Точка времени, для которой нужно узнать значение левого (верхнего) угла элемента</param>
        /// <param name="objSizes">Размеры всех элементов по точке времени</param>
        /// <param name="objIndex">Индекс элемента, для которого нужно узнать значение</param>
        /// <param name="orientation">Ориентация графа</param>
        /// <param name="orientationTimeElements">При крутом таймлайне Ориентация элементов времени графа</param>
        /// <param name="mapsTimeSize">Карта размеров</param>
        /// <returns>Координата X или Y</returns>
        private double CalcPos(
                                Thickness padding,
                                DateTime keyPoint,
                                Size[] objSizes,
                                int? objIndex,
                                Orientation orientation,
                                Orientation orientationTimeElements,
                                params Dictionary<DateTime, List<HelperStruct<int, Size, object>>>[] mapsTimeSize
        ) {
            // Delegates with isCenter true, so callers of this overload get a centred position.
            return CalcPos(padding,
                                keyPoint,
                                objSizes,
                                objIndex,
                                orientation,
                                orientationTimeElements,
                                true,
                                mapsTimeSize
               );
        }

        /// <summary>
        /// Вычислить позицию т.с.в. Вычисления опираются на переданной списке (карте) элементов
        /// </summary>
        /// <param name="padding">Отступы</param>
        /// <param name="keyPoint">Точка времени, для которой нужно узнать значение левого (верхнего) угла элемента</param>
        /// <param name="objSizes">Размеры всех элементов по точке времени</param>
        /// <param name="objIndex">Индекс элемента, для которого нужно узнать значение</param>
        /// <param name="orientation">Ориентация графа</param>
        /// <param name="orientationTimeElements">При крутом таймлайне Ориентация элементов времени графа</param>
        /// <param name="isCenter">Смещение к центру?</param>
        /// <param name="mapsTimeSize">Карта размеров</param>
        /// <returns>Координата X или Y</returns>
        private double CalcPos(
                                Thickness padding,
                                DateTime keyPoint,
                                Size[] objSizes,
                                int? objIndex,
                                Orientation orientation,
                                Orientation orientationTimeElements,
                                bool isCenter,
                                params Dictionary<DateTime, List<HelperStruct<int, Size, object>>>[] mapsTimeSize
               ) {
            // Walks every map in the order given, with its times ascending. Each time before
            // keyPoint adds that time's slot extent; at keyPoint, when isCenter is true, the
            // object is centred in the slot and the scan of that map stops. The contributions of
            // all maps add up, and a time absent from every map adds nothing.
            double currPos = 0.0;

            double[] sizesAll = null;

            // sizesAll keeps only the extent along the axis: heights when vertical, widths when
            // horizontal.
            if(objSizes != null && objSizes.Any()) {
                sizesAll = objSizes.Select(v => orientation == Orientation.Vertical ? v.Height : v.Width)
                    .ToArray();
            }

            double valPadding = orientation == Orientation.Vertical ?
                                                    padding.Bottom :
                                                    padding.Right;

            foreach(var mapSizeTime in mapsTimeSize) {
                foreach(DateTime curTime in mapSizeTime.Keys.OrderBy(o => o)) {
                    List<HelperStruct<int, Size, object>> mapFromKey = mapSizeTime[curTime];

                    // The same group index may repeat here, which leaves the Max below unchanged.
                    var idxGroupSrcLeft = mapFromKey.Select(m => m.Val1);

                    double valueKPoint = 0.0;

                    // A slot's extent is found per group: the sum of its entries plus padding when
                    // they stack along the axis, or the largest entry plus padding when they sit
                    // across it. The largest group wins. For example, vertical and stacked with
                    // Padding.Bottom 10, heights 20 and 30 give 70.
                    if(orientation == Orientation.Vertical) {
                        if(orientationTimeElements != orientation) {
                            valueKPoint = idxGroupSrcLeft.Select(gr => mapFromKey.Where(m => m.Val1 == gr).Max(m => m.Val2.Height + valPadding)).Max();
                        } else {
                            valueKPoint = idxGroupSrcLeft.Select(gr => mapFromKey.Where(m => m.Val1 == gr).Sum(m => m.Val2.Height + valPadding)).Max();
                        }
                    } else {
                        if(orientationTimeElements != orientation) {
                            valueKPoint = idxGroupSrcLeft.Select(gr => mapFromKey.Where(m => m.Val1 == gr).Max(m => m.Val2.Width + valPadding)).Max();
                        } else {
                            valueKPoint = idxGroupSrcLeft.Select(gr => mapFromKey.Where(m => m.Val1 == gr).Sum(m => m.Val2.Width + valPadding)).Max();
                        }
                    }

                    if(curTime < keyPoint) {
                        // Вычисляем сдвиг
                        currPos += valueKPoint;
                    } else if(curTime == keyPoint && isCenter) {
                        // valueTKPoint is the extent of what is being placed: the whole stack of
                        // siblings with gaps between them, or, across the axis, the indexed object
                        // or else the largest one.
                        double valueTKPoint = 0.0;

                        if(sizesAll != null) {
                            if(orientation == orientationTimeElements) {
                                valueTKPoint = sizesAll.Sum(s => s + valPadding) - valPadding;
                            } else {
                                valueTKPoint = objIndex.HasValue && sizesAll.Length > objIndex.Value ?
                                    sizesAll[objIndex.Value] :
                                    sizesAll.Max(s => s);
                            }
                        }

                        // Вычисляем сдвиг
                        currPos += (valueKPoint - valPadding) / 2;

                        // Отнять исключительно в случае совпадения значений группы и элемента времени
                        if(sizesAll != null) {
                            // In a stack, the position moves past the siblings before objIndex,
                            // adding a gap after each one.
                            if(orientation == orientationTimeElements) {
                                // Задвигаем
                                if(objIndex.HasValue && sizesAll.Length > objIndex.Value) {
                                    for(int i = 0; i < objIndex.Value; ++i) {

                                        currPos += sizesAll[i];

                                        if(i < sizesAll.Length - 1) {
                                            currPos += valPadding;
                                        }
                                    }
                                }
                            }
                        }

                        // After moving to the slot's middle, subtracting half the object's extent
                        // centres it. For example, an earlier slot of 70 and a slot of 50 with
                        // padding 10 for one object 40 high give 70 + 20 − 20 = 70.
                        currPos -= valueTKPoint / 2;

                        // Later times in this map can no longer add to the result, so the scan of
                        // this map ends; any next map is still scanned.
                        break;
                    }
                }
            }

            return currPos;
        }

        #endregion

        #endregion //Rendering graph

        #region Дополнительно

        /// <summary>
        /// Set property of Highlighting
        /// </summary>
        private void SetHighlightProperties(object VisualElement, FrameworkElement presenter) {
        }

        #endregion // Дополнительно
    }
}
