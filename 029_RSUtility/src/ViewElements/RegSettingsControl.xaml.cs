/*
 * Code-behind for the settings control. Its Cancel button first reverts pending edits through the
 * view model, when one is the DataContext, and then closes the window that hosts the control.
 */
using RSUtility.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace RSUtility.ViewElements
{
    /// <summary>
    /// Interaction logic for RegSettingsControl.xaml
    /// </summary>
    public partial class RegSettingsControl : UserControl
    {
        public RegSettingsControl()
        {
            InitializeComponent();
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            if (DataContext is RegSettingsVM)
            {
                (DataContext as RegSettingsVM).Cancel();
            }
            Window.GetWindow(this).Close();
        }
    }
}
