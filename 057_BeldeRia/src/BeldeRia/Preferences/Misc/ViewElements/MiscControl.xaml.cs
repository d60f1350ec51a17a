/*
 * Code-behind whose only logic is loading the control's XAML content in the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.Preferences.Misc.ViewElements
{
    /// <summary>
    /// Interaction logic for MiscControl.xaml
    /// </summary>
    public partial class MiscControl : UserControl
    {
        public MiscControl()
        {
            InitializeComponent();
        }
    }
}
