using System.Windows.Controls;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// Interaktionslogik für StrategyPropertiesControl.xaml
    /// </summary>
    public partial class StrategyPropertiesControl : UserControl
    {
        /// <summary>
        /// The strategy properties page over a StrategyPropertiesVM (its DataContext).
        /// </summary>
        public StrategyPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
