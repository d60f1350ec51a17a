/*
 * Code-behind for a WPF user control; its constructor only loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;
using BrineLia;

namespace FTOProxy.ViewElements
{
	/// <summary>
	/// Interaction logic for DataExportSettingsControl.xaml
	/// </summary>
	public partial class DataExportSettingsControl : UserControl
	{
		public DataExportSettingsControl()
		{
			InitializeComponent();
		}
	}
}
