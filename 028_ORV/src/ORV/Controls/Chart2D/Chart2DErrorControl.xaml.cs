namespace ORV.Controls.Chart2D
{
    /// <summary>The message the 2D chart shows in place of its lines (DataContext: Chart2DViewModel).</summary>
    public partial class Chart2DErrorControl : System.Windows.Controls.UserControl
    {
        public Chart2DErrorControl()
        {
            InitializeComponent();
        }
    }
}
