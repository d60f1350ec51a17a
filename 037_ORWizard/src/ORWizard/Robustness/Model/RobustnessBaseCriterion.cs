/*
 * Looks up a robustness criterion's display text in the application resources.
 */
using ORWizard.Properties;
using ORWizard.Robustness.Enums;

namespace ORWizard.Robustness.Model
{
    /// <summary>
    /// The texts of the robustness criteria.
    /// </summary>
    public static class RobustnessBaseCriterion
    {
        public static string NameCriterionOfType(ERobustnessCriterion criterion)
        {
            // The resource key is "Robustness_" followed by the enum member's text; when no such
            // resource exists, that text itself is returned.
            return Resources.ResourceManager.GetString("Robustness_" + criterion, Resources.Culture) ?? criterion.ToString();
        }
    }
}
