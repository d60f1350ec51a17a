/*
 * Code-behind for a XAML user control; the constructor only loads its markup through
 * InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements.SettingsVE
{
    /// <summary>
    /// Interaction logic for PointOfControlControl.xaml
    /// </summary>
    public partial class PointOfControlControl : UserControl
    {
        public PointOfControlControl()
        {
            InitializeComponent();
        }
    }
}
