using System.Windows;

namespace ORV.Controls
{
    /// <summary>The report's 2D chart view (DataContext: Chart2DViewModel).</summary>
    public partial class Chart2DControl : System.Windows.Controls.UserControl
    {
        public Chart2DControl()
        {
            InitializeComponent();
        }

        private void BtnSettings_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as Chart2DViewModel)?.ShowSettings(Window.GetWindow(this));
        }

        private void BtnReset_Click(object sender, RoutedEventArgs e)
        {
            Plot.ResetAllAxes();
        }
    }
}
