/*
 * Code-behind for a WPF user control; the constructor only loads its XAML through
 * InitializeComponent.
 */
namespace ResourcesManaged.Controls
{
    using System.Windows.Controls;

    public partial class AutoTradingSettingsControl : UserControl
    {
        public AutoTradingSettingsControl()
        {
            this.InitializeComponent();
        }
    }
}
