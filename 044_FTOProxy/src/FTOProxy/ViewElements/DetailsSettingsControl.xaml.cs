/*
 * Code-behind for the details settings user control; it only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using FTOProxy.Helper;
using FTOProxy.Model;

namespace FTOProxy.ViewElements
{
    public partial class DetailsSettingsControl : UserControl
    {
        public DetailsSettingsControl()
        {
            InitializeComponent();
        }
    }
}
