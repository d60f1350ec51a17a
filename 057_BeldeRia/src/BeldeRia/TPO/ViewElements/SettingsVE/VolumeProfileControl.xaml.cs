/*
 * WPF user control code-behind that does nothing beyond loading its XAML layout in the
 * constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements.SettingsVE
{
    /// <summary>
    /// Логика взаимодействия для VolumeProfileControl.xaml
    /// </summary>
    public partial class VolumeProfileControl : UserControl
    {
        public VolumeProfileControl()
        {
            InitializeComponent();
        }
    }
}
