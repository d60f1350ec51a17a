/*
 * The 2D chart's settings dialog; OK sets DialogResult to true, which closes the window and makes
 * ShowDialog return true.
 */
using System.Windows;
using BrineLia.SimplesWPF;

namespace ORV.Controls
{
    /// <summary>The 2D chart's settings dialog (Chart2DViewModel.ShowSettings).</summary>
    public partial class Chart2DSettingsWindow : PerMonitorDPIWindow
    {
        public Chart2DSettingsWindow()
        {
            InitializeComponent();
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
