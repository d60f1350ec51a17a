using System.Windows;
using HistoryBrowserProxy.ViewElements;

namespace HistoryBrowserProxy.ViewElements
{
	/// <summary>
	/// Interaction logic for HistoryOrderSettingsControl.xaml
	/// </summary>
	public partial class HistoryOrderSettingsControl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="HistoryOrderSettingsControl"/> class.
		/// </summary>
		public HistoryOrderSettingsControl()
		{
			// Loads the XAML markup; the control defines no behavior of its own.
			InitializeComponent();
		}
		#endregion
	}
}
