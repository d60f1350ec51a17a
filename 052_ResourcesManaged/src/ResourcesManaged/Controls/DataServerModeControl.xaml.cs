using System.Windows.Controls;


namespace ResourcesManaged.Controls
{
    public partial class DataServerModeControl : UserControl
    {
        /// <summary>
        /// The data server mode over a DataServerModeVM (its DataContext); no logic beyond its markup.
        /// </summary>
        public DataServerModeControl()
        {
            InitializeComponent();
        }                
    }
}
