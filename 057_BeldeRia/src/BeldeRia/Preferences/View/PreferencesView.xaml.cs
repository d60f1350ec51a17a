/*
 * Dialog window whose constructor builds a PreferencesVM for the given job and tab index and hands
 * the window to WPFWindowState. Closing decides the outcome: OK sets a flag so OnClosing saves the
 * view model's settings with the window handle, and Cancel, Escape or any other close reverts
 * them. In both cases the view model is then disposed.
 */
using BeldeRia.Preferences.EnumsType;
using BeldeRia.Preferences.ViewModel;
using BrineLia.SimplesWPF;
using System;
using System.ComponentModel;
using System.Windows;

namespace BeldeRia.Preferences.View
{
    /// <summary>
    /// Interaction logic for PreferencesView.xaml
    /// </summary>
    public partial class PreferencesView : Window
    {

        EPreferencesJob _prefJob;
        int _tabIndex;

        public PreferencesVM VMContext { get { return DataContext as PreferencesVM; } }

        private IntPtr _handle = IntPtr.Zero;
        /// <summary>
        /// Caches the first non-zero handle; EnsureHandle creates the native window when it does
        /// not exist yet, so a handle is returned even before the window is shown.
        /// </summary>
        public IntPtr Handle
        {
            get
            {
                if (_handle != IntPtr.Zero)
                {
                    return _handle;
                }
                IntPtr save = new System.Windows.Interop.WindowInteropHelper(this).Handle;
                if (save != IntPtr.Zero)
                {
                    _handle = save;
                }
                else
                {
                    _handle = new System.Windows.Interop.WindowInteropHelper(this).EnsureHandle();
                }
                return _handle;
            }
        }

        public PreferencesView(EPreferencesJob prefJob, int tabIndex)
        {
            InitializeComponent();
            ButtonsHidder.CreateHidder(this);

            _prefJob = prefJob;
            _tabIndex = tabIndex;
            DataContext = new PreferencesVM(_prefJob, _tabIndex, new ComAutomationWrappers.ContainerWrapper());

            bool blockSavePosition = false;
            bool blockSaveSize = false;

            WPFWindowState.AppendState(this, PreferencesVM.RegMain, "wnd", true, blockSavePosition, blockSaveSize);
        }

        /// <summary>
        /// False by default, so any close not started by OK reverts the settings.
        /// </summary>
        bool _isContentSave = false;

        protected override void OnClosing(CancelEventArgs e)
        {
            if (VMContext != null)
            {
                if (_isContentSave)
                    VMContext.SaveSettings(Handle);
                else
                    VMContext.RevertSettings();

                VMContext.Dispose();
            }
            base.OnClosing(e);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown with ShowDialog, which runs OnClosing
            // with the flag already set.
            DialogResult = _isContentSave = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = _isContentSave = false;
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
                Cancel_Click(null, null);
            else if (e.Key == System.Windows.Input.Key.Return && !VMContext.HazErrors)
            {
                OK_Click(null, null);
            }
        }
    }
}
