/*
 * Picks the XAML data template for each strategy-properties item by testing the item's runtime
 * type and looking up a fixed resource key on the container element. It returns null when the
 * container is not a FrameworkElement, the item is null or no type matches.
 */
using System.Windows;
using System.Windows.Controls;
using BeldeRia.AutoTrading.ViewModel;

namespace BeldeRia.AutoTrading.TemplateSelectors
{
    internal class StrategyPropertiesItemTemplateSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            if (element != null && item != null)
            {
                // The checks run top to bottom and the first match wins, so an item matching more
                // than one type gets the earlier template.
                if (item is AutoTradingSettingsAdapterVM) return element.FindResource("AutoTradingSettingsTemplate") as DataTemplate;
                if (item is DynamicTradingVM) return element.FindResource("DynamicTradingTemplate") as DataTemplate;
                if (item is StrategyPropertiesAlertsVM) return element.FindResource("StrategyPropertiesAlertsTemplate") as DataTemplate;
                if (item is StrategyPropertiesBacktestingVM) return element.FindResource("StrategyPropertiesBacktestingTemplate") as DataTemplate;
                if (item is StrategyPropertiesAdapterVM) return element.FindResource("StrategyPropertiesTemplate") as DataTemplate;
            }

            return null;
        }
    }
}
