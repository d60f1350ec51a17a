/*
 * Chooses a DataTemplate for a table-settings item by its runtime type: ItemSelector, ItemFilter
 * or SortHeader. The template is looked up by resource key from the container element. Anything
 * else, or a null item or container, gets null.
 */
using System.Windows;
using System.Windows.Controls;

namespace ORV.Controls.TableHelper
{
    public class ItemColumnTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
           
            FrameworkElement elemnt = container as FrameworkElement;

            if (elemnt != null && item != null)
            {
                // FindResource searches upward from the container and throws if the key is not
                // found, so all three keys must be reachable from the container.
                if (item is ItemSelector)
                    return elemnt.FindResource("ItemColumnTemplate") as DataTemplate; 
                if (item is ItemFilter)
                    return elemnt.FindResource("ItemFilterTemplate") as DataTemplate;
                if (item is SortHeader)
                    return elemnt.FindResource("ItemSortTemplate") as DataTemplate;
            }
            return null;
        }
    }
}
