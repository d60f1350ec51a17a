/*
 * Returns the resource named TabTemplate, looked up from the container element, when the item is a
 * PreferencesVM whose ContextsVM has at least one entry. Any other item, a container that is not a
 * FrameworkElement, or a null or empty ContextsVM yields null.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using BeldeRia.Preferences.ViewModel;

namespace BeldeRia.Preferences.TemplateSelectors
{
    class PreferencesViewTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement elem = container as FrameworkElement;
            PreferencesVM preferencesVM = item as PreferencesVM;
            if (elem != null && preferencesVM != null && preferencesVM.ContextsVM != null && preferencesVM.ContextsVM.Any())
            {
                return elem.FindResource("TabTemplate") as DataTemplate;
            }
            return default(DataTemplate);
        }
    }
}
