/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout; any other
 * behavior lives in the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.AutoTrading.ViewElements
{
    /// <summary>
    /// Interaction logic for StrategyPropertiesAlertsControl.xaml
    /// </summary>
    public partial class StrategyPropertiesAlertsControl : UserControl
    {
        public StrategyPropertiesAlertsControl()
        {
            InitializeComponent();
        }
    }
}
