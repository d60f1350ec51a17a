/*
 * Picks a DataTemplate for an ELimitOrdersEmulation value shown in WPF, with one named template
 * for each enum member. Each template is looked up by resource key from the container element. The
 * keys below must therefore exist in a resource dictionary that this element can reach.
 */
namespace ResourcesManaged.TemplateSelectors
{
    using ResourcesManaged;
    using System.Windows;
    using System.Windows.Controls;

    public class EPriceOrdersEmulationTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// item must be a boxed ELimitOrdersEmulation; any other non-null type makes the unboxing
        /// casts below throw.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // Without a FrameworkElement there is nowhere to look up resources, so the method
            // falls through to null and WPF uses its default presentation.
            if ((element != null) && (item != null))
            {
                if ((item != null) && (((EnumTypes.ELimitOrdersEmulation) item) == EnumTypes.ELimitOrdersEmulation.Native))
                {
                    return (element.FindResource("ELimitOrdersEmulationNativeTemplate") as DataTemplate);
                }
                if ((item != null) && (((EnumTypes.ELimitOrdersEmulation) item) == EnumTypes.ELimitOrdersEmulation.LimitByBidAsk))
                {
                    return (element.FindResource("ELimitOrdersEmulationLimitByBidAskTemplate") as DataTemplate);
                }
                if ((item != null) && (((EnumTypes.ELimitOrdersEmulation) item) == EnumTypes.ELimitOrdersEmulation.LimitByTrade))
                {
                    return (element.FindResource("ELimitOrdersEmulationLimitByTradeTemplate") as DataTemplate);
                }
                if ((item != null) && (((EnumTypes.ELimitOrdersEmulation) item) == EnumTypes.ELimitOrdersEmulation.MarketByBidAsk))
                {
                    return (element.FindResource("ELimitOrdersEmulationMarketByBidAskTemplate") as DataTemplate);
                }
                if ((item != null) && (((EnumTypes.ELimitOrdersEmulation) item) == EnumTypes.ELimitOrdersEmulation.MarketByTrade))
                {
                    return (element.FindResource("ELimitOrdersEmulationMarketByTradeTemplate") as DataTemplate);
                }
            }
            // Also reached for an enum value that matches none of the five members.
            return null;
        }
    }
}
