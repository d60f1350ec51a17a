/*
 * Code-behind for the settings dialog, which needs a SettingsVM set as DataContext before the
 * window gets its native handle. Once the handle exists, it sizes five grid columns from the view
 * model's stored widths. On closing, it copies the current widths back and disposes the view model
 * so that they are written to the registry. OK and Cancel only set the dialog result and close the
 * window.
 */
using System.Windows;
using System.Windows.Controls;

using QuandlDataFeed.ViewModel;

using QuandlDataFeed.Properties;
using BrineLia.SimplesWPF;

namespace QuandlDataFeed.View
{
    /// <summary>
    /// Interaction logic for SettingsView.xaml
    /// </summary>
    public partial class SettingsView : Window
    {
        /// <summary>
        /// Null when DataContext is unset or is not a SettingsVM; the overrides below use it
        /// without checking.
        /// </summary>
        public SettingsVM VMContext
        {
            get
            {
                return DataContext as SettingsVM;
            }
        }

        public SettingsView()
        {
            InitializeComponent();

            ButtonsHidder.CreateHidder(this);
            WPFWindowState.AppendState(
                this,
                QuandlDataFeed.Properties.Resources.RegMain,
                "wnd");
        }

        /// <summary>
        /// Runs once the window has its handle, after XAML loading and DataContext assignment, so
        /// the widths the view model reads lazily from the registry are applied before the grid is
        /// shown.
        /// </summary>
        protected override void OnSourceInitialized(System.EventArgs e)
        {
            base.OnSourceInitialized(e);

            colExchange.Width = VMContext.ExchangeWidth;
            colCategory.Width = VMContext.CategoryWidth;
            colPriceScale.Width = VMContext.PriceScaleWidth;
            colPointValue.Width = VMContext.PointValueWidth;
            colMinMovement.Width = VMContext.MinMovementWidth;
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Width.Value is cast to int, which drops fractions: a dragged width of 120.7 is kept
            // as 120. All widths must be copied before Dispose, because Dispose saves whatever the
            // view model holds at that moment.
            VMContext.ExchangeWidth = (int)colExchange.Width.Value;
            VMContext.CategoryWidth = (int)colCategory.Width.Value;
            VMContext.PriceScaleWidth = (int)colPriceScale.Width.Value;
            VMContext.PointValueWidth = (int)colPointValue.Width.Value;
            VMContext.MinMovementWidth = (int)colMinMovement.Width.Value;
            VMContext.Dispose();

            base.OnClosing(e);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult hands the outcome to the ShowDialog caller; WPF allows this
            // only on a window opened with ShowDialog.
            DialogResult = true;
            Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }
    }
}
