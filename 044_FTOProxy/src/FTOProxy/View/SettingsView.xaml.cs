/*
 * Code-behind for the settings dialog. The constructor attaches ButtonsHidder and a WPFWindowState
 * entry named "SettingsWindow" under the shared registry path. OK sets DialogResult to true before
 * closing, while Cancel and Escape close without setting it, so ShowDialog then returns false.
 * GContextVM and DContextVM expose the DataContext as one settings view model or the other and
 * return null when it is the other type.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Win32;
using BrineLia;
using BrineLia.SimplesWPF;
using FTOProxy.ViewModel;
using FTOProxy.ViewModel.Settings;
using FTOProxy.Model;

namespace FTOProxy.View
{
    public partial class SettingsView
    {
        public GeneralSettingsVM GContextVM
        {
            get
            {
                return DataContext as GeneralSettingsVM;
            }
        }

        public DetailsSettingsVM DContextVM
        {
            get
            {
                return DataContext as DetailsSettingsVM;
            }
        }

        public SettingsView()
        {
            InitializeComponent();

            ButtonsHidder.CreateHidder(this);
            WPFWindowState.AppendState(this, FTOGlobalSettings.RegistryPath, "SettingsWindow", 
                true, false, false);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
