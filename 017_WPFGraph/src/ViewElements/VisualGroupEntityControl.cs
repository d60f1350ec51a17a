using WPFGraph.EnumTypes;
using WPFGraph.Interface;
using WPFGraph.Model;
using System.Windows.Controls;
using System;

using System.Windows;

namespace WPFGraph.ViewElements
{
    /// <summary>
    /// Базовый класс для элемента управления, осуществляющего визуализацию информации об объекте. Данный объект отображает сущности,
    /// привязанного к временному диапазону
    /// </summary>
    public class VisualGroupEntityControl : VisualEntityBaseControl
    {
        /// <summary>
        /// This name must match the element name in the control template, or
        /// ControlHelperVisualElement stays null.
        /// </summary>
        protected const string PartControlHelperVisualElement = "PART_ControlHelperVisualElement";
        protected FrameworkElement _controlHelperVisualElement;

        /// <summary>
        /// Вспомогательный элемент отображения, предназначен для вызова RenderMethod
        /// </summary>
        public FrameworkElement ControlHelperVisualElement
        {
            get { return _controlHelperVisualElement; }
        }

        /// <summary>
        /// Конструктор визуального элемента
        /// </summary>
        /// <param name="dataContext">Объект данных представляемый данным элементом</param>
        /// <param name="visualElement">Элемент графического представления например элемент шаблона</param>
        public VisualGroupEntityControl(object dataContext, object visualElement, bool isInitBase = true)
            : base(dataContext, visualElement, false)
        {
            // Subclasses pass false so that they can register their own style key instead of this
            // one.
            if (isInitBase)
            {
                // The default style key is overridden only once for this type; a second
                // OverrideMetadata for the same type throws, so the current metadata is checked
                // first.
                var prop = FrameworkElement.DefaultStyleKeyProperty.GetMetadata(typeof(VisualGroupEntityControl));
                if (prop.DefaultValue == null || !prop.DefaultValue.Equals(typeof(VisualGroupEntityControl)))
                {
                    FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                       typeof(VisualGroupEntityControl),
                       new FrameworkPropertyMetadata(typeof(VisualGroupEntityControl)));
                }
            }
        }

        /// <summary>
        /// Переопределенный виртуальный метод применения шаблонов
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The helper part is optional: when the template has no element with this name, the
            // field stays null.
            _controlHelperVisualElement = Template.FindName(PartControlHelperVisualElement, this) as FrameworkElement;
            
        }
        



    }
}
