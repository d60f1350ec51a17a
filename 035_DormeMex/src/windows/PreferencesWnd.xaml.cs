/*
 * A preferences dialog whose appearance settings are saved on closing when the dialog result is
 * true, and reverted on any other close.
 */
using System.Windows;
using DormeMex.Properties;
using ProductPathInfo;
using WPFControls;

namespace DormeMex.windows
{
	using System.ComponentModel;
	using DormeMex.ViewModel;
	using BrineLia.SimplesWPF;

	public partial class PreferencesWnd : Window
	{
		/// <summary>
		/// Yields null when the control's DataContext is not an AppearanceVM.
		/// </summary>
		public AppearanceVM Appearance => appearanceControl.DataContext as AppearanceVM;

		public PreferencesWnd()
		{
			InitializeComponent();
			ButtonsHidder.CreateHidder(this);
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			// Closing from the title bar leaves DialogResult null, so that path also reverts.
			if (DialogResult.HasValue && DialogResult.Value)
				Appearance.ApplyAndSave();
			else
				Appearance.Revert();
			base.OnClosing(e);
		}

		private void OK_Click(object sender, RoutedEventArgs e)
		{
			// On a window shown with ShowDialog, setting DialogResult closes it and runs
			// OnClosing.
			DialogResult = true;
		}

		private void Cancel_Click(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void Reset_Click(object sender, RoutedEventArgs e)
		{
			if (CustomMessageBox.Show(Properties.Resources.MsgResetToDefault, ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.YesNo, CustomMessageBoxImage.Question, CustomMessageBoxResult.Yes, this) == CustomMessageBoxResult.Yes)
			{
				// Only the view model is reset here; saving still waits for OK.
				Appearance.InitToDefault();

			}
		}
	}
}
