using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torlelio.interop;

namespace BeldeRia
{
    /// <summary>The list of DummyPopupWnd: choosing a resolution reports its index to the host and closes the popup.</summary>
    public partial class DummyControl : UserControl
    {
        private readonly IWPFControlCallback _callback;

        public DummyControl(ref IWPFControlCallback callback)
        {
            InitializeComponent();
            _callback = callback;
        }

        /// <summary>A resolution was chosen: the popup then closes by itself, not on losing focus.</summary>
        public bool DummyChanged { get; private set; }

        private void Choose()
        {
            if (lstResolutions.SelectedIndex < 0)
                return;
            DummyChanged = true;
            _callback?.ProcessResult(lstResolutions.SelectedIndex);
            Window.GetWindow(this)?.Close();
        }

        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            Choose();
        }

        private void List_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
                Choose();
        }
    }
}
