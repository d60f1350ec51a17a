/*
 * Templated control that exposes stroke thickness, dash pattern, header text and the visibility of
 * a first and a last segment as dependency properties for its template to bind to. The constructor
 * sets the header and, unless told not to, points the default style key at this type so an
 * implicit style for it is found.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFGraph.ViewElements
{
    public class VisualTimeProgressControl : Control
    {
        #region Dependency properties

        /// <summary>
        /// StrokeThickness and StrokeDashArray reuse Shape's existing properties through AddOwner,
        /// defaulting here to 2.0 and to no dash pattern.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = Shape.StrokeThicknessProperty.AddOwner(typeof(VisualTimeProgressControl), new UIPropertyMetadata(2.0));
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        public static readonly DependencyProperty StrokeDashArrayProperty = Shape.StrokeDashArrayProperty.AddOwner(typeof(VisualTimeProgressControl), new UIPropertyMetadata(null));
        public DoubleCollection StrokeDashArray
        {
            get { return (DoubleCollection)GetValue(StrokeDashArrayProperty); }
            set { SetValue(StrokeDashArrayProperty, value); }
        }

        public static readonly DependencyProperty VisibilityFirstSegmentProperty = DependencyProperty.Register("VisibilityFirstSegment", typeof(Visibility), typeof(VisualTimeProgressControl), new UIPropertyMetadata(Visibility.Visible));
        public Visibility VisibilityFirstSegment
        {
            get { return (Visibility)GetValue(VisibilityFirstSegmentProperty); }
            set { SetValue(VisibilityFirstSegmentProperty, value); }
        }

        public static readonly DependencyProperty VisibilityLastSegmentProperty = DependencyProperty.Register("VisibilityLastSegment", typeof(Visibility), typeof(VisualTimeProgressControl), new UIPropertyMetadata(Visibility.Visible));
        public Visibility VisibilityLastSegment
        {
            get { return (Visibility)GetValue(VisibilityLastSegmentProperty); }
            set { SetValue(VisibilityLastSegmentProperty, value); }
        }

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(string), typeof(VisualTimeProgressControl), new UIPropertyMetadata(null));
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        #endregion Dependency properties

        #region CTOR

        public VisualTimeProgressControl(string header, bool isInitBase = true)
        {
            Header = header;

            // Passing false skips the style-key setup, leaving DefaultStyleKey as inherited.
            if (!isInitBase)
            {
                return;
            }

            Type controlType = typeof(VisualTimeProgressControl);
            PropertyMetadata defaultStyleKeyProperty = DefaultStyleKeyProperty.GetMetadata(controlType);

            // OverrideMetadata may only be called once per type, so the override is made only when
            // the current default is not already this type; later instances find it set and skip
            // it.
            if (defaultStyleKeyProperty.DefaultValue == null || !defaultStyleKeyProperty.DefaultValue.Equals(controlType))
            {
                DefaultStyleKeyProperty.OverrideMetadata(controlType, new FrameworkPropertyMetadata(controlType));
            }
        }

        #endregion CTOR

        public override void OnApplyTemplate()
        {
            // Only the base behaviour runs; no named template parts are looked up.
            base.OnApplyTemplate();
        }
    }
}
