/*
 * Chooses the XAML data template for each registry item by its runtime type, looking the template
 * up by key in the container's resources.
 */
using System.Windows;
using System.Windows.Controls;

namespace RSUtility.Model
{
    public class RegItemTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;

            // A null item, or a container that is not a FrameworkElement, gets null, as does any
            // unmatched type.
            if (element != null && item != null)
            {
                if (item is RegItemBool)
                {
                    // FindResource throws if the key is not found among the element's reachable
                    // resources.
                    return element.FindResource("RegItemBoolTemplate") as DataTemplate;
                }
                if (item is RegItemInt)
                {
                    return element.FindResource("RegItemIntTemplate") as DataTemplate;
                }
                if (item is RegItemDouble)
                {
                    return element.FindResource("RegItemDoubleTemplate") as DataTemplate;
                }
                // Directory, file and text-array items derive from RegItemText, so they must be
                // tested before it, or they would get the plain text template.
                if (item is RegItemDirectory)
                {
                    return element.FindResource("RegItemDirectoryTemplate") as DataTemplate;
                }
                if (item is RegItemFile)
                {
                    return element.FindResource("RegItemFileTemplate") as DataTemplate;
                }
                if (item is RegItemTextArray)
                {
                    return element.FindResource("RegItemTextArrayTemplate") as DataTemplate;
                }
                if (item is RegItemText)
                {
                    return element.FindResource("RegItemTextTemplate") as DataTemplate;
                }
                if (item is RegItemColor)
                {
                    return element.FindResource("RegItemColorTemplate") as DataTemplate;
                }
            }

            return null;
        }
    }
}
