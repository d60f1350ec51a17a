/*
 * Code-behind for a settings dialog. OK and Cancel set DialogResult, which closes a window shown
 * with ShowDialog, and the Enter and Escape keys call the same handlers. Closing disposes a
 * TradingSettingsAdapterVM data context before the base handler runs.
 */
using System.Windows;
using System.Windows.Input;
using BeldeRia.Preferences.Trading.ViewModel;

namespace BeldeRia.Preferences.Trading.View
{
    /// <summary>
    /// Interaction logic for TradingSettingsView.xaml
    /// </summary>
    public partial class TradingSettingsView : Window
    {
        public TradingSettingsView()
        {
            InitializeComponent();
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // The cast gives null for any other kind of data context, and that context is not
            // disposed.
            var dc = DataContext as TradingSettingsAdapterVM;
            if (dc != null)
            {
                dc.Dispose();
            }
            base.OnClosing(e);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The handlers do not use their arguments, so passing nulls works.
                Cancel_Click(null, null);
            }
            else if (e.Key == Key.Return)
            {
                OK_Click(null, null);
            }
        }
    }
}
