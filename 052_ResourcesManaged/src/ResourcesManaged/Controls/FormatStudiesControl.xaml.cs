/*
 * Code-behind for a user control whose DataContext is expected to be a FormatStudiesVM. After
 * building its markup it joins its taskList with FormatListSelection. Double-clicking a list row
 * runs the view model's FormatCommand with this control and that row's data.
 */
using System.Windows.Controls;

using ResourcesManaged.ViewModel;

namespace ResourcesManaged.Controls
{
    public partial class FormatStudiesControl : UserControl
    {
        public FormatStudiesVM VMContext
        {
            get
            {
                return this.DataContext as FormatStudiesVM;
            }
        }

        public FormatStudiesControl()
        {
            InitializeComponent();
            FormatListSelection.Join(this, taskList);
        }

        private void List_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (VMContext != null)
            {
                if (sender is ListViewItem li)
                {
                    VMContext.FormatCommand.Execute(new[] { this, li.DataContext });
                }
            }
        }
    }
}
