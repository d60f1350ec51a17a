/*
 * Checks that the report and the wizard each read their display texts from the resources of their
 * own assemblies.
 */
using Xunit;

namespace OptimizationReports.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void TheReportAndTheWizardReadTheirTextsFromTheirOwnAssemblies()
        {
            Assert.Equal("Optimization Results Viewer", ORV.Properties.Resources.Title);
            Assert.Equal("Шаг ВнеВыб при барах", ORWizard.Properties.Resources.WFOBars);
        }
    }
}
