using System.Windows.Controls;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// Interaktionslogik für StrategyPropertiesControl.xaml
    /// </summary>
    public partial class StrategyPropertiesControl : UserControl
    {
        /// <summary>
        /// Its layout holds just one check box.
        /// </summary>
        public StrategyPropertiesControl()
        {
            InitializeComponent();
        }
    }
}
