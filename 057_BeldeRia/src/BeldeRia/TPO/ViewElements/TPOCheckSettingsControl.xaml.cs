/*
 * Code-behind for a WPF user control; the constructor loads the XAML markup and nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements
{
    /// <summary>
    /// Interaction logic for TPOCheckSettingsControl.xaml
    /// </summary>
    public partial class TPOCheckSettingsControl : UserControl
    {
        public TPOCheckSettingsControl()
        {
            InitializeComponent();
        }
    }
}
