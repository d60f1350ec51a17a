/*
 * WPF template selectors that choose a DataTemplate for a bound item by its runtime type. Each one
 * resolves a resource key through FindResource on the container element, so lookup starts at that
 * element's resources and walks upward. Strategy items get a specific template, and other items,
 * including a null item, fall back to "NoneTemplate". FindResource throws when a key cannot be
 * found, and the as cast returns null if the resource is not a DataTemplate.
 */
using FTOProxy.Model.MCData;
using System.Windows;
using System.Windows.Controls;

namespace FTOProxy.TemplateSelectors {
    /// <summary>
    /// Tests MCInstance, then MCWorkspace, then MCStrategy, and the first type test that matches
    /// decides the template.
    /// </summary>
    class TreeItemTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCInstance) {
                    return element.FindResource("InstaceTemplate") as DataTemplate;
                } else if (item is MCWorkspace) {
                    return element.FindResource("WorkspaceTemplate") as DataTemplate;
                } else if (item is MCStrategy) {
                    return element.FindResource("StrategyTemplate") as DataTemplate;
                }
            }
            // Reached for unmatched types and for a null item.
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }

    /// <summary>
    /// Returns "StrategyStartTimeTemplate" only for MCStrategy items. Like each selector below, it
    /// has no template for instances or workspaces, which get "NoneTemplate".
    /// </summary>
    class StrategyStartTimeTemplateSelector : DataTemplateSelector 
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("StrategyStartTimeTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }

    /// <summary>
    /// Uses the same single-type pattern, keyed on "StrategyStopTimeTemplate".
    /// </summary>
    class StrategyStopTimeTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("StrategyStopTimeTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }

    /// <summary>
    /// Uses the same pattern for "InputsTemplate".
    /// </summary>
    class InputsTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("InputsTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }

    /// <summary>
    /// Uses the same pattern for "ModeTemplate".
    /// </summary>
    class ModeTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("ModeTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }

    /// <summary>
    /// Uses the same pattern for "NetProfitTemplate".
    /// </summary>
    class NetProfitTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if(item is MCStrategy) {
                    return element.FindResource("NetProfitTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }
    
    /// <summary>
    /// Uses the same pattern for "EquityTemplate".
    /// </summary>
    class EquityTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("EquityTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }
    
    /// <summary>
    /// Uses the same pattern for "MarketPositionTemplate".
    /// </summary>
    class MarketPositionTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("MarketPositionTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }
    
    /// <summary>
    /// Uses the same pattern for "AvgPositionPriceTemplate".
    /// </summary>
    class AvgPositionPriceTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("AvgPositionPriceTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }
    
    /// <summary>
    /// Uses the same pattern for "OpenPlTemplate", with the none fallback for non-strategy items.
    /// </summary>
    class OpenPlTemplateSelector : DataTemplateSelector {
        public override DataTemplate SelectTemplate(object item, DependencyObject container) {
            var element = container as FrameworkElement;
            if (element != null && item != null) {
                if (item is MCStrategy) {
                    return element.FindResource("OpenPlTemplate") as DataTemplate;
                }
            }
            return element.FindResource("NoneTemplate") as DataTemplate;
        }
    }
}
