/*
 * Code-behind for a WPF user control whose constructor only loads its XAML; it holds no logic of
 * its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.TPO.ViewElements.SettingsVE
{
    /// <summary>
    /// Логика взаимодействия для MarketProfileControl.xaml
    /// </summary>
    public partial class MarketProfileControl : UserControl
    {
        public MarketProfileControl()
        {
            InitializeComponent();
        }
    }
}
