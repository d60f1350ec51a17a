/*
 * Checks that a report column's visibility is saved to the registry and that Revert restores the
 * saved value. The test also reads the value back through a new column object.
 */
using WFOReport.Enums;
using WFOReport.Model;
using Xunit;

namespace OptimizationReports.Tests
{
    public class WFOReportTests
    {
        [Fact]
        public void ColumnVisibilityIsKeptInTheRegistryAndRevertGoesBackToTheSavedState()
        {
            // A unique name, so the saved state of earlier runs cannot affect this one.
            string name = "Test column " + System.Guid.NewGuid().ToString("N");
            var column = new ColumnStateInfo(name, TypeWFOData.Value);
            Assert.True(column.IsVisible);
            column.IsVisible = false;
            column.Save();
            column.IsVisible = true;
            // Revert drops the unsaved true and brings back the false that Save stored.
            column.Revert();
            Assert.False(column.IsVisible);

            // A new object with the same name and type reads false, so the value was kept outside
            // the first object.
            Assert.False(new ColumnStateInfo(name, TypeWFOData.Value).IsVisible);
        }
    }
}
