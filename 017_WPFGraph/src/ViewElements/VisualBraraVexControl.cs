/*
 * Templated control that carries a CornerRadius dependency property, which defaults to 0. Once its
 * template is applied, it keeps the template element named PART_InnerContent so callers can reach
 * it through InnerContent. Its constructor points this type's default style key at itself, so the
 * style keyed to this type in the theme resources is picked up.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using WPFGraph.Interface;
using WPFGraph.EnumTypes;
using WPFGraph.Model;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Визуализация Многочартового соединения значения показателей
    /// </summary>
    [TemplatePart(Name = "PART_InnerContent", Type = typeof(FrameworkElement))]
    public class VisualBraraVexControl : Control
    {
        #region Паттерны именования имен объектов шаблона

        /// <summary>
        /// OnApplyTemplate looks this name up in the applied template, so the template element must
        /// carry exactly this name.
        /// </summary>
        protected const string PartInnerContent = "PART_InnerContent";

        #endregion

        #region Свойства контрола

        #region Свойство - Закругление углов фона
        /// <summary>
        /// Свойство - Закругление углов фона
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty = DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(VisualBraraVexControl), new UIPropertyMetadata(new CornerRadius(0)));
        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)GetValue(CornerRadiusProperty); }
            set { SetValue(CornerRadiusProperty, value); }
        }
        #endregion

        #region Свойство - Внутренняя область контрола (куда вставляется графические элементы)
        /// <summary>
        /// Свойство - Внутренняя область контрола (куда вставляется графические элементы)
        /// </summary>
        protected FrameworkElement _innerContent;
        /// <summary>
        /// Свойство - Внутренняя область контрола (куда вставляется графические элементы)
        /// </summary>
        public FrameworkElement InnerContent
        {
            get
            {
                // Stays null until OnApplyTemplate has run. It is also null when the template has
                // no element of that name or the element is not a FrameworkElement.
                return _innerContent;
            }
        }
        #endregion

        #endregion

        public VisualBraraVexControl(bool isInitBase = true)
        {
            // With false, this type's default style key is not touched here.
            if (isInitBase)
            {
                PropertyMetadata prop = FrameworkElement.DefaultStyleKeyProperty.GetMetadata(typeof(VisualBraraVexControl));
                // OverrideMetadata may be done only once per type, yet this runs in every instance
                // constructor. After the first instance has set the key to this type, the check
                // sees it and skips the call for later instances.
                if (prop.DefaultValue == null || !prop.DefaultValue.Equals(typeof(VisualBraraVexControl)))
                {
                    FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualBraraVexControl), new FrameworkPropertyMetadata(typeof(VisualBraraVexControl)));
                }
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // внутренние элементы шаблона контрола
            _innerContent = this.Template.FindName(PartInnerContent, this) as FrameworkElement;
        }
    }
}
