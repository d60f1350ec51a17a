/*
 * A license-limit window that the caller shows and then reads ExitResult from. The constructor
 * sets the owner and title, and isStartMC picks which text and whether the license-manager button
 * is shown. Each button, the hyperlink and Escape store a distinct ExitResultType and then close
 * the window.
 */
namespace BeldeRia.WELVIVIK.Autorization.View {
    using BrineLia;
    using BrineLia.SimplesWPF;
    using ProductPathInfo;
    using System.Windows;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for LicExceededView.xaml
    /// </summary>
    public partial class LicExceededView {
        /// <summary>
        /// Closing from the title bar sets nothing, so ExitResult keeps the default value of
        /// ExitResultType.
        /// </summary>
        public ExitResultType ExitResult;
        
        public LicExceededView( Window owner, bool isStartMC ) {
            this.InitializeComponent();

            ButtonsHidder.CreateHidder( this );
            UIHelper.SetWindowOwner( this, owner, true );

            Title                                       = ProductPathInfo.ProductName;

            // With isStartMC true, the license-manager button and the txtStartMC text are shown
            // and txtMC is hidden. With false, the reverse applies.
            if( isStartMC ) {
                btnLicenseManager.Visibility            = Visibility.Visible;
                txtStartMC.Visibility                   = Visibility.Visible;
                txtMC.Visibility                        = Visibility.Collapsed;
            }else {
                btnLicenseManager.Visibility            = Visibility.Collapsed;
                txtStartMC.Visibility                   = Visibility.Collapsed;
                txtMC.Visibility                        = Visibility.Visible;
            }
        }

        private void Window_KeyDown( object sender, KeyEventArgs e ) {
            // Escape gives the same result as the Cancel button and is marked handled so it goes
            // no further.
            if( e.Key == Key.Escape ) {
                this.ExitResult     = ExitResultType.Cancel;
                e.Handled           = true;
                this.Close();
            }
        }

        private void btnLicenseManager_Click( object sender, RoutedEventArgs e ) {
            this.ExitResult     = ExitResultType.LicenseManager;
            this.Close();
        }

        private void btnTerminateOtherSession_Click( object sender, RoutedEventArgs e ) {
            this.ExitResult     = ExitResultType.Terminate;
            this.Close();
        }

        private void BtnCancel_Click( object sender, RoutedEventArgs e ) {
            this.ExitResult     = ExitResultType.Cancel;
            this.Close();
        }

        private void hrpLicense_Click( object sender, RoutedEventArgs e ) {
            // The hyperlink reports LicenseManagerPay, which differs from the LicenseManager
            // button's result.
            this.ExitResult     = ExitResultType.LicenseManagerPay;
            this.Close();
        }
    }
}
