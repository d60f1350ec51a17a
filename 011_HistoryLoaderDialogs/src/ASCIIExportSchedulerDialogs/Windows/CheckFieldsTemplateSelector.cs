/*
 * Picks the CheckFieldsTemplate resource for AdditionalFields items, looked up from the container
 * element outward. A null item, any other item, or a container that is not a FrameworkElement gets
 * null.
 */
using System.Windows;
using System.Windows.Controls;
using ASCIIExportSchedulerLib;

namespace ASCIIExportSchedulerDialogs.Windows
{
    public class CheckFieldsTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null && item is AdditionalFields)
            {
                return element.FindResource("CheckFieldsTemplate") as DataTemplate;
            }
            return null;
        }
    }
}
