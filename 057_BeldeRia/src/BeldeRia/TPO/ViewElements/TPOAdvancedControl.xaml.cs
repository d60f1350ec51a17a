/*
 * Code-behind for a XAML user control that loads its markup and reports fixed focus flags: always
 * first, never last.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements
{
    /// <summary>
    /// Interaction logic for TPOAdvancedControl.xaml
    /// </summary>
    public partial class TPOAdvancedControl : UserControl
    {
        public TPOAdvancedControl()
        {
            InitializeComponent();
        }

        public bool IsFocusLast { get { return false; } }
        public bool IsFocusFirst { get { return true; } }
    }
}
