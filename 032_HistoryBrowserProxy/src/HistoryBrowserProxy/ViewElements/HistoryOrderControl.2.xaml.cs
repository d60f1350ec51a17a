/*
 * Loads the HistoryOrderControl XAML layout in its constructor; no other logic is declared here.
 */
using System.Windows.Controls;
using HistoryBrowserProxy.Properties;

namespace HistoryBrowserProxy.ViewElements
{
    /// <summary>
    /// Interaction logic for HistoryOrderControl.xaml
    /// </summary>
    public partial class HistoryOrderControl : UserControl
    {
        public HistoryOrderControl()
        {
            InitializeComponent();
        }
    }
}
