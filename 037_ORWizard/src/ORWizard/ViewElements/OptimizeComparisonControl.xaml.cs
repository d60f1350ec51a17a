using System.Windows.Controls;

namespace ORWizard.ViewElements
{
    /// <summary>The custom view of the "apply inputs" dialog: current and optimized values side by side.</summary>
    public partial class OptimizeComparisonControl : UserControl
    {
        public OptimizeComparisonControl()
        {
            InitializeComponent();
        }
    }
}
