/*
 * Code-behind for a settings dialog bound to a Chart3DViewModel. It paints its background with the
 * system button-face colour and closes with a true result only when that view model is the
 * DataContext. It also refreshes a list box whenever its selection changes and forwards the add
 * button to the view model's AddORSFile.
 */
using System.Windows;
using System.Windows.Controls;
using BrineLia.SimplesWPF;

namespace ORV.Controls
{
    public partial class Chart3DSettingsWindow : Window
    {
        public Chart3DSettingsWindow()
        {
            InitializeComponent();
            BrineLia.SimplesWPF.ButtonsHidder.CreateHidder(this);
            Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(System.Drawing.SystemColors.ButtonFace.A, System.Drawing.SystemColors.ButtonFace.R, System.Drawing.SystemColors.ButtonFace.G, System.Drawing.SystemColors.ButtonFace.B));
        }


        private void Button_Click(object sender, RoutedEventArgs e)
        {

            Chart3DViewModel charter = this.DataContext as Chart3DViewModel;
            if (charter == null)
                return;
            // Setting DialogResult closes a window shown with ShowDialog; with any other
            // DataContext the dialog stays open.
            DialogResult = true;
        }

        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = sender as ListBox;
            if (list != null)
            {
                list.Items.Refresh();
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            Chart3DViewModel charter = this.DataContext as Chart3DViewModel;
            if (charter == null)
                return;
            charter.AddORSFile();
        }
    }
}
