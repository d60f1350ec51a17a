/*
 * Control that marks one point in time on a graph axis. TimeData holds that time, AllTimes can
 * carry every time on the graph, and Orientation sets the axis direction; constructors supply all
 * three. The size of the point mark (height, width and their maxima) is set by dependency
 * properties whose defaults a template can bind to. After the template is applied, the elements
 * named PART_TimeView and PART_TimePoint are kept in TimeView and TimePoint.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Класс визуализации времени
    /// </summary>
    public class VisualTimePointControl : VisualEntityBaseControl
    {
        #region Паттерны именования имен объектов шаблона

        /// <summary>
        /// OnApplyTemplate reads both part names. A part that is missing, or is not a
        /// FrameworkElement, leaves the matching property null.
        /// </summary>
        protected const string PartTimeView = "PART_TimeView";

        protected const string PartTimePoint = "PART_TimePoint";


        #endregion

        #region Свойства контрола

        /// <summary>
        /// These are set only in OnApplyTemplate, so both are null before the template has been
        /// applied.
        /// </summary>
        public FrameworkElement TimeView { get; private set; }
        public FrameworkElement TimePoint { get; private set; }

        #region Свойство - Все точки времени на графе
        /// <summary>
        /// Свойство - Все точки времени на графе
        /// </summary>
        public static readonly DependencyProperty AllTimesProperty = DependencyProperty.Register("AllTimes", typeof(IEnumerable<DateTime>), typeof(VisualTimePointControl), new UIPropertyMetadata(null));
        /// <summary>
        /// Null unless the constructor that takes allTimes was used.
        /// </summary>
        public IEnumerable<DateTime> AllTimes
        {
            get { return (IEnumerable<DateTime>)GetValue(AllTimesProperty); }
            // The wrapper setter is private, but outside code can still change the value with
            // SetValue on the public AllTimesProperty.
            private set { SetValue(AllTimesProperty, value); }
        }
        #endregion

        #region Свойство - Высота точки времени
        /// <summary>
        /// Свойство - Высота точки времени
        /// </summary>
        public static readonly DependencyProperty HeightPointProperty = DependencyProperty.Register("HeightPoint", typeof(double), typeof(VisualTimePointControl), new UIPropertyMetadata(10.0));
        /// <summary>
        /// The defaults are height 10, width 2, maximum height 16 and maximum width 2. Nothing in
        /// this class relates the maxima to the actual sizes, so that is left to whatever binds
        /// them.
        /// </summary>
        public double HeightPoint
        {
            get { return (double)GetValue(HeightPointProperty); }
            set { SetValue(HeightPointProperty, value); }
        }
        #endregion

        #region Свойство - Ширина точки времени
        /// <summary>
        /// Свойство - Ширина точки времени
        /// </summary>
        public static readonly DependencyProperty WidthPointProperty = DependencyProperty.Register("WidthPoint", typeof(double), typeof(VisualTimePointControl), new UIPropertyMetadata(2.0));
        public double WidthPoint
        {
            get { return (double)GetValue(WidthPointProperty); }
            set { SetValue(WidthPointProperty, value); }
        }
        #endregion

        #region Свойство - Высота точки времени максимальная
        /// <summary>
        /// Свойство - Высота точки времени
        /// </summary>
        public static readonly DependencyProperty MaxHeightPointProperty = DependencyProperty.Register("MaxHeightPoint", typeof(double), typeof(VisualTimePointControl), new UIPropertyMetadata(16.0));
        public double MaxHeightPoint
        {
            get { return (double)GetValue(MaxHeightPointProperty); }
            set { SetValue(MaxHeightPointProperty, value); }
        }
        #endregion

        #region Свойство - Ширина точки времени максимальная
        /// <summary>
        /// Свойство - Ширина точки времени
        /// </summary>
        public static readonly DependencyProperty MaxWidthPointProperty = DependencyProperty.Register("MaxWidthPoint", typeof(double), typeof(VisualTimePointControl), new UIPropertyMetadata(2.0));
        public double MaxWidthPoint
        {
            get { return (double)GetValue(MaxWidthPointProperty); }
            set { SetValue(MaxWidthPointProperty, value); }
        }
        #endregion

        #region Свойство - Ориентация временной оси точки времени
        /// <summary>
        /// Свойство - Ориентация временной оси точки времени
        /// </summary>
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(System.Windows.Controls.Orientation), typeof(VisualTimePointControl), new UIPropertyMetadata(System.Windows.Controls.Orientation.Vertical));
        /// <summary>
        /// Vertical by default, both in the metadata and as the constructor's default argument. The
        /// setter is private, so the constructor value stands unless SetValue is used directly.
        /// </summary>
        public System.Windows.Controls.Orientation Orientation
        {
            get { return (System.Windows.Controls.Orientation)GetValue(OrientationProperty); }
            private set { SetValue(OrientationProperty, value); }
        }
        #endregion

        #region Свойство - Текущее время объекта на графе
        /// <summary>
        /// Свойство - Текущее время объекта на графе
        /// </summary>
        public static readonly DependencyProperty TimeDataProperty = DependencyProperty.Register("TimeData", typeof(DateTime), typeof(VisualTimePointControl), new UIPropertyMetadata(DateTime.MinValue));
        /// <summary>
        /// Starts at DateTime.MinValue from the metadata, but both constructors overwrite it with
        /// timeData.
        /// </summary>
        public DateTime TimeData
        {
            get { return (DateTime)GetValue(TimeDataProperty); }
            private set { SetValue(TimeDataProperty, value); }
        }
        #endregion

        #endregion

        #region Конструкторы

        /// <summary>
        /// Chains to the other constructor, so TimeData, Orientation and the style key are set
        /// first and AllTimes last.
        /// </summary>
        public VisualTimePointControl(object dataContext, object visualElement, DateTime timeData, IEnumerable<DateTime> allTimes, System.Windows.Controls.Orientation orientation = System.Windows.Controls.Orientation.Vertical, bool isInitBase = true)
            : this(dataContext, visualElement, timeData, orientation, isInitBase)
        {
            // A null allTimes leaves the property at its null default.
            AllTimes = allTimes;
        }

        /// <summary>
        /// The base gets false, so this type's default style key is handled here rather than in the
        /// base.
        /// </summary>
        public VisualTimePointControl(object dataContext, object visualElement, DateTime timeData, System.Windows.Controls.Orientation orientation = System.Windows.Controls.Orientation.Vertical, bool isInitBase = true)
            : base(dataContext, visualElement, false)
        {
            TimeData = timeData;
            Orientation = orientation;
            // With false, the style key is not touched. The override is per type, so the control
            // still gets its style if an earlier instance already made it.
            if (isInitBase)
            {
                // OverrideMetadata allows one call per type. Once the first instance has set the
                // key to this type, the check skips the call for every later instance.
                PropertyMetadata prop = FrameworkElement.DefaultStyleKeyProperty.GetMetadata(typeof(VisualTimePointControl));
                if (prop.DefaultValue == null || !prop.DefaultValue.Equals(typeof(VisualTimePointControl)))
                {
                    FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualTimePointControl), new FrameworkPropertyMetadata(typeof(VisualTimePointControl)));
                }
            }
        }
        #endregion

        #region Методы

        public override void OnApplyTemplate()
        {
            // Base template work runs first, then both parts are looked up in this control's
            // template.
            base.OnApplyTemplate();

            // шаблонированные элементы контрола
            TimeView = this.Template.FindName(PartTimeView, this) as FrameworkElement;
            TimePoint = this.Template.FindName(PartTimePoint, this) as FrameworkElement;
        }
        #endregion
    }
}
