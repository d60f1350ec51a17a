/*
 * Picks the "DeleteTemplate" resource for MCStrategy rows and "NoneTemplate" for anything else,
 * looking both up from the container so the nearest definition in its element tree is used.
 */
using System.Windows;
using System.Windows.Controls;
using FTOProxy.Model.MCData;

namespace FTOProxy.TemplateSelectors
{
    class DeleteTemplateSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if (element != null && item != null && item is MCStrategy)
            {
                return element.FindResource("DeleteTemplate") as DataTemplate;
            }

            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }
}
