using ORV.Controls;
using ORV.Controls.Chart3D_LightningChart;

namespace ORV
{
    /// <summary>The models of the report's 2D and 3D charts, made when a view first asks for them.</summary>
    public partial class ORVViewModel
    {
        private Chart2DViewModel _chart2D;
        private Chart3DLightningChartVM _chart3D;

        /// <summary>The 3D chart can be shown: its licence is activated.</summary>
        public bool Is3DEnabled
        {
            get
            {
                LicenseLigtningChart.Instance.Activate();
                return !LicenseLigtningChart.Instance.IsError;
            }
        }

        public Chart2DViewModel Chart2DContext => _chart2D ?? (_chart2D = Data == null ? null : NewChart2D());

        /// <summary>The 2D chart's model, with the chart state of the settings file the command line named (/settings).</summary>
        private Chart2DViewModel NewChart2D()
        {
            var chart = new Chart2DViewModel(this);
            if (!string.IsNullOrEmpty(SettingsFileName))
                chart.LoadState(SettingsFileName);
            return chart;
        }

        public Chart3DLightningChartVM Chart3DLightningChartContext => _chart3D ?? (_chart3D = Data == null ? null : new Chart3DLightningChartVM(this));

        partial void DisposeCharts()
        {
            _chart2D?.Dispose();
            _chart2D = null;
            _chart3D?.Dispose();
            _chart3D = null;
        }
    }
}
