using System.Linq;
using System.Windows;
using HistoryLoaderLib;

namespace HistoryLoaderDialogs.Windows
{
    /// <summary>
    /// The edit-task window's instrument picker: the storage's instruments that the task doesn't
    /// load yet; OK adds the selected ones to the task.
    /// </summary>
    public partial class SymbolPickerWnd : Window
    {
        public SymbolPickerWnd(object owner)
        {
            InitializeComponent();
            BrineLia.UIHelper.SetWindowOwner(this, owner);
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            ((HlEditTaskModelView)DataContext).AddSymbols(symbolList.SelectedItems.OfType<SymbolInfo>().ToArray());
            DialogResult = true;
        }
    }
}
