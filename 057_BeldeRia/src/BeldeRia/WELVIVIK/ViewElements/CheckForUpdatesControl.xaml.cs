/*
 * Code-behind for an update notice that exposes, as dependency properties for the XAML to bind,
 * the new version, its download and release-notes addresses, the running version and a product
 * flag. The running version and the flag are read from ProductPathInfo once, when the properties
 * are registered, and serve as their defaults. The button handlers hand an address to the shell to
 * open, or close the hosting window.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.WELVIVIK.ViewElements
{
    /// <summary>
    /// Interaction logic for CheckForUpdatesControl.xaml
    /// </summary>
    public partial class CheckForUpdatesControl : UserControl
    {
        public string NewVersion
        {
            get { return (string)GetValue(NewVersionProperty); }
            set { SetValue(NewVersionProperty, value); }
        }
        /// <summary>
        /// The defaults given at registration stay in effect until a binding or caller assigns a
        /// value.
        /// </summary>
        public static readonly DependencyProperty NewVersionProperty =
            DependencyProperty.Register("NewVersion", typeof(string), typeof(CheckForUpdatesControl), new UIPropertyMetadata("22.2.22222.222"));

        public string NewVersionUrl
        {
            get { return (string)GetValue(NewVersionUrlProperty); }
            set { SetValue(NewVersionUrlProperty, value); }
        }
        public static readonly DependencyProperty NewVersionUrlProperty =
            DependencyProperty.Register("NewVersionUrl", typeof(string), typeof(CheckForUpdatesControl), new UIPropertyMetadata("http://www.braravex.com/downloads/data/auth_dlg/braravex/update/x86/update.html"));

        public string CurrentVersion
        {
            get { return (string)GetValue(CurrentVersionProperty); }
            set { SetValue(CurrentVersionProperty, value); }
        }
        /// <summary>
        /// The default is taken from ProductPathInfo when the type is first initialised, so every
        /// instance starts with the same value.
        /// </summary>
        public static readonly DependencyProperty CurrentVersionProperty =
            DependencyProperty.Register("CurrentVersion", typeof(string), typeof(CheckForUpdatesControl), new UIPropertyMetadata(ProductPathInfo.ProductPathInfo.ProductVersion));

        public bool IsProductNET
        {
            get { return (bool)GetValue(IsProductNETProperty); }
            set { SetValue(IsProductNETProperty, value); }
        }
        /// <summary>
        /// True when ProductName, lowercased with the invariant culture, contains .net. It is
        /// evaluated once, at registration.
        /// </summary>
        public static readonly DependencyProperty IsProductNETProperty =
            DependencyProperty.Register("IsProductNET", typeof(bool), typeof(CheckForUpdatesControl), new UIPropertyMetadata(ProductPathInfo.ProductPathInfo.ProductName.ToLowerInvariant().Contains(".net")));

        public string WhatsNewVersionUrl
        {
            get { return (string)GetValue(NWhatsNewVersionUrlProperty); }
            set { SetValue(NWhatsNewVersionUrlProperty, value); }
        }
        public static readonly DependencyProperty NWhatsNewVersionUrlProperty =
            DependencyProperty.Register("WhatsNewVersionUrl", typeof(string), typeof(CheckForUpdatesControl), new UIPropertyMetadata("https://www.braravex.com/traders-blog/braravex-12-0-release-10/"));

        public CheckForUpdatesControl()
        {
            InitializeComponent();
        }

        private void DownloadButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process updateProcess = new System.Diagnostics.Process();
                // A ProcessStartInfo holding only an address relies on the shell opening it with
                // the associated program. Any exception from starting it is caught and ignored, so
                // the click then does nothing.
                updateProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(NewVersionUrl);
                updateProcess.Start();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Opens a mailto link in the default mail client. Any failure to start the process is
        /// swallowed, so the click then does nothing.
        /// </summary>
        private void SupportButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process supportProcess = new System.Diagnostics.Process();
                supportProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(@"mailto:support@braravex.com");
                supportProcess.Start();
            }
            catch (Exception) { }
        }

        private void ForumButton_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process forumProcess = new System.Diagnostics.Process();
            forumProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(@"http://www.braravex.com/discussion/");
            forumProcess.Start();
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // GetWindow returns null when the control is not hosted in a Window, and in that case
            // the click does nothing.
            var window = Window.GetWindow(this);
            if (window != null)
                window.Close();
        }

        private void WhatsNewButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process updateProcess = new System.Diagnostics.Process();
                // Uses the same shell-open pattern as the download button, but with
                // WhatsNewVersionUrl; exceptions are swallowed here too.
                updateProcess.StartInfo = new System.Diagnostics.ProcessStartInfo(WhatsNewVersionUrl);
                updateProcess.Start();
            }
            catch (Exception) { ; }
        }

    }
}
