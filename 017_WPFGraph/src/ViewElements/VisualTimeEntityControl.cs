/*
 * Time-bound variant of VisualEntityControl that takes an IVisualTimeEntity as its data context
 * and exposes that entity's time. It offers tooltip placement settings, which default to below the
 * control and 5 units down. After its template is applied, it keeps the Popup named
 * PART_ToolTipPopup in ToolTipPopup. Its constructor passes the entity and visual element to the
 * base with the init flag off and sets this type's default style key itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using WPFGraph.Interface;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Визуализация визуальных компонент - с привязкой к времени
    /// </summary>
    [TemplatePart(Name = "PART_InnerCanvas", Type = typeof(FrameworkElement))]
    public class VisualTimeEntityControl : VisualEntityControl
    {
        #region Паттерны именования имен объектов шаблона

        /// <summary>
        /// OnApplyTemplate looks this name up. The template element must be a Popup with this name,
        /// or ToolTipPopup stays null.
        /// </summary>
        protected const string PartToolTipPopup = "PART_ToolTipPopup";

        #endregion

        #region Свойства контрола

        #region Свойство - Положение всплывающей подсказки - относительно контрола
        /// <summary>
        /// Свойство - Положение всплывающей подсказки - относительно контрола
        /// </summary>
        public static readonly DependencyProperty ToolTipPlacementProperty = DependencyProperty.Register("ToolTipPlacement", typeof(System.Windows.Controls.Primitives.PlacementMode), typeof(VisualTimeEntityControl), new UIPropertyMetadata(System.Windows.Controls.Primitives.PlacementMode.Bottom));
        public System.Windows.Controls.Primitives.PlacementMode ToolTipPlacement
        {
            get { return (System.Windows.Controls.Primitives.PlacementMode)GetValue(ToolTipPlacementProperty); }
            set { SetValue(ToolTipPlacementProperty, value); }
        }
        #endregion

        #region Свойство - Положение Y относительно всплывающей подсказки - относительно контрола
        /// <summary>
        /// Свойство - Положение Y относительно всплывающей подсказки - относительно контрола
        /// </summary>
        public static readonly DependencyProperty ToolTipVerticalOffsetProperty = DependencyProperty.Register("ToolTipVerticalOffset", typeof(double), typeof(VisualTimeEntityControl), new UIPropertyMetadata(5.0));
        public double ToolTipVerticalOffset
        {
            get { return (double)GetValue(ToolTipVerticalOffsetProperty); }
            set { SetValue(ToolTipVerticalOffsetProperty, value); }
        }
        #endregion

        #region Свойство - ToolTipPopup
        /// <summary>
        /// Свойство - ToolTipPopup
        /// </summary>
        public Popup ToolTipPopup { get; private set; }
        #endregion

        #region Свойство - Прямой доступ к связанной модели
        /// <summary>
        /// Свойство - Прямой доступ к связанной модели
        /// </summary>
        public IVisualTimeEntity DataContextEntity
        {
            // Read from DataContext on each call, so it follows any later change of DataContext.
            // It is null when DataContext is not an IVisualTimeEntity.
            get { return DataContext as IVisualTimeEntity; }
        }
        #endregion

        #region Свойство - Время компоненты
        /// <summary>
        /// Свойство - Время компоненты
        /// </summary>
        public DateTime TimeElement
        {
            get
            {
                if (DataContextEntity == null)
                {
                    // With no time entity, the control reports DateTime.MinValue instead of
                    // throwing.
                    return DateTime.MinValue;
                }
                // The cast cannot fail here, because DataContextEntity has just tested this same
                // DataContext with as and found a non-null result.
                return ((IVisualTimeEntity)DataContext).TimeElement;
            }
        }
        #endregion


        #endregion

        public VisualTimeEntityControl(IVisualTimeEntity dataContext, object visualElement, bool isInitBase = true)
            : base(dataContext, visualElement, false)
        {
            // The base got false, so this type's style key is set here, and only when isInitBase
            // is true. The check keeps OverrideMetadata to a single call per type, since a second
            // call for the same type throws.
            if (isInitBase)
            {
                PropertyMetadata prop = FrameworkElement.DefaultStyleKeyProperty.GetMetadata(typeof(VisualTimeEntityControl));
                if (prop.DefaultValue == null || !prop.DefaultValue.Equals(typeof(VisualTimeEntityControl)))
                {
                    FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualTimeEntityControl), new FrameworkPropertyMetadata(typeof(VisualTimeEntityControl)));
                }
            }
        }

        public override void OnApplyTemplate()
        {
            // Base template handling runs first. The popup is then fetched, and it stays null
            // until a template supplying it is applied.
            base.OnApplyTemplate();

            // внутренние элементы шаблона контрола
            ToolTipPopup = this.Template.FindName(PartToolTipPopup, this) as Popup;
        }
    }
}
