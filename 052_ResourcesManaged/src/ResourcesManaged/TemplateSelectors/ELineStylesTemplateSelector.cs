/*
 * Two WPF template selectors map an ELineStyle value to a DataTemplate, looking up the resource
 * key by the style name from the container element's resources. They differ only for Invisible,
 * where the presenter selector uses a margin template. Both return null when the container is not
 * a FrameworkElement, the item is null, or the style has no case.
 */
using System.Windows;
using System.Windows.Controls;
using ResourcesManaged.EnumTypes;

namespace ResourcesManaged.TemplateSelectors
{
    public class ELineStylesTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // FindResource needs a FrameworkElement, so it searches from the container up through
            // the resource tree.
            FrameworkElement element = container as FrameworkElement;

            if (element != null && item != null)
            {
                // The item is unboxed directly, so an item that is not an ELineStyle throws
                // InvalidCastException. FindResource throws when a key cannot be found.
                if (item != null && (ELineStyle)item == ELineStyle.Solid)
                {
                    return element.FindResource("ELineStyle_Solid_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.Dashed)
                {
                    return element.FindResource("ELineStyle_Dashed_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.Dotted)
                {
                    return element.FindResource("ELineStyle_Dotted_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.DashDot)
                {
                    return element.FindResource("ELineStyle_DashDot_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.DashDotDotted)
                {
                    return element.FindResource("ELineStyle_DashDotDotted_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.Invisible)
                {
                    return element.FindResource("ELineStyle_Invisible_Template") as DataTemplate;
                }
            }

            // Reached for a null item, a non-FrameworkElement container, or an ELineStyle value
            // without a case.
            return null;
        }
    }

    /// <summary>
    /// Uses the same keys as ELineStylesTemplateSelector except for Invisible.
    /// </summary>
    public class ELineStylesPresenterTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            if (element != null && item != null)
            {
                if (item != null && (ELineStyle)item == ELineStyle.Solid)
                {
                    return element.FindResource("ELineStyle_Solid_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.Dashed)
                {
                    return element.FindResource("ELineStyle_Dashed_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.Dotted)
                {
                    return element.FindResource("ELineStyle_Dotted_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.DashDot)
                {
                    return element.FindResource("ELineStyle_DashDot_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.DashDotDotted)
                {
                    return element.FindResource("ELineStyle_DashDotDotted_Template") as DataTemplate;
                }
                else if (item != null && (ELineStyle)item == ELineStyle.Invisible)
                {
                    // Invisible takes the margin variant here instead of
                    // ELineStyle_Invisible_Template.
                    return element.FindResource("ELineStyle_Invisible_MarginTemplate") as DataTemplate;
                }
            }

            return null;
        }
    }
}
