using System.Windows.Controls;

namespace BeldeRia.TPO.CAS.ViewElements
{
	/// <summary>
	/// Логика взаимодействия для CasControl.xaml
	/// </summary>
	public partial class CASControl : UserControl
	{
		/// <summary>
		/// Hosts an empty XAML user control.
		/// </summary>
		public CASControl()
		{
			InitializeComponent();
		}
	}
}
