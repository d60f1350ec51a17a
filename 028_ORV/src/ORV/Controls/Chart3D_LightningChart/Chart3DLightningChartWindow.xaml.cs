using System.ComponentModel;
using System.Windows.Controls;
using BrineLia.SimplesWPF;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// The report's 3D chart in a window of its own (Accessor with /3d). Without the chart's licence
    /// the window shows the licence error instead of the chart.
    /// </summary>
    public partial class Chart3DLightningChartWindow : PerMonitorDPIWindow
    {
        private readonly ORVViewModel _model;

        public Chart3DLightningChartWindow(ORVViewModel model)
        {
            InitializeComponent();
            _model = model;
            DataContext = model;
            LicenseLigtningChart.Instance.Activate();
            if (!LicenseLigtningChart.Instance.IsError)
                ucChart3d.Content = new Chartd3DLightningChartControl { DataContext = model.Chart3DLightningChartContext };
            else
                ucChart3d.Content = new TextBlock { Text = LicenseLigtningChart.Instance.Error };
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            (ucChart3d.Content as Chartd3DLightningChartControl)?.Dispose();
            ucChart3d.Content = null;
            _model?.Dispose();
            base.OnClosing(e);
        }
    }
}
