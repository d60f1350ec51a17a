/*
 * Code-behind whose only logic is loading the control's XAML content in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements.SettingsVE
{
    /// <summary>
    /// Interaction logic for IBRControl.xaml
    /// </summary>
    public partial class IBRControl : UserControl
    {
        public IBRControl()
        {
            InitializeComponent();
        }

        
    }
}
