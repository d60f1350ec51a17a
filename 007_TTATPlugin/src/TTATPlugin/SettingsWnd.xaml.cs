using System;
using System.Windows;
using IxteTo;

namespace TTATPlugin
{
    /// <summary>
    /// The plug-in's settings window, shown modally over the host's window; the AT fields show only
    /// in AT mode.
    /// </summary>
    public partial class SettingsWnd : Window
    {
        private IntPtr m_hwnd;

        public SettingsWnd()
        {
            InitializeComponent();
            DataContextChanged += (s, e) =>
            {
                SettingsVM vm = DataContext as SettingsVM;
                AtPanel.Visibility = vm != null && vm.IsAT ? Visibility.Visible : Visibility.Collapsed;
            };
        }

        /// <summary>The window's own handle, the parent of the dialogs it opens.</summary>
        public void SetHwnd(IntPtr _hwnd) { m_hwnd = _hwnd; }

        private void OnMail(object sender, RoutedEventArgs e)
        {
            SettingsVM vm = DataContext as SettingsVM;
            if (vm != null && vm.MailSettingsDelegate != null)
                vm.MailSettingsDelegate(m_hwnd.ToInt32());
        }

        private void OnOK(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
