// Stand-in for the Arction LightningChart deployment licence (LightningChartUltimate.SetDeploymentKey):
// like a licence server that can't be reached, it refuses every key, so the chart's licence never activates.
using System;

namespace Arction.Wpf.Charting
{
    public partial class LightningChartUltimate
    {
        public static void SetDeploymentKey(string key)
        {
            throw new InvalidOperationException("LightningChart licence refused: no licence can be activated here.");
        }
    }
}
