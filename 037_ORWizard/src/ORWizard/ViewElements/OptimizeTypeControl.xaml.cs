using System.Windows;
using System.Windows.Controls;

namespace ORWizard.ViewElements
{
    /// <summary>
    /// Interaction logic for OptimizeTypeControl.xaml
    /// </summary>
    public partial class OptimizeTypeControl : System.Windows.Controls.UserControl
    {

        #region Dependency Properties

        /// <summary>
        /// Three flags for the chosen optimization type; by default plain optimization is on and
        /// walk-forward and matrix are off.
        /// </summary>
        public static readonly DependencyProperty IsOptimizeProperty = DependencyProperty.Register("IsOptimize", typeof(bool), typeof(OptimizeTypeControl), new UIPropertyMetadata(true));
        /// <summary>
        /// Nothing here makes the three flags exclusive; any combination can be set through
        /// bindings.
        /// </summary>
        public static readonly DependencyProperty IsWFOProperty = DependencyProperty.Register("IsWFO", typeof(bool), typeof(OptimizeTypeControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsMatrixProperty = DependencyProperty.Register("IsMatrix", typeof(bool), typeof(OptimizeTypeControl), new UIPropertyMetadata(false));

        /// <summary>
        /// Gets or sets the IsOptimize property value.
        /// </summary>
        public bool IsOptimize
        {
            get { return (bool)GetValue(IsOptimizeProperty); }
            set { SetValue(IsOptimizeProperty, value); }
        }
        /// <summary>
        /// Gets or sets the IsWFO property value.
        /// </summary>
        public bool IsWFO
        {
            get { return (bool)GetValue(IsWFOProperty); }
            set { SetValue(IsWFOProperty, value); }
        }
        /// <summary>
        /// Gets or sets the IsMatrix property value.
        /// </summary>
        public bool IsMatrix
        {
            get { return (bool)GetValue(IsMatrixProperty); }
            set { SetValue(IsMatrixProperty, value); }
        }
        #endregion

        public OptimizeTypeControl()
        {
            this.InitializeComponent();
        }
    }
}
