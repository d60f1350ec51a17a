/*
 * Code-behind for a settings user control that only loads the content defined in its XAML.
 */
using FTOProxy.Model.Settings;
using System.Windows.Controls;

namespace FTOProxy.ViewElements
{
    /// <summary>
    /// Interaction logic for SettingsControl.xaml
    /// </summary>
    public partial class SettingsControl : UserControl
    {
        public SettingsControl()
        {
            InitializeComponent();
        }
    }
}
