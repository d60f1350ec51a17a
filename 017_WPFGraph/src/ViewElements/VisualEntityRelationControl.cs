/*
 * Control for a relation between two graph elements. Source and Target hold the two
 * FrameworkElements, and the stroke thickness and dash pattern reuse the WPF Shape properties
 * through AddOwner, so a template can bind them to a line. Setting IsAwait turns the dash pattern
 * on or off through its change callback. The base is built with no data context or visual element,
 * and the constructor sets this type's default style key once per type.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Класс визуализации связи графа
    /// </summary>
    public class VisualEntityRelationControl : VisualEntityBaseControl
    {
        #region Свойства контрола

        #region Свойство - Толщина пунктирны линии
        /// <summary>
        /// Свойство - Толщина пунктирны линии
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = System.Windows.Shapes.Shape.StrokeThicknessProperty.AddOwner(typeof(VisualEntityRelationControl), new UIPropertyMetadata(2.0));
        /// <summary>
        /// The 2.0 default given to AddOwner applies to this control only; Shape keeps its own
        /// default.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }
        #endregion

        #region Свойство - Массив чередования-пунктира
        /// <summary>
        /// Свойство - Массив чередования-пунктира
        /// </summary>
        public static readonly DependencyProperty StrokeDashArrayProperty = System.Windows.Shapes.Shape.StrokeDashArrayProperty.AddOwner(typeof(VisualEntityRelationControl), new UIPropertyMetadata(null));
        /// <summary>
        /// Null by default, so no dash pattern is set until IsAwait or a caller supplies one.
        /// </summary>
        public System.Windows.Media.DoubleCollection StrokeDashArray
        {
            get { return (System.Windows.Media.DoubleCollection)GetValue(StrokeDashArrayProperty); }
            set { SetValue(StrokeDashArrayProperty, value); }
        }
        #endregion

        #region Свойство - Начальный контрол
        /// <summary>
        /// Свойство - Начальный контрол
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(FrameworkElement), typeof(VisualEntityRelationControl), new UIPropertyMetadata(null));
        public FrameworkElement Source
        {
            get { return (FrameworkElement)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        #endregion

        #region Свойство - Конечный контрол
        /// <summary>
        /// Свойство - Конечный контрол
        /// </summary>
        public static readonly DependencyProperty TargetProperty = DependencyProperty.Register("Target", typeof(FrameworkElement), typeof(VisualEntityRelationControl), new UIPropertyMetadata(null));
        public FrameworkElement Target
        {
            get { return (FrameworkElement)GetValue(TargetProperty); }
            set { SetValue(TargetProperty, value); }
        }
        #endregion
                                                               
        #region Свойство - Признак, что приемник в ожидании
        /// <summary>
        /// Свойство - Приемник в ожидании (в этом случае линия - пунктирная)
        /// </summary>
        public static readonly DependencyProperty IsAwaitProperty = DependencyProperty.Register("IsAwait", typeof(bool), typeof(VisualEntityRelationControl), new UIPropertyMetadata(false, IsAwaitPropertyChanged));
        /// <summary>
        /// IsAwait set to true sets a 2-on 2-off dash; set back to false, the dash is
        /// cleared.
        /// </summary>
        private static void IsAwaitPropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so the sender is cast back; anything that is not
            // this control type is ignored.
            var dep = obj as VisualEntityRelationControl;
            if (dep != null)
            {
                if ((bool)e.NewValue)
                {
                    // A new collection is made on each change, so controls never share one dash
                    // instance. If this is bound to a Shape, whose dash values are multiples of
                    // the stroke thickness, the default thickness of 2 gives 4-unit dashes and
                    // 4-unit gaps.
                    var dc = new System.Windows.Media.DoubleCollection(new double[] { 2, 2 });
                    dep.StrokeDashArray = dc;
                }
                else
                {
                    // ClearValue removes the local value, so a style value or the null default
                    // applies again. A dash array the caller set directly on the control is
                    // removed as well.
                    dep.ClearValue(StrokeDashArrayProperty);
                }
            }
        }
        /// <summary>
        /// Свойство - Приемник в ожидании (в этом случае линия - пунктирная)
        /// </summary>
        public bool IsAwait
        {
            get { return (bool)GetValue(IsAwaitProperty); }
            set { SetValue(IsAwaitProperty, value); }
        }
        #endregion

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор контрола
        /// </summary>
        /// <param name="isInitBase">Параметр - Признак, что необходимо инициализировать контрол</param>
        public VisualEntityRelationControl(bool isInitBase = true)
            : base(null, null, false)
        {
            // The base was called with false, so this type's default style key is set here, and
            // only when isInitBase is true.
            if (isInitBase)
            {
                PropertyMetadata prop = FrameworkElement.DefaultStyleKeyProperty.GetMetadata(typeof(VisualEntityRelationControl));
                // The override may be done only once per type. After the first instance sets the
                // key to this type, later constructors see it and skip the call.
                if (prop.DefaultValue == null || !prop.DefaultValue.Equals(typeof(VisualEntityRelationControl)))
                {
                    FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualEntityRelationControl), new FrameworkPropertyMetadata(typeof(VisualEntityRelationControl)));
                }
            }
        }
        #endregion

        #region Методы

        public override void OnApplyTemplate()
        {
            // Adds nothing to the base; no template parts are looked up for this control.
            base.OnApplyTemplate();
        }
        #endregion
    }
}
