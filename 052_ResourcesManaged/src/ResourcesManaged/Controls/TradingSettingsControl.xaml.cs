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
        /// An empty settings panel whose layout has no content.
        /// </summary>
        public TradingSettingsControl()
        {
            InitializeComponent();
        }
    }
}
