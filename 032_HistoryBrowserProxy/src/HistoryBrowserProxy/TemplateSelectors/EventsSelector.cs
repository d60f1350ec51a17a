/*
 * Chooses WPF data templates for timeline items by looking up named resources from the container
 * element. The three event selectors inspect the runtime type of an EventDiapason's RData.Data to
 * pick a specialised template. When RData is null or the type is not listed, they fall back to a
 * general diapason template. SettingsFromTimeSelector picks among three settings view-model types
 * in the same way. FindResource throws when a key cannot be found from the container's resource
 * scope, so every key named here must be defined there. Each selector returns null when the
 * container is not a FrameworkElement, the item is null, or no branch matches the item's type.
 */
using System.Windows;
using System.Windows.Controls;
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.SettingsForTime;

namespace HistoryBrowserProxy.TemplateSelectors
{
    public class EventsSelector : DataTemplateSelector
    {
        #region public override DataTemplate SelectTemplate(object item, DependencyObject container)
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A container that is null or not a FrameworkElement cannot resolve resources, so the
            // method returns null instead.
            var fe = container as FrameworkElement;
            if(fe != null && item != null)
            {
                if (item is EventDiapason)
                {
                    var trange = item as EventDiapason;
                    if(trange.RData != null)
                    {
                        // The checks test the runtime type with 'is' and run in this order, so the
                        // first matching branch wins.
                        if (trange.RData.Data is eltavio.CMCCreateCmd)
                        {
                            return fe.FindResource("ContainerTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.CWSPCreateCmd)
                        {
                            return fe.FindResource("WSPTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.OnChartCreatedEvent)
                        {
                            return fe.FindResource("ChartTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.ProfileConnectedWithParamsEvent)
                        {
                            return fe.FindResource("ProfileTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.StartAutoTradingEvent)
                        {
                            return fe.FindResource("ATTemplate") as DataTemplate;
                        }
                    }
                    // Reached when RData is null or when Data matches none of the five types
                    // above.
                    return fe.FindResource("EventDiapasonTemplate") as DataTemplate;
                }
                else if(item is TimeEventGeneric)
                {
                    return fe.FindResource("TimeEventGenericTemplate") as DataTemplate;
                }
            }
            return null;
        }
        #endregion //public override DataTemplate SelectTemplate(object item, DependencyObject container)
    }

    /// <summary>
    /// Follows the same dispatch as EventsSelector but uses the StartTPC keys. It has no
    /// TimeEventGeneric branch, so such items get null.
    /// </summary>
    public class EventsRangeStartSelector : DataTemplateSelector
    {
        #region public override DataTemplate SelectTemplate(object item, DependencyObject container)
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var fe = container as FrameworkElement;
            if (fe != null && item != null)
            {
                if (item is EventDiapason)
                {
                    var trange = item as EventDiapason;
                    if (trange.RData != null)
                    {
                        if (trange.RData.Data is eltavio.CMCCreateCmd)
                        {
                            return fe.FindResource("ContainerStartTPCTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.CWSPCreateCmd)
                        {
                            return fe.FindResource("WSPStartTPCTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.OnChartCreatedEvent)
                        {
                            return fe.FindResource("ChartStartTPCTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.ProfileConnectedWithParamsEvent)
                        {
                            return fe.FindResource("ProfileStartTPCTemplate") as DataTemplate;
                        }
                        else if (trange.RData.Data is eltavio.StartAutoTradingEvent)
                        {
                            return fe.FindResource("ATStartTPCTemplate") as DataTemplate;
                        }
                    }
                    return fe.FindResource("EventDiapasonStartTPCTemplate") as DataTemplate;
                }
            }
            return null;
        }
        #endregion //public override DataTemplate SelectTemplate(object item, DependencyObject container)
    }

    /// <summary>
    /// Only StartAutoTradingEvent has its own end template. Every other EventDiapason, including
    /// one with null RData, uses the generic end key.
    /// </summary>
    public class EventsRangeEndSelector : DataTemplateSelector
    {
        #region public override DataTemplate SelectTemplate(object item, DependencyObject container)
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var fe = container as FrameworkElement;
            if (fe != null && item != null)
            {
                if (item is EventDiapason)
                {
                    var trange = item as EventDiapason;
                    if (trange.RData != null)
                    {
                        if (trange.RData.Data is eltavio.StartAutoTradingEvent)
                        {
                            return fe.FindResource("ATEndTPCTemplate") as DataTemplate;
                        }
                    }

                    return fe.FindResource("EventDiapasonEndTPCTemplate") as DataTemplate;
                }
            }
            return null;
        }
        #endregion //public override DataTemplate SelectTemplate(object item, DependencyObject container)
    }

    public class SettingsFromTimeSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var fe = container as FrameworkElement;
            if (fe != null && item != null)
            {
                // The three view-model types are tested in sequence and the first match returns.
                // An item that is none of them yields null.
                if (item is PreferencesTradingAdapterVM)
                {
                    return fe.FindResource("PreferencesTradingTemplate") as DataTemplate;
                }
                if (item is AutoTradingSettingsAdapterVM)
                {
                    return fe.FindResource("AutoTradingSettingsTemplate") as DataTemplate;
                }
                if (item is ProfileSettingsVM)
                {
                    return fe.FindResource("ProfileSettingsTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }
}
