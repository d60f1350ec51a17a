/*
 * Code-behind for the robustness view. It caps the criteria list's height to the space left in the
 * grid, and it opens the robustness resource address when the hyperlink is clicked.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using ORWizard.Properties;
using ORWizard.Robustness.Model;

namespace ORWizard.Robustness.ViewElements
{
    /// <summary>
    /// Interaction logic for RobustnessControl.xaml
    /// </summary>
    public partial class RobustnessControl : System.Windows.Controls.UserControl
    {
        public RobustnessControl()
        {
            InitializeComponent();
            GridList.SizeChanged += GridList_SizeChanged;
        }

        private void GridList_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Example: a 300-high grid with the add button visible and a 40-high hyperlink text
            // leaves 300 - 34 - 21 - 60 = 185; a negative result is clamped to 0.
            double height = GridList.ActualHeight - 34;
            if (btnAdd.Visibility == Visibility.Visible)
                height -= 21;
            height -= txtHyperRobustness.ActualHeight + 20;
            if (height < 0)
                height = 0;
            UseListCriteria.MaxHeight = height;
            UseListCriteria.InvalidateVisual();
        }

        /// <summary>
        /// Hyperlink open the url for Robustness page
        /// </summary>
        private void hyperRobustness_Click(object sender, RoutedEventArgs e)
        {
            // A blank resource address makes the click do nothing.
            if (!string.IsNullOrWhiteSpace(ORWizard.Properties.Resources.RobustnessUri))
                Process.Start(new ProcessStartInfo(ORWizard.Properties.Resources.RobustnessUri));
        }
    }
}
