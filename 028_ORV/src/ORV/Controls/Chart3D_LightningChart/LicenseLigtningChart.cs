using System;
using System.Diagnostics;
using Arction.Wpf.Charting;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// The 3D chart's licence: activated once per process by handing the deployment key to the chart
    /// library. While it is in error the 3D view is not shown and the old 3D viewer is offered.
    /// </summary>
    public class LicenseLigtningChart
    {
        public static LicenseLigtningChart Instance { get; } = new LicenseLigtningChart();

        private bool m_isActivated;

        private LicenseLigtningChart()
        {
        }

        /// <summary>The deployment key that the product installs (none ships with these parts).</summary>
        public string DeploymentKey { get; set; } = string.Empty;

        public bool IsError { get; private set; } = true;

        public string Error { get; private set; }

        public void Activate()
        {
            if (m_isActivated)
                return;
            m_isActivated = true;
            try
            {
                if (string.IsNullOrEmpty(DeploymentKey))
                    throw new InvalidOperationException("No LightningChart deployment key.");
                LightningChartUltimate.SetDeploymentKey(DeploymentKey);
                IsError = false;
            }
            catch (Exception e)
            {
                IsError = true;
                Error = e.Message;
                Trace.TraceError("LightningChart licence: {0}", e.Message);
            }
        }
    }
}
