/*
 * Displays one time-range element of the graph as a templated control that hosts two child sets:
 * plain content elements on the content canvas and nested range controls on the expand canvas.
 * Each set is an observable collection whose change handler moves items onto its canvas and
 * subscribes to their size changes, but only once the template has supplied that canvas;
 * OnApplyTemplate places any items added before that. Every child resize calls CheckSizes, which
 * measures the children's extent and writes it to privately set dependency properties that the
 * canvases are bound to, so each canvas grows to enclose its children. The control's own
 * SizeChanged handler marks the event handled when the rounded size is unchanged or when
 * NextHandledSizeChanged is set.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WPFGraph.Interface;

namespace WPFGraph.ViewElements
{
	/// <summary>
	/// Отображение элемента на графе. Временной диапазон
	/// </summary>
	[TemplatePart(Name = PartExpandCanvas, Type = typeof(Canvas))]
	[TemplatePart(Name = PartContentCanvas, Type = typeof(Canvas))]
	public class VisualTimeRangeEntityControl : VisualEntityBaseControl
	{
		/// <summary>
		/// Template part names looked up in OnApplyTemplate; a template may omit any of them, and
		/// each lookup result is then null and the matching feature is skipped.
		/// </summary>
		protected const string PartStartTimePointContent = "PART_StartTimePointContent";
		protected const string PartEndTimePointContent = "PART_EndTimePointContent";
		protected const string PartHeaderContent = "PART_HeaderContent";
		protected const string PartContentCanvas = "PART_ContentCanvas";
        protected const string PartExpandCanvas = "PART_ExpandCanvas";

		/// <summary>
		/// The base constructor receives false for its own init flag; this constructor decides on
		/// its own, through isInitBase, whether to register this type's default style key, so a
		/// subclass can pass false and register its own key instead.
		/// </summary>
		public VisualTimeRangeEntityControl(IVisualTimeRangeEntity dataContext, object visualElement,bool isInitBase=true)
			: base(dataContext, visualElement, false)
		{
			// Subscribed first so that the rounded-size tracking below sees every resize of this
			// control.
			SizeChanged += new SizeChangedEventHandler(VisualTimeRangeEntityControl_SizeChanged);

            // Content children: adding or removing an item moves it on or off the content canvas
            // and subscribes or unsubscribes its resize handler.
            ChildrenContent = new ObservableCollection<FrameworkElement>();
            ChildrenContent.CollectionChanged += (s, e) =>
                {
                    // Before OnApplyTemplate the canvas is null, so changes are only recorded in
                    // the collection; OnApplyTemplate later places every stored item.
                    if (_contentCanvas != null)
                    {
                        if (e.NewItems != null)
                            foreach (FrameworkElement el in e.NewItems)
                            {
                                _contentCanvas.Children.Add(el);
                                el.SizeChanged += new SizeChangedEventHandler(ContentElements_SizeChanged);
                            }
                        if (e.OldItems != null)
                            foreach (FrameworkElement el in e.OldItems)
                            {
                                _contentCanvas.Children.Remove(el);
                                // Removing a newly created delegate works because delegates built
                                // from the same target and method compare equal.
                                el.SizeChanged -= new SizeChangedEventHandler(ContentElements_SizeChanged);
                            }
                        // Recomputes the content extent after every change, since an item that was
                        // added or removed shifts the bounds even when no child fires SizeChanged.
                        ContentElements_SizeChanged(null, null);
                    }
                };

            // Nested range controls, handled like the content children but on the expand canvas
            // and with the group-size handler.
            ChildrenRange = new ObservableCollection<VisualTimeRangeEntityControl>();
            ChildrenRange.CollectionChanged += (s, e) =>
            {
                if (_expandCanvas != null)
                {
                    if (e.NewItems != null)
                        foreach (VisualTimeRangeEntityControl el in e.NewItems)
                        {
                            _expandCanvas.Children.Add(el);
                            el.SizeChanged += new SizeChangedEventHandler(GroupElements_SizeChanged);
                        }
                    if (e.OldItems != null)
                        foreach (VisualTimeRangeEntityControl el in e.OldItems)
                        { 
                            _expandCanvas.Children.Remove(el);
                            el.SizeChanged -= new SizeChangedEventHandler(GroupElements_SizeChanged);
                        }
                    // The toggle is shown only while the expand canvas actually holds nested
                    // ranges, e.g. removing the last one sets it to false.
                    IsViewToogle = _expandCanvas.Children.Count > 0;
                    GroupElements_SizeChanged(null, null);                    
                }
            };

            if (isInitBase)
            {
                // OverrideMetadata throws if it is called twice for the same type, so the current
                // default is checked first and the override runs only the first time an instance
                // is built.
                PropertyMetadata propertyMetadataBase = DefaultStyleKeyProperty.GetMetadata(typeof(VisualTimeRangeEntityControl));

                if (propertyMetadataBase.DefaultValue == null || !propertyMetadataBase.DefaultValue.Equals(typeof(VisualTimeRangeEntityControl)))
                {
                    DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualTimeRangeEntityControl), new FrameworkPropertyMetadata(typeof(VisualTimeRangeEntityControl)));
                }
            }
		}
                
		/// <summary>
		/// Template parts exposed read-only; each stays null until the template is applied or when
		/// the template lacks that part.
		/// </summary>
		protected FrameworkElement _startTimePointContent;
        public FrameworkElement StartTimePointContent
        {
            get { return _startTimePointContent; }
        }
        protected FrameworkElement _endTimePointContent;
        public FrameworkElement EndTimePointContent
        {
            get { return _endTimePointContent; }
        }
        protected FrameworkElement _headerContent;
        public FrameworkElement HeaderContent
        {
            get { return _headerContent; }
        }

        /// <summary>
        /// Canvases taken from the template; the collection handlers and CheckSizes do nothing
        /// while they are null.
        /// </summary>
        protected Canvas _contentCanvas;
        protected Canvas _expandCanvas;
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _startTimePointContent = this.Template.FindName(PartStartTimePointContent, this) as FrameworkElement;
            // The fallback start-point template is used only when the caller set neither a
            // template nor a selector for it, so a caller's choice is never overwritten.
            if (_startTimePointContent != null && StartTimePointContentTemplate == null && StartTimePointContentTemplateSelector == null)
                StartTimePointContentTemplate = ViewUtils.WPFGraphResourceDictionary["RectGreen16"] as DataTemplate;

            _endTimePointContent = this.Template.FindName(PartEndTimePointContent, this) as FrameworkElement;
            // Same rule for the end point, using a different resource key from the shared
            // dictionary.
            if (_endTimePointContent != null && EndTimePointContentTemplate == null && EndTimePointContentTemplateSelector == null)
                EndTimePointContentTemplate = ViewUtils.WPFGraphResourceDictionary["CloseIco20"] as DataTemplate;

            _headerContent = this.Template.FindName(PartHeaderContent, this) as FrameworkElement;

            #region Производные элементы
            _contentCanvas = this.Template.FindName(PartContentCanvas, this) as Canvas;
            if (_contentCanvas != null)
            {
                // A Canvas reports no size of its own from its children, so its width and height
                // are bound one-way to the properties that CheckSizes computes.
                _contentCanvas.SetBinding(Canvas.WidthProperty, new Binding("ContentGrapfWidth") { Source = this, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                _contentCanvas.SetBinding(Canvas.HeightProperty, new Binding("ContentGrapfHeight") { Source = this, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

                // Places the children added before the template existed; the collection handler
                // skipped them because the canvas was null at the time.
                foreach (FrameworkElement visualEl in this.ChildrenContent)
                {
                    _contentCanvas.Children.Add(visualEl);
                    visualEl.SizeChanged += new SizeChangedEventHandler(ContentElements_SizeChanged);
                }
                ContentElements_SizeChanged(null, null);
            }
            _expandCanvas = this.Template.FindName(PartExpandCanvas, this) as Canvas;
            if (_expandCanvas != null)
            {
                _expandCanvas.SetBinding(Canvas.WidthProperty, new Binding("ExpandGrapfWidth") { Source = this, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
                _expandCanvas.SetBinding(Canvas.HeightProperty, new Binding("ExpandGrapfHeight") { Source = this, Mode = BindingMode.OneWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

                foreach (var visualEl in this.ChildrenRange)
                {
                    _expandCanvas.Children.Add(visualEl);
                    visualEl.SizeChanged += new SizeChangedEventHandler(GroupElements_SizeChanged);
                }
                // Computes the extent once here, because nested ranges already present raise no
                // collection change that would trigger it.
                GroupElements_SizeChanged(null, null);
                IsViewToogle = _expandCanvas.Children.Count > 0;
            }
            #endregion

        }
        /// <summary>
        /// IsJobAnimation and IsCheckToogle have change callbacks that recalculate sizes;
        /// IsViewToogle has none and is set only by this class.
        /// </summary>
        public static readonly DependencyProperty IsJobAnimationProperty = DependencyProperty.Register("IsJobAnimation", typeof(bool), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(false, IsJobAnimationPropertyChanged));
        public static readonly DependencyProperty IsCheckToogleProperty = DependencyProperty.Register("IsCheckToogle", typeof(bool), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(false, IsCheckTooglePropertyChanged));
        public static readonly DependencyProperty IsViewToogleProperty = DependencyProperty.Register("IsViewToogle", typeof(bool), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty HeaderContentTemplateSelectorProperty = DependencyProperty.Register("HeaderContentTemplateSelector", typeof(DataTemplateSelector), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(null, null));
        public static readonly DependencyProperty HeaderContentTemplateProperty = DependencyProperty.Register("HeaderContentTemplate", typeof(DataTemplate), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(null, null));
        public static readonly DependencyProperty StartTimePointContentTemplateSelectorProperty = DependencyProperty.Register("StartTimePointContentTemplateSelector", typeof(DataTemplateSelector), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(null, null));
        public static readonly DependencyProperty StartTimePointContentTemplateProperty = DependencyProperty.Register("StartTimePointContentTemplate", typeof(DataTemplate), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(null, null));
        public static readonly DependencyProperty EndTimePointContentTemplateSelectorProperty = DependencyProperty.Register("EndTimePointContentTemplateSelector", typeof(DataTemplateSelector), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(null, null));
        public static readonly DependencyProperty EndTimePointContentTemplateProperty = DependencyProperty.Register("EndTimePointContentTemplate", typeof(DataTemplate), typeof(VisualTimeRangeEntityControl), new UIPropertyMetadata(null, null));
        /// <summary>
        /// Extent of the expand and content canvases in device-independent units; they start at 0.0
        /// and only CheckSizes writes them through the private setters.
        /// </summary>
        public static readonly DependencyProperty ExpandGrapfWidthProperty = DependencyProperty.Register("ExpandGrapfWidth", typeof(double), typeof(VisualTimeRangeEntityControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ExpandGrapfHeightProperty = DependencyProperty.Register("ExpandGrapfHeight", typeof(double), typeof(VisualTimeRangeEntityControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ContentGrapfWidthProperty = DependencyProperty.Register("ContentGrapfWidth", typeof(double), typeof(VisualTimeRangeEntityControl), new PropertyMetadata(0.0));
        public static readonly DependencyProperty ContentGrapfHeightProperty = DependencyProperty.Register("ContentGrapfHeight", typeof(double), typeof(VisualTimeRangeEntityControl), new PropertyMetadata(0.0));

        public bool IsJobAnimation
        {
            get { return (bool)GetValue(IsJobAnimationProperty); }
            set { SetValue(IsJobAnimationProperty, value); }
        }
        /// <summary>
        /// Sizes are recomputed only on the change from true to false, i.e. when an animation ends;
        /// starting one does nothing here.
        /// </summary>
        private static void IsJobAnimationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as VisualTimeRangeEntityControl;
            if (el != null && (bool)e.OldValue && !(bool)e.NewValue)
            {
                el.CheckSizes();
            }
        }
        public bool IsCheckToogle
        {
            get { return (bool)GetValue(IsCheckToogleProperty); }
            set { SetValue(IsCheckToogleProperty, value); }
        }
        /// <summary>
        /// When the toggle becomes checked, the control scrolls itself into view and then
        /// recomputes both extents; unchecking does nothing here.
        /// </summary>
        private static void IsCheckTooglePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var el = d as VisualTimeRangeEntityControl;
            if (el != null && (bool)e.NewValue)
            {
                el.BringIntoView();
                el.CheckSizes();
            }
        }
        /// <summary>
        /// The setter is private: the value follows whether the expand canvas holds any nested
        /// ranges.
        /// </summary>
        public bool IsViewToogle
        {
            get { return (bool)GetValue(IsViewToogleProperty); }
            private set { SetValue(IsViewToogleProperty, value); }
        }
        public DataTemplateSelector HeaderContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(HeaderContentTemplateSelectorProperty); }
            set { SetValue(HeaderContentTemplateSelectorProperty, value); }
        }
        public DataTemplate HeaderContentTemplate
        {
            get { return (DataTemplate)GetValue(HeaderContentTemplateProperty); }
            set { SetValue(HeaderContentTemplateProperty, value); }
        }
        public DataTemplateSelector StartTimePointContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(StartTimePointContentTemplateSelectorProperty); }
            set { SetValue(StartTimePointContentTemplateSelectorProperty, value); }
        }
        public DataTemplate StartTimePointContentTemplate
        {
            get { return (DataTemplate)GetValue(StartTimePointContentTemplateProperty); }
            set { SetValue(StartTimePointContentTemplateProperty, value); }
        }
        public DataTemplateSelector EndTimePointContentTemplateSelector
        {
            get { return (DataTemplateSelector)GetValue(EndTimePointContentTemplateSelectorProperty); }
            set { SetValue(EndTimePointContentTemplateSelectorProperty, value); }
        }
        public DataTemplate EndTimePointContentTemplate
        {
            get { return (DataTemplate)GetValue(EndTimePointContentTemplateProperty); }
            set { SetValue(EndTimePointContentTemplateProperty, value); }
        }
        public double ExpandGrapfWidth
        {
            get { return (double)GetValue(ExpandGrapfWidthProperty); }
            private set { SetValue(ExpandGrapfWidthProperty, value); }
        }
        public double ExpandGrapfHeight
        {
            get { return (double)GetValue(ExpandGrapfHeightProperty); }
            private set { SetValue(ExpandGrapfHeightProperty, value); }
        }
        public double ContentGrapfWidth
        {
            get { return (double)GetValue(ContentGrapfWidthProperty); }
            private set { SetValue(ContentGrapfWidthProperty, value); }
        }
        public double ContentGrapfHeight
        {
            get { return (double)GetValue(ContentGrapfHeightProperty); }
            private set { SetValue(ContentGrapfHeightProperty, value); }
        }

        /// <summary>
        /// ChildrenRange and ChildrenContent are created once in the constructor and cannot be
        /// replaced from outside, so the change handlers attached there stay active.
        /// </summary>
        public ObservableCollection<VisualTimeRangeEntityControl> ChildrenRange { get; private set; }
        public ObservableCollection<FrameworkElement> ChildrenContent { get; private set; }
        
        /// <summary>
        /// Null when the DataContext is not an IVisualTimeRangeEntity; the two time properties
        /// below then return DateTime.MinValue.
        /// </summary>
        public IVisualTimeRangeEntity DataContextEntity
        {
            get { return this.DataContext as IVisualTimeRangeEntity; }
        }
        public DateTime TimeStartElement
        {
            get
            {
                if (DataContextEntity == null) return DateTime.MinValue;
                return DataContextEntity.TimeElement;
            }
        }
        public DateTime TimeEndElement
        {
            get
            {
                if (DataContextEntity == null) return DateTime.MinValue;
                return DataContextEntity.TimeEndElement;
            }
        }
        /// <summary>
        /// type selects the part to measure: 0 for the expand canvas, 1 for the content canvas, and
        /// any negative value for both; other values measure nothing.
        /// </summary>
        public void CheckSizes(int type = -1)
        {
            // экспандер
            if (type < 0 || type == 0)
            {
                if (_expandCanvas != null)
                {
                    // Only nested range controls are counted, so any other element placed on the
                    // expand canvas is ignored when its extent is measured.
                    var elementsExpand = _expandCanvas.Children.OfType<VisualTimeRangeEntityControl>();
                    // With no children the extent keeps its previous value and is not reset to
                    // zero.
                    if (elementsExpand.Any())
                    {
                        // Each child is mapped into canvas coordinates and the extent is the
                        // largest right and bottom edge, rounded up: children at (0,0) sized 50x20
                        // and at (10,30) sized 40.4x15 give a height of ceil(45)=45 and a width of
                        // ceil(50.4)=51.
                        Rect[] rarray = elementsExpand.Select(el =>
                        {
                            Point newP = ViewUtils.TranslatePoint(el, _expandCanvas);
                            return new Rect(newP, new Size(el.ActualWidth, el.ActualHeight));
                        }).ToArray();
                        // The extent is measured from the canvas origin, so space left of or above
                        // the leftmost child counts toward the size.
                        ExpandGrapfHeight = Math.Ceiling(rarray.Max(r => r.Bottom));
                        ExpandGrapfWidth = Math.Ceiling(rarray.Max(r => r.Right));
                    }
                }
            }

            // контент
            if (type < 0 || type == 1)
            {
                if (_contentCanvas != null)
                {
                    // Cast assumes every child of the content canvas is a FrameworkElement; the
                    // collection handlers add only FrameworkElement items.
                    var elementsContent = _contentCanvas.Children.Cast<FrameworkElement>();
                    if (elementsContent.Any())
                    {
                        Rect[] rarray = elementsContent.Select(el =>
                        {
                            Point newP = ViewUtils.TranslatePoint(el, _contentCanvas);
                            return new Rect(newP, new Size(el.ActualWidth, el.ActualHeight));
                        }).ToArray();
                        ContentGrapfHeight = Math.Ceiling(rarray.Max(r => r.Bottom));
                        ContentGrapfWidth = Math.Ceiling(rarray.Max(r => r.Right));
                    }
                }
            }
        }
        /// <summary>
        /// Both handlers ignore their arguments and may be called with nulls just to force a
        /// recomputation.
        /// </summary>
        private void GroupElements_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CheckSizes(0);
        }
        private void ContentElements_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            CheckSizes(1);
        }
        /// <summary>
        /// A one-shot flag: the next SizeChanged of this control is marked handled and the flag
        /// then clears itself.
        /// </summary>
        public bool NextHandledSizeChanged { get; set; }
        /// <summary>
        /// The last size rounded to whole units, used to spot resizes that leave the rounded size
        /// the same.
        /// </summary>
        private double _lastRoundedActualHeight = 0.0;
        private double _lastRoundedActualWidth = 0.0;
        private void VisualTimeRangeEntityControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // If the size rounds to the same values as before, e.g. 100.3 and then 100.4, the
            // routed event is marked handled so ancestors do not react to sub-unit changes.
            if (_lastRoundedActualHeight == Math.Round(this.ActualHeight, 0) && _lastRoundedActualWidth == Math.Round(this.ActualWidth, 0))
                e.Handled = true;

            // Stored after the comparison, so each event is compared with the size seen at the
            // previous event.
            _lastRoundedActualHeight = Math.Round(this.ActualHeight, 0);
            _lastRoundedActualWidth = Math.Round(this.ActualWidth, 0);

            // Runs after the rounding check and only ever sets Handled to true, so it cannot undo
            // a handled mark set above.
            if (NextHandledSizeChanged)
            {
                e.Handled = NextHandledSizeChanged;
                NextHandledSizeChanged = false;
            }
        }
    }
}
