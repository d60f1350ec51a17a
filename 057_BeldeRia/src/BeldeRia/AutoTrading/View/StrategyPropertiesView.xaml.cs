/*
 * A modal dialog for editing strategy properties, backed by a StrategyPropertiesDlgVM built from
 * the job type and tab index. The constructor also attaches window-state persistence under the
 * view model's registry key. OK and Cancel only set a save flag and DialogResult. OnClosing then
 * tells the view model to save or revert and disposes it. Escape cancels, and Return confirms only
 * when the view model reports no errors.
 */
using System.Windows.Media.Effects;
using BrineLia.SimplesWPF;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using BrineLia;
using BeldeRia.AutoTrading.ViewModel;
using BeldeRia.Preferences.EnumsType;

namespace BeldeRia.AutoTrading.View
{
    /// <summary>
    /// Interaction logic for StrategyPropertiesView.xaml
    /// </summary>
    public partial class StrategyPropertiesView : Window
    {
        /// <summary>
        /// This is null whenever DataContext is not a StrategyPropertiesDlgVM. OnClosing guards
        /// against that, but Window_KeyDown reads HazErrors without a check.
        /// </summary>
        public StrategyPropertiesDlgVM VMContext
        {
            get 
            {
                return DataContext as StrategyPropertiesDlgVM;
            }
        }

        private EStrategyProperties _typeJob;
        private int _tabIndex;

        /// <summary>
        /// Starts false, so every way of closing other than OK (title-bar close, Alt+F4, Escape)
        /// ends in RevertSettings.
        /// </summary>
        bool _isContentSave = false;

        public StrategyPropertiesView(EStrategyProperties typeJob, int tabIndex)
        {
            InitializeComponent();
            ButtonsHidder.CreateHidder(this);
            _typeJob = typeJob;
            _tabIndex = tabIndex;
            this.DataContext = new StrategyPropertiesDlgVM(_typeJob, _tabIndex, new ComAutomationWrappers.ContainerWrapper());
            bool restoreSize = false, is_report_controls_enable = false;
            WPFWindowState.AppendState(this, StrategyPropertiesDlgVM.RegMain, "wnd", true, restoreSize, is_report_controls_enable);
        }

        /// <summary>
        /// Saving or reverting happens here rather than in the button handlers, so that every close
        /// path goes through one decision. The view model is disposed after either branch.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            if (VMContext != null)
            {
                if (_isContentSave)
                {
                    VMContext.SaveSettings();
                }
                else
                {
                    VMContext.RevertSettings();
                }
                VMContext.Dispose();
            }
            base.OnClosing(e);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // The right-hand assignment runs first, so the flag is already true when setting
            // DialogResult closes the window and triggers OnClosing.
            this.DialogResult = _isContentSave = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = _isContentSave = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Both handlers ignore their arguments, so nulls are passed.
                Cancel_Click(null, null);
            }
            else if (e.Key == Key.Return)
            {
                /// Могут быть ошибки в контроллах, нельзя разрешать сохранять данные
                if (!VMContext.HazErrors)
                { 
                    OK_Click(null, null);
                }
            }
        }
    }
}
