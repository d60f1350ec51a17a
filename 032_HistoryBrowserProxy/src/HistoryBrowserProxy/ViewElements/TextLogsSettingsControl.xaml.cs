/*
 * WPF code-behind for a settings control: pressing Return in the watermark text box runs the view
 * model's ApplySearchCommand, passing whether either Ctrl key is held.
 */
using HistoryBrowserProxy.ViewModel;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;

namespace HistoryBrowserProxy.ViewElements
{
    /// <summary>
    /// Логика взаимодействия для TextLogsSettingsControl.xaml
    /// </summary>
    public partial class TextLogsSettingsControl : UserControl
    {
        public TextLogsSettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This is null when DataContext is not a TextLogsVM, and the key handler then does
        /// nothing.
        /// </summary>
        TextLogsVM dContext => DataContext as TextLogsVM;

        /// <summary>
        /// Return true if Ctlr is down.
        /// </summary>
        public bool IsCtrlDown => Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);

        private void WatermarkTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.Key == Key.Return && dContext != null)
            {
                dContext.ApplySearchCommand.Execute(IsCtrlDown);
            }
        }
    }
}
