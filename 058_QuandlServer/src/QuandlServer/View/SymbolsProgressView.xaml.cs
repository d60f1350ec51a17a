using QuandlServer.ViewModel;
using System;
using System.ComponentModel;
using System.Windows;

namespace QuandlServer.View
{
    /// <summary>
    /// The window that shows the running symbol list downloads. The user can't close it while
    /// downloads run: the server allows it (IsCloseAvaible) when the last one ends.
    /// </summary>
    public partial class SymbolsProgressView : Window
    {
        public SymbolsProgressView()
        {
            InitializeComponent();
            Title = QuandlServer.Properties.Resources.ProgressTitle;
            DataContext = ViewContext;
        }

        public SymbolsProgressVM ViewContext { get; } = new SymbolsProgressVM();

        public bool IsCloseAvaible { get; set; }

        public bool IsClosed { get; private set; }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !IsCloseAvaible;
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            IsClosed = true;
        }
    }
}
