using System.Windows;
using System.Windows.Controls;
using VisualLibrary;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// Interaction logic for TradingSettingsControl.xaml
    /// </summary>
    public partial class TradingSettingsControl : UserControl
    {
        /// <summary>
        /// The trading settings page over a TradingSettingsVM (its DataContext).
        /// </summary>
        public TradingSettingsControl()
        {
            InitializeComponent();
        }
    }
}
