/*
 * Supports the start dialog for several instances. The template selector maps container, workspace
 * and chart-window tree items to their templates by resource key. The window closes on Escape,
 * hands a window handle to a StartATVM context, and refuses to close while a StartStopATVMBase
 * context reports that it cannot close.
 */
using ComAutomationWrappers.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using BrineLia.SimplesWPF;
using System;

namespace BeldeRia.StartStopMultiAT
{
	internal class TreeItemDataTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			FrameworkElement element = container as FrameworkElement;

			if (element != null && item != null)
			{
				if (item is TreeViewItemContainer)
					return element.FindResource("ContainerWraperTemplate") as DataTemplate;
				
				if (item is TreeViewItemWorkspace)
					return element.FindResource("WspWraperTemplate") as DataTemplate;

				if (item is TreeViewItemChartWindow)
					return element.FindResource("ChartWraperTemplate") as DataTemplate;
			}
			return null;
		}
	}

	/// <summary>
	/// Логика взаимодействия для StartATModalDialog.xaml
	/// </summary>
	public partial class StartATModalDialog : Window
	{
		public StartATModalDialog()
		{
			InitializeComponent();
			ButtonsHidder.CreateHidder(this);
		}

		private void Window_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				this.Close();
			}
		}

		public void SetHwnd(IntPtr _hWnd)
		{
			// The handle is stored only when the DataContext is a StartATVM. Otherwise it is
			// dropped.
			if (this.DataContext is StartATVM)
				(this.DataContext as StartATVM).Handle = _hWnd;
		}

		private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this.DataContext is StartStopATVMBase)
				e.Cancel = !(this.DataContext as StartStopATVMBase).CanClose;
		}
	}
}
