// Stand-in for the Xceed WPF toolkit's CheckComboBox (used by 038's schedule editor): a drop-down
// list, built on the WPF ComboBox.
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
	public class CheckComboBox : ComboBox
	{
	}
}
