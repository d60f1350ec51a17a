using System.Windows;
using System.Windows.Controls;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// Interaction logic for AboutControl.xaml
    /// </summary>
    public partial class AboutControl : UserControl
    {
        /// <summary>
        /// Code-behind for the about panel; it holds no logic of its own.
        /// </summary>
        public AboutControl()
        {
            InitializeComponent();
        }
    }
}
