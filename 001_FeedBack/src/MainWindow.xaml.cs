/*
 * Restores the form's size, position and state from the settings on creation, closes the form when
 * its view model reports a sent report, and writes the restore bounds and state back on close.
 */
using FeedBack.Properties;
using System;
using System.Windows;

namespace FeedBack
{
    /// <summary>The feedback form; its size, place and state are kept in the settings.</summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            var s = Settings.Default;
            Width = s.FBW_Width;
            Height = s.FBW_Height;
            // Top and Left both 0 is read as no stored position, so the XAML's startup location
            // stays.
            if (s.FBW_Top != 0 || s.FBW_Left != 0)
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Top = s.FBW_Top;
                Left = s.FBW_Left;
            }
            WindowState state;
            // A stored Minimized state is skipped so the form never opens hidden.
            if (Enum.TryParse(s.FBW_WindowState, out state) && state != WindowState.Minimized)
                WindowState = state;
            ((FeedbackWindowViewModel)DataContext).Sent += (o, e) => Close();
        }

        protected override void OnClosed(EventArgs e)
        {
            var s = Settings.Default;
            s.FBW_WindowState = WindowState.ToString();
            // RestoreBounds keeps the normal-state size and place even when the window closes
            // maximized.
            s.FBW_Width = RestoreBounds.Width;
            s.FBW_Height = RestoreBounds.Height;
            s.FBW_Top = RestoreBounds.Top;
            s.FBW_Left = RestoreBounds.Left;
            s.Save();
            base.OnClosed(e);
        }

        public void BringToForeground()
        {
            if (WindowState == WindowState.Minimized)
                WindowState = WindowState.Normal;
            Activate();
            // Setting and then clearing Topmost lifts the window above others without leaving it
            // pinned.
            Topmost = true;
            Topmost = false;
            Focus();
        }
    }
}
