/*
 * Builds a viewer window over fake results, shows it with zero size far off screen with no
 * activation or taskbar entry, and closes it at once. Any exception raised while building or
 * showing the window is written to the trace log instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Interop;

namespace ORV
{
    class FakeReport
    {
        public static void ShowFakeWnd()
        {
            Trace.TraceInformation("ShowReport: Fake window.");
            
            ORVViewModel viewModel;
            viewModel = ORVViewModel.FakeResults();
            viewModel.SelectedTab = 2;
            try
            {
                viewModel.IsFakeWnd = true;
                viewModel.SelectedTab = 0;
                ORVWindow orWindow = new ORVWindow(viewModel);
                orWindow.ShowActivated = true;
                // The minimum sizes are cleared first, because WPF would otherwise keep the window
                // at least as large as MinWidth and MinHeight, ignoring the zero Width and Height.
                orWindow.MinHeight = orWindow.MinWidth = 0;
                orWindow.Width = orWindow.Height = 0;
                orWindow.Top = orWindow.Left = -9999999;
                orWindow.ShowActivated = false;
                orWindow.ShowInTaskbar = false;
                orWindow.Show();
                orWindow.Close();
            }
            catch (Exception ex)
            {
                Trace.TraceError(string.Format("{0}\r{1}", ex.Message, ex.StackTrace));
            }
        }
    }
}
