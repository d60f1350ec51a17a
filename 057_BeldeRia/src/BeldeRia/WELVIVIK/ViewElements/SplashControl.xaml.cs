/*
 * Code-behind for a splash control that exposes, as dependency properties for its XAML, a
 * description text and an IsProductNET flag. The description is empty by default. The flag's
 * default is computed once, at registration, from ProductPathInfo's product name using the same
 * lowercase .net check as CheckForUpdatesControl.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BeldeRia.WELVIVIK.ViewElements
{
    /// <summary>
    /// Interaction logic for SplashControl.xaml
    /// </summary>
    public partial class SplashControl : UserControl
    {
        public SplashControl()
        {
            InitializeComponent();
        }

        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(SplashControl), new UIPropertyMetadata(""));


        public bool IsProductNET
        {
            get { return (bool)GetValue(IsProductNETProperty); }
            set { SetValue(IsProductNETProperty, value); }
        }
        public static readonly DependencyProperty IsProductNETProperty =
            DependencyProperty.Register("IsProductNET", typeof(bool), typeof(SplashControl), new UIPropertyMetadata(ProductPathInfo.ProductPathInfo.ProductName.ToLowerInvariant().Contains(".net")));
    }
}
