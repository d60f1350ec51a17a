using System.Windows.Controls;


namespace ResourcesManaged.Controls
{
    public partial class DataServerModeControl : UserControl
    {
        /// <summary>
        /// Carries no logic beyond loading its markup.
        /// </summary>
        public DataServerModeControl()
        {
            InitializeComponent();
        }                
    }
}
