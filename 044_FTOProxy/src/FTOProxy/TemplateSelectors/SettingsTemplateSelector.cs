/*
 * Maps each settings view-model type to a DataTemplate resource of matching name, looked up from
 * the container so the nearest definition in its element tree is used.
 */
using System.Windows;
using System.Windows.Controls;
using FTOProxy.ViewModel;
using FTOProxy.ViewModel.Settings;

namespace FTOProxy.TemplateSelectors
{
    class SettingsTemplateSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // The type tests run in order and the first match wins. An unknown type, a null item
            // or a container that is not a FrameworkElement returns null, so WPF falls back to its
            // default presentation.
            if (element != null && item != null)
            {
                if (item is SettingsVM)
                {
                    return element.FindResource("SettingsTemplate") as DataTemplate;
                }

                if (item is GeneralSettingsVM)
                {
                    return element.FindResource("GeneralSettingsTemplate") as DataTemplate;
                }

                if (item is DetailsSettingsVM)
                {
                    return element.FindResource("DetailsSettingsTemplate") as DataTemplate;
                }

                if (item is AboutVM)
                {
                    return element.FindResource("AboutTemplate") as DataTemplate;
                }

                if (item is DataExportSettingsVM)
                {
                    return element.FindResource("DataExportSettingsTemplate") as DataTemplate;
                }
            }


            return null;
        }
    }
}
