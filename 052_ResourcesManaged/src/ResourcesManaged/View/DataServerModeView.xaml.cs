/*
 * Code-behind for a dialog window: it attaches a view model (a new one if none is passed), maps
 * Escape and Return to Cancel and OK, and disposes the view model when the window closes.
 */
namespace ResourcesManaged.View
{
    using ResourcesManaged.ViewModel;
    using BrineLia.SimplesWPF;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    public partial class DataServerModeView : Window
    {
        /// <summary>
        /// Chaining with null makes the other constructor create a default DataServerModeVM.
        /// </summary>
        public DataServerModeView()
            : this(null)
        {
        }

        public DataServerModeView(DataServerModeVM vm)
        {
            InitializeComponent();
            ButtonsHidder.CreateHidder(this);
            if (vm == null)
            {
                vm = new DataServerModeVM();
            }

            DataContext = vm;
        }

        public DataServerModeVM VMContext
        {
            get { return DataContext as DataServerModeVM; }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (VMContext != null)
            {
                // Dispose runs on every close, whichever button or key caused it.
                VMContext.Dispose();
            }

            base.OnClosing(e);
        }

        private void OK_Click(object sender, RoutedEventArgs e)
        {
            // In WPF, setting DialogResult closes a window shown with ShowDialog.
            DialogResult = true;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // The click handlers ignore their arguments, so nulls are passed.
                this.Cancel_Click(null, null);
            }
            else
            {
                if (e.Key == Key.Return)
                {
                    this.OK_Click(null, null);
                }
            }
        }
    }
}
