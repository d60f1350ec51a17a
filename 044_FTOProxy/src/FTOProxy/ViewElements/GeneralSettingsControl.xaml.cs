/*
 * Code-behind for the general settings user control, doing nothing beyond loading its XAML-defined
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using FTOProxy.Helper;
using FTOProxy.Model;
using BrineLia;
using ComAutomationWrappers;

namespace FTOProxy.ViewElements
{
    public partial class GeneralSettingsControl : UserControl
    {
        public GeneralSettingsControl()
        {
            InitializeComponent();
        }
    }
}
