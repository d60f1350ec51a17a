/*
 * A timeline control tied to a GraphCanvas through RootCanvas. Its two Visibility properties for
 * the first and last segments are consumed only by its template. Like VisualEntityControl, its
 * constructor can set DefaultStyleKey to its own type. Clone makes a new instance for another
 * canvas and keeps the current render transform.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFGraph.Interface;
namespace WPFGraph.ViewElements
{
    public class VisualTimeLineControl : Control
    {
        public static readonly DependencyProperty RootCanvasProperty =
         DependencyProperty.Register("RootCanvas", typeof(GraphCanvas), typeof(VisualTimeLineControl), new UIPropertyMetadata(null));
        public GraphCanvas RootCanvas
        {
            get { return (GraphCanvas)GetValue(RootCanvasProperty); }
            set { SetValue(RootCanvasProperty, value); }
        }

        /// <summary>
        /// Both segment visibility properties default to Visible.
        /// </summary>
        public static readonly DependencyProperty VisibilityFirstSegmentProperty =
         DependencyProperty.Register("VisibilityFirstSegment", typeof(Visibility), typeof(VisualTimeLineControl), new UIPropertyMetadata(Visibility.Visible));
        public Visibility VisibilityFirstSegment
        {
            get { return (Visibility)GetValue(VisibilityFirstSegmentProperty); }
            set { SetValue(VisibilityFirstSegmentProperty, value); }
        }

        public static readonly DependencyProperty VisibilityLastSegmentProperty =
         DependencyProperty.Register("VisibilityLastSegment", typeof(Visibility), typeof(VisualTimeLineControl), new UIPropertyMetadata(Visibility.Visible));
        public Visibility VisibilityLastSegment
        {
            get { return (Visibility)GetValue(VisibilityLastSegmentProperty); }
            set { SetValue(VisibilityLastSegmentProperty, value); }
        }


        //при initial считывается стиль по стандарту, это замедляет создание объекта
        //был добавлен isInitBase = true, с данным параметром метод переписывает стандарт стиль своим
        //опыт показал что это ускоряет подгрузку
        public VisualTimeLineControl(bool isInitBase = true)
           : base()
        {
            // The key is checked first because a second OverrideMetadata for the same type throws;
            // once made, the override applies to all instances.
            if (isInitBase)
            {
                var metadata = DefaultStyleKeyProperty.GetMetadata(typeof(VisualTimeLineControl));
                if (metadata.DefaultValue == null || !metadata.DefaultValue.Equals(typeof(VisualTimeLineControl)))
                {
                    DefaultStyleKeyProperty.OverrideMetadata(typeof(VisualTimeLineControl),
                    new FrameworkPropertyMetadata(typeof(VisualTimeLineControl)));
                }
            }
        }

        public VisualTimeLineControl Clone(GraphCanvas rootCanvas)
        {
            // The clone is built through the default constructor, so its style key is handled like
            // a new control's. The visibility properties are not copied and start at Visible.
            VisualTimeLineControl res = new VisualTimeLineControl() { RootCanvas = rootCanvas };
            // The same Transform object is assigned, not a copy, so changes to an unfrozen
            // transform show on both controls.
            res.RenderTransform = this.RenderTransform;
            return res;
        }

        #region PART_InnerCanvas

        /// <summary>
        /// Only base behaviour; this control looks up no template parts.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        #endregion
    }
}
