/*
 * Code-behind for a list control that joins itself and its taskList through FormatListSelection
 * and, on a double-click of a row, runs the data context's format command for that row.
 */
namespace ResourcesManaged.Controls
{
    using ResourcesManaged.ViewModel;
    using BrineLia;
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for FormatInstrumentsControl.xaml
    /// </summary>
    public partial class FormatInstrumentsControl : UserControl
    {
        public FormatInstrumentsControl()
        {
            InitializeComponent();
            // This must follow InitializeComponent, because taskList is assigned only there.
            FormatListSelection.Join(this, taskList);
        }

        public FormatInstrumentsVM VMContext
        {
            get { return DataContext as FormatInstrumentsVM; }
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (VMContext != null)
            {
                // The command gets an object array rather than the bare item, so it can pick out
                // the control (for a window handle) and the data item by type.
                ListViewItem item = sender as ListViewItem;
                if (item != null)
                {
                    // передаем айтем вместе с контролом
                    VMContext.FormatCommand.Execute(
                        new object[]
                        {
                            this,
                            item.DataContext,
                        }
                        );
                }
            }
        }
    }
}
