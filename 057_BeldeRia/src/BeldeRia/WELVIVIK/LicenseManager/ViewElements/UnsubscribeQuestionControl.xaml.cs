/*
 * Control code-behind whose button reads the "txturl" resource as a string and starts a process
 * with it as the file name. FindResource throws if the key cannot be found.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

namespace BeldeRia.WELVIVIK.LicenseManager.ViewElements
{
    /// <summary>
    /// Interaction logic for UnsubscribeQuestionControl.xaml
    /// </summary>
    public partial class UnsubscribeQuestionControl : UserControl
    {
        public UnsubscribeQuestionControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var txturl = this.FindResource("txturl").ToString();
            var p1 = new Process();
            p1.StartInfo = new ProcessStartInfo(txturl);
            p1.Start();
        }
    }
}
