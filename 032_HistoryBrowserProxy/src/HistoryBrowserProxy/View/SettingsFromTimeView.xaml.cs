/*
 * Dialog window whose view model is created from XAML and initialized with a time and optional
 * records. After building its components, it hides its buttons through a helper and captures a
 * synchronization context. Escape closes the window.
 */
using System;
using System.Windows;
using System.Windows.Input;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.ViewModel;
using System.Threading;
using BrineLia;
using System.Collections.Generic;
using BrineLia.SimplesWPF;
using System.Windows.Interop;

namespace HistoryBrowserProxy.View
{
    public partial class SettingsFromTimeView : Window
    {
        /// <summary>
        /// Returns null when DataContext is not a SettingsFromTimeVM.
        /// </summary>
        public SettingsFromTimeVM DataContextVM { get { return DataContext as SettingsFromTimeVM; } }
        
        protected SynchronizationContext syncContext { get; set; }

        public SettingsFromTimeView() 
        { 
            Init(DateTime.Now);
        }

        public SettingsFromTimeView(DateTime timeSettings, IEnumerable<RecordData> records) 
        {
            Init(timeSettings, records);
        }

        private void Init(DateTime timeSettings, IEnumerable<RecordData> records = null)
        {
            InitializeComponent();

            ButtonsHidder.CreateHidder(this);
            
            syncContext = BaseViewModel.GetSynchronizationContext();

            // Assumes DataContext is already a SettingsFromTimeVM at this point; otherwise this
            // call is made on null and throws.
            DataContextVM.Init(timeSettings, records);
        }

        /// <summary>
        /// Disposes the view model only if it is a HistoryBrowserVM, passing this window's native
        /// handle as a number.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            var historyBrowserVM = DataContext as HistoryBrowserVM;
            if (historyBrowserVM != null)
            {
                historyBrowserVM.Dispose(new WindowInteropHelper(this).Handle.ToInt64());
            }

            base.OnClosing(e);
        }

        private void Window_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
