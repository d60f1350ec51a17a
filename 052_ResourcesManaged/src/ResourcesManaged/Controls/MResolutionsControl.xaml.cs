/*
 * Code-behind for a user control whose buttons take keyboard focus as soon as the mouse pointer
 * moves over them.
 */
namespace ResourcesManaged.Controls
{
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class MResolutionsControl : UserControl
    {
        public MResolutionsControl()
        {
            InitializeComponent();
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as UIElement)?.Focus();
        }
    }
}
