/*
 * WPF user control whose layout comes entirely from its XAML markup, which the constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements.SettingsVE
{
    /// <summary>
    /// Interaction logic for IBRExtentionControl.xaml
    /// </summary>
    public partial class IBRExtentionControl : UserControl
    {
		public IBRExtentionControl() 
		{
			// Must run first in the constructor, or named XAML elements stay null.
			InitializeComponent();
		}
    }
}
