/*
 * A user control in which a mouse-down on a stack panel closes the about dialog by running the
 * view model's cancel command.
 */
using System.Windows;
using System.Windows.Input;
using BrineLia;
using ProductPathInfo;
using System.Windows.Controls;

namespace BeldeRia.WELVIVIK.About.ViewElements
{
    /// <summary>
    /// Логика взаимодействия для AboutControl.xaml
    /// </summary>
    public partial class AboutControl : UserControl
    {
        public ViewModel.AboutVM VMContext
        {
            get { return DataContext as ViewModel.AboutVM; }
        }

        public AboutControl()
        {
            InitializeComponent();
        }

        private void StackPanel_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Passes the hosting window, the same kind of argument AboutView passes when Escape is
            // pressed.
            VMContext.DialogCancelCommand.Execute(Window.GetWindow(this));
        }
    }
}
