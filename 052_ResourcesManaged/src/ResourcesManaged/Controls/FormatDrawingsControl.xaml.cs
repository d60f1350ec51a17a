using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// Interaction logic for FormatDrawingsControl.xaml
    /// </summary>
    public partial class FormatDrawingsControl : UserControl
    {
        public ViewModel.FormatDrawingsVM VMContext => DataContext as ViewModel.FormatDrawingsVM;

        public FormatDrawingsControl()
        {
            InitializeComponent();
            FormatListSelection.Join(this, taskList);
        }

        /// <summary>
        /// A row's status box switches that drawing, with the selected drawings of the same status;
        /// the command takes this control (for the window handle) and the row's drawing.
        /// </summary>
        private void Status_Click(object sender, RoutedEventArgs e)
        {
            var box = sender as CheckBox;
            if (VMContext != null && box != null)
                VMContext.StatusCommand.Execute(new object[] { this, box.DataContext });
        }

        /// <summary>
        /// A double-click passes both this control, for the window handle, and the clicked row's
        /// item, so the format command targets that row and not the current selection.
        /// </summary>
        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (VMContext != null)
            {
                ListViewItem item = sender as ListViewItem;
                if (item != null)
                {
                    VMContext.FormatCommand.Execute(new[] { this, item.DataContext });
                }
            }
        }
    }
}
