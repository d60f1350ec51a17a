/*
 * Code-behind for a modal directories dialog: OK or Return closes with DialogResult true, while
 * Cancel or Escape first calls OnCancel on the DirectoriesVM data context and then closes with
 * DialogResult false.
 */
using BeldeRia.Directories.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace BeldeRia.Directories.View {
    /// <summary>
    /// Interaction logic for MCDirectoriesWnd.xaml
    /// </summary>
    public partial class MCDirectoriesWnd {
        
        public MCDirectoriesWnd() {
            InitializeComponent();
        }

        private void OK_Click( object sender, RoutedEventArgs e ) {
            DialogResult    = true;
        }
        private void Cancel_Click( object sender, RoutedEventArgs e ) {
            var     dc  = this.DataContext as DirectoriesVM;
            // The view model is notified before DialogResult is set, because setting DialogResult
            // closes the window.
            dc.OnCancel();

            DialogResult    = false;
        }
        private void Window_KeyDown( object sender, KeyEventArgs e ) {
            if( e.Key == Key.Escape ) {
                // Escape goes through Cancel_Click, so OnCancel runs for the key as well as for
                // the button.
                Cancel_Click( null, null );
            } else {
                if( e.Key == Key.Return ) {
                    OK_Click( null, null );
                }
            }
        }
    }
}
