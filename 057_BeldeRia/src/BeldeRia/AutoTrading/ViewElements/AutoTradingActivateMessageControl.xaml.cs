/*
 * Code-behind for a user control whose hyperlink handler runs the hyperlink's command when Space
 * is pressed on it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BeldeRia.AutoTrading.ViewElements
{
	/// <summary>
	/// Interaction logic for AutoTradingActivateMessageControl.xaml
	/// </summary>
	public partial class AutoTradingActivateMessageControl : UserControl
	{
		public AutoTradingActivateMessageControl()
		{
			InitializeComponent();
		} //ctor

		private void Hyperlink_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			var hl = sender as Hyperlink;

			if (hl != null && e.Key == Key.Space) {
				// The command parameter is the window hosting this control, not the hyperlink.
				hl.Command.Execute(Window.GetWindow(this));
			}
		}
	}
}
