/*
 * Displays one IVisualEntity, exposes a Vertices collection as a dependency property, and measures
 * the template part named PART_InnerCanvas. The constructor can point DefaultStyleKey at this type
 * so the control uses its own style. Once the template is applied, InnerCanvasSize reports that
 * part's rendered size.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using WPFGraph.Interface;
namespace WPFGraph.ViewElements
{
    [TemplatePart(Name = PartInnerCanvas, Type = typeof(FrameworkElement))]
    public class VisualEntityControl : VisualEntityBaseControl, IVisualEntityBaseControl, IVisualEntityChildren
    {
        /// <summary>
        /// No default collection is created, so Vertices stays null until set.
        /// </summary>
        public static readonly DependencyProperty VerticesProperty =
         DependencyProperty.Register("Vertices", typeof(ObservableCollection<FrameworkElement>), typeof(VisualEntityControl), new UIPropertyMetadata(null));
        public ObservableCollection<System.Windows.FrameworkElement> Vertices
        {
            get { return (ObservableCollection<System.Windows.FrameworkElement>)GetValue(VerticesProperty); }
            set { SetValue(VerticesProperty, value); }
        }

        /// <summary>
        /// Null when DataContext is not an IVisualEntity.
        /// </summary>
        public IVisualEntity DataContextEntity { get { return this.DataContext as IVisualEntity; } }

        //при initial считывается стиль по стандарту, это замедляет создание объекта
        //был добавлен isInitBase = true, с данным параметром метод переписывает стандарт стиль своим
        //опыт показал что это ускоряет подгрузку
        public VisualEntityControl(IVisualEntity dataContext, object visualElement, bool isInitBase = true)
           : base(dataContext, visualElement, false)
        {
            // OverrideMetadata throws if called a second time for the same type, so the current
            // default key is checked first. The override then holds for every later instance.
            if (isInitBase)
            {
                var metadata = DefaultStyleKeyProperty.GetMetadata(typeof(VisualEntityControl));
                if (metadata.DefaultValue == null || !metadata.DefaultValue.Equals(typeof(VisualEntityControl)))
                {
                    DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualEntityControl),
                    new FrameworkPropertyMetadata(typeof(VisualEntityControl)));
                }
            }
        }

        #region PART_InnerCanvas
        protected const string PartInnerCanvas = "PART_InnerCanvas";
        protected FrameworkElement _innerCanvas;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Falls back to the control itself when the template lacks the part or the part is not
            // a FrameworkElement.
            _innerCanvas = (Template.FindName(PartInnerCanvas, this) as FrameworkElement) ?? this;
        }

        public Size InnerCanvasSize
        {
            get
            {
                // An empty size before the template is applied; after that, zero until layout has
                // measured the part.
                if (_innerCanvas == null)
                    return new Size();
                return new Size(_innerCanvas.ActualWidth, _innerCanvas.ActualHeight);
            }
        }
        #endregion
    }
}
