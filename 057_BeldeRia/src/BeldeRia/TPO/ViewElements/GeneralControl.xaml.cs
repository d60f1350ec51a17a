/*
 * Code-behind for a user control that only loads its XAML-defined content and has no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements
{
    /// <summary>
    /// Interaction logic for GeneralControl.xaml
    /// </summary>
    public partial class GeneralControl : UserControl
    {
        public GeneralControl()
        {
            InitializeComponent();
        }
    }
}
