/*
 * Code-behind for a modal settings dialog: OK or Return sets DialogResult to true, Cancel or
 * Escape sets it to false, and closing the window disposes its data context when that context is
 * an AutoTradingSettingsAdapterVM.
 */
using BeldeRia.AutoTrading.ViewModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace BeldeRia.AutoTrading.View {
    /// <summary>
    /// Interaction logic for AutoTradingSettingsView.xaml
    /// </summary>
    public partial class AutoTradingSettingsView {

        public AutoTradingSettingsView() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Disposal happens here, before base.OnClosing, so the view model is disposed on every
        /// close path, whether that is a button, a key or the title bar.
        /// </summary>
        protected override void OnClosing( CancelEventArgs e ) {
            AutoTradingSettingsAdapterVM    dc  = this.DataContext as AutoTradingSettingsAdapterVM;
            if( dc != null ) {
                dc.Dispose();
            }
            base.OnClosing( e );
        }

        // ------------- // ------------- // ------------- // ------------- // ------------- // ------------- // ------------- // ------------- // ------------- // ------------- 
        private void OK_Click( object sender, RoutedEventArgs e ) {
            AutoTradingSettingsAdapterVM    dc  = this.DataContext as AutoTradingSettingsAdapterVM;
            
            // Setting DialogResult on a window shown with ShowDialog also closes it, which then
            // runs OnClosing.
            this.DialogResult   = true;
        }
        private void Cancel_Click( object sender, RoutedEventArgs e ) {
            this.DialogResult   = false;
        }
        private void Window_KeyDown( object sender, KeyEventArgs e ) {
            if( e.Key == Key.Escape ) {
                // Null sender and args are passed because both click handlers ignore them.
                Cancel_Click( null, null );
            } else {
                if( e.Key == Key.Return ) {
                    OK_Click( null, null );
                }
            }
        }
    }
}
