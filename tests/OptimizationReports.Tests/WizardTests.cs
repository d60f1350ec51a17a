/*
 * Checks that a wizard input built with a backwards range reports a message for its start, end and
 * step, and that it reports errors overall.
 */
using OptimizeManager.interop;
using ORWizard.Model;
using ORWizard.Properties;
using Xunit;

namespace OptimizationReports.Tests
{
    public class WizardTests
    {
        [Fact]
        public void ABackwardsRangeGivesItsMessages()
        {
            IOptimazableInputContainer container = null;
            // The container is null and passed by ref because the constructor takes it that way.
            var input = new Input("Signal", "Length", 7, 10, 5, 1, true, false, true, ref container);

            // The indexer returns the error text for the property named, taken from the wizard's
            // resources.
            Assert.Equal(Resources.ErrorStartValue, input["StartValue"]);
            Assert.Equal(Resources.ErrorEndValue, input["EndValue"]);
            Assert.Equal(Resources.ErrorStepValueByRangeInvert, input["Step"]);
            Assert.True(input.GetHasErrors());
        }
    }
}
