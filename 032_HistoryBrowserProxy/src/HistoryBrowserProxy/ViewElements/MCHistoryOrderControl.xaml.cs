using System.Windows;
using System.Windows.Controls;

namespace HistoryBrowserProxy.ViewElements
{
    /// <summary>
    /// Окно отображения исторических событий
    /// </summary>
    public partial class MCHistoryOrderControl : UserControl
    {
        /// <summary>
        /// Создать окно
        /// </summary>
        public MCHistoryOrderControl()
        {
            // Builds the elements declared in this control's XAML markup.
            InitializeComponent();
        }
    }
}
