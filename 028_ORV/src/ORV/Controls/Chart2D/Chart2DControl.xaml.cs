/*
 * Hosts the 2D chart and wires up its toolbar. Each change of data context refills the legend,
 * error and X-title hosts with controls that the chart model builds for Plot. The buttons hand
 * settings, PNG save and clipboard copy to the Chart2DViewModel, while Reset acts on the plot
 * itself.
 */
using System.Linq;
using System.Windows;
using OxyPlotExtensions.Axes;

namespace ORV.Controls
{
    /// <summary>The report's 2D chart view (DataContext: Chart2DViewModel).</summary>
    public partial class Chart2DControl : System.Windows.Controls.UserControl
    {
        public Chart2DControl()
        {
            InitializeComponent();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var model = (DataContext as Chart2DViewModel)?.Model;
            // When there is no model or it has no custom legend, the host is cleared rather than
            // left holding the previous model's legend.
            LegendHost.Content = model != null && model.IsCustomLegend ? model.CustomLegendControl?.Invoke(Plot) : null;
            ErrorHost.Content = model?.CustomErrorControl?.Invoke(Plot);
            // The title comes from the first ExtLinearAxis that has a TitleControl; no such axis
            // clears the host.
            var xAxis = model?.Axes.OfType<ExtLinearAxis>().FirstOrDefault(a => a.TitleControl != null);
            XTitleHost.Content = xAxis?.TitleControl(Plot);
        }

        private void BtnSettings_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as Chart2DViewModel)?.ShowSettings(Window.GetWindow(this));
        }

        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            Plot.ResetAllAxes();
        }

        private void BtnSavePng_Click(object sender, RoutedEventArgs e)
        {
            var model = DataContext as Chart2DViewModel;
            var dlg = new Microsoft.Win32.SaveFileDialog { Filter = Properties.Resources.FileFilter_png, DefaultExt = ".png" };
            // The model is checked first, so without a Chart2DViewModel the save dialog never
            // opens.
            if (model != null && dlg.ShowDialog(Window.GetWindow(this)) == true)
                model.SaveAsPNG(dlg.FileName);
        }

        private void BtnCopyPng_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as Chart2DViewModel)?.Copy2ClipboardAsPNG();
        }
    }
}
