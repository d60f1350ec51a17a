/*
 * Chooses a data template for each robustness criterion: IsAllTemplate when its operand's IsAll is
 * true, IsNotAllTemplate otherwise, both looked up from the container's resources.
 */
using System.Windows;
using System.Windows.Controls;
using ORWizard.Robustness.Model;

namespace ORWizard.Robustness.ViewElements
{
    class RobustnessCriteriaTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (element != null && item != null && item is RobustnessUserCriterion)
            {
                var itemCriteria = item as RobustnessUserCriterion;
                if (itemCriteria.Operand.IsAll)
                    return element.FindResource("IsAllTemplate") as DataTemplate;
                else
                    return element.FindResource("IsNotAllTemplate") as DataTemplate;
            }
            // Non-criterion items, or containers that are not FrameworkElements, get null.
            return null;
        }
    }
}
