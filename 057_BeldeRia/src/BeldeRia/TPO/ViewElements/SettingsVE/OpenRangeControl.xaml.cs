/*
 * Code-behind for a user control whose only work is loading the content defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements.SettingsVE
{
    /// <summary>
    /// Interaction logic for OpenRangeControl.xaml
    /// </summary>
    public partial class OpenRangeControl : UserControl
    {
        public OpenRangeControl()
        {
            InitializeComponent();
        }
    }
}
