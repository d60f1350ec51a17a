namespace BeldeRia.TPO.ViewElements.SettingsVE {
    /// <summary>
    /// Interaction logic for TPOCountsControl.xaml
    /// </summary>
    public partial class TPOCountsControl {
        /// <summary>
        /// The XAML holds only an empty grid, so this control shows nothing until content is added
        /// there.
        /// </summary>
        public TPOCountsControl() {
            this.InitializeComponent();
        }
    }
}
