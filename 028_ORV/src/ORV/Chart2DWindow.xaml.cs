using System.ComponentModel;
using BrineLia.SimplesWPF;

namespace ORV
{
    /// <summary>The report's 2D chart in a window of its own (Accessor with /2d).</summary>
    public partial class Chart2DWindow : PerMonitorDPIWindow
    {
        private readonly ORVViewModel _model;

        public Chart2DWindow(ORVViewModel model)
        {
            InitializeComponent();
            _model = model;
            DataContext = model;
            ucChart2d.DataContext = model.Chart2DContext;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            _model?.Dispose();
            base.OnClosing(e);
        }
    }
}
