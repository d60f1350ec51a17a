namespace DormeMex.Controls
{
    using System.Windows.Controls;
    using System.Windows.Data;
    using DormeMex.ViewModel;

    /// <summary>The preferences window's page: lists the columns of its AppearanceVM.</summary>
    public class AppearanceControl : UserControl
    {
        public AppearanceControl()
        {
            DataContext = new AppearanceVM();
            ItemsControl columns = new ItemsControl { DisplayMemberPath = "Name" };
            columns.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Columns"));
            Content = columns;
        }
    }
}
