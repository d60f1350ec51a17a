/*
 * Window for the logout run. Closing it, including by Escape, goes through the view model, which
 * may ask the user and may cancel the close while work is still running.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

using LogoutManager.ViewModel;

namespace LogoutManager.View
{
    /// <summary>
    /// Логика взаимодействия для LogoutManagerView.xaml
    /// </summary>
    public partial class LogoutManagerView : Window
    {
        public LogoutManagerVM VMContext
        {
            get { return DataContext as LogoutManagerVM; }
        }

        public LogoutManagerView()
        {
            InitializeComponent();
            BrineLia.SimplesWPF.ButtonsHidder.CreateHidder(this);
        }

        /// <summary>
        /// If CheckCloseApp declines while the job is still running, the close is cancelled;
        /// otherwise the view model is disposed, which stops its loops.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if (this.VMContext != null)
            {
                if (!VMContext.CheckCloseApp(this, true))
                    if (VMContext.IsJob)
                        e.Cancel = true;

                if (!e.Cancel)  //Закрываемся
                    VMContext.Dispose();
            }

            base.OnClosing(e);
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
                this.Close();
        }
    }
}
