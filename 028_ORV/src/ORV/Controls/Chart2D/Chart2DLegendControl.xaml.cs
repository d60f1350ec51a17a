/*
 * Code-behind for a chart legend user control. It only loads its XAML, and its border's
 * left-button handler takes no action.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;

namespace ORV.Controls.Chart2D
{
    /// <summary>
    /// Interaction logic for Chart2DLegendControl.xaml
    /// </summary>
    public partial class Chart2DLegendControl : System.Windows.Controls.UserControl
    {
        public Chart2DLegendControl()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }
    }
}
