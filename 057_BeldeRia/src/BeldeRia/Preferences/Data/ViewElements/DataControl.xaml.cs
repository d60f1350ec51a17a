/*
 * Code-behind for a user control that only loads its XAML content and adds no logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.Preferences.Data.ViewElements
{
    /// <summary>
    /// Interaction logic for DataControl.xaml
    /// </summary>
    public partial class DataControl : UserControl
    {
        public DataControl()
        {
            InitializeComponent();
        }
    }

}
