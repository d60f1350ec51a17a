/*
 * A payment-panel control that opens a URI with Process.Start. It does this whenever WebBrowserURI
 * changes to a non-blank value, and again from a button click. If starting the process throws, it
 * logs a trace error, copies the URI to the clipboard and shows a warning that contains the URI.
 * Switching IsAwaitAutorization rewrites DescriptionState from one of two resource messages,
 * formatted with the product name. The cancel command, its caption and IsJob are plain bindable
 * values for the XAML.
 */
using BeldeRia.Properties;
using ProductPathInfo;
using BrineLia;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

namespace BeldeRia.WELVIVIK.Autorization.ViewElements
{
    /// <summary>
    /// Логика взаимодействия для PayControl.xaml
    /// </summary>
    public partial class PayControl : UserControl
    {
        #region [WebBrowserURIProperty]

        /// <summary>
        /// Defaults to an empty string. The change callback fires only when the value actually
        /// changes, so assigning the same URI twice launches it only once.
        /// </summary>
        public static readonly DependencyProperty WebBrowserURIProperty =
            DependencyProperty.Register("WebBrowserURI", typeof(string), typeof(PayControl), new UIPropertyMetadata("", WebBrowserURIPropertyChanged));

        public String WebBrowserURI
        {
            get { return (string)GetValue(WebBrowserURIProperty); }
            set { SetValue(WebBrowserURIProperty, value); }
        }

        private static void WebBrowserURIPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PayControl pc = d as PayControl;
            if (pc != null)
            {
                // A null, empty or whitespace-only URI is stored but never launched.
                if (!String.IsNullOrWhiteSpace(pc.WebBrowserURI))
                {
                    // Both arguments are null here; Button_Click ignores them and reads
                    // WebBrowserURI directly.
                    pc.Button_Click(null, null);
                }
            }
        }

        #endregion

        public static readonly DependencyProperty DialogCancelCommandProperty =
            DependencyProperty.Register("DialogCancelCommand", typeof(ICommand), typeof(PayControl), new UIPropertyMetadata(null));

        public ICommand DialogCancelCommand
        {
            get { return (ICommand)GetValue(DialogCancelCommandProperty); }
            set { SetValue(DialogCancelCommandProperty, value); }
        }

        public static readonly DependencyProperty DialogCancelNameProperty =
            DependencyProperty.Register("DialogCancelName", typeof(String), typeof(PayControl), new UIPropertyMetadata(WELVIVIKResource.Cancel));

        public String DialogCancelName
        {
            get { return (string)GetValue(DialogCancelNameProperty); }
            set { SetValue(DialogCancelNameProperty, value); }
        }

        /// <summary>
        /// The default is the raw MsgPayAwaitNewLicense text, not yet passed through String.Format;
        /// the product name is inserted only after IsAwaitAutorization first changes.
        /// </summary>
        public static readonly DependencyProperty DescriptionStateProperty =
            DependencyProperty.Register("DescriptionState", typeof(String), typeof(PayControl), new UIPropertyMetadata(WELVIVIKResource.MsgPayAwaitNewLicense));

        public String DescriptionState
        {
            get { return (string)GetValue(DescriptionStateProperty); }
            set { SetValue(DescriptionStateProperty, value); }
        }

        public static readonly DependencyProperty IsAwaitAutorizationProperty =
            DependencyProperty.Register("IsAwaitAutorization", typeof(bool), typeof(PayControl), new UIPropertyMetadata(false, IsAwaitAutorizationPropertyChanged));

        public bool IsAwaitAutorization
        {
            get { return (bool)GetValue(IsAwaitAutorizationProperty); }
            set { SetValue(IsAwaitAutorizationProperty, value); }
        }

        private static void IsAwaitAutorizationPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PayControl pc = d as PayControl;
            if (pc != null)
            {
                // SetCurrentValue changes the value without replacing a binding or local value set
                // on DescriptionState, which SetValue would overwrite.
                pc.SetCurrentValue(DescriptionStateProperty, String.Format(pc.IsAwaitAutorization ? WELVIVIKResource.MsgPayAwaitAutorization : WELVIVIKResource.MsgPayAwaitNewLicense, ProductPathInfo.ProductPathInfo.ProductName));
            }
        }

        public static readonly DependencyProperty IsJobProperty =
            DependencyProperty.Register("IsJob", typeof(bool), typeof(PayControl), new UIPropertyMetadata(false));

        public bool IsJob
        {
            get { return (bool)GetValue(IsJobProperty); }
            set { SetValue(IsJobProperty, value); }
        }

        public PayControl()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Process p = new Process();
                // The whole URI is passed as the file name to start, with no separate arguments.
                p.StartInfo = new ProcessStartInfo(WebBrowserURI);
                p.Start();
            }
            catch (Exception ex)
            {
                // Every exception from creating or starting the process lands here. Because the
                // URI is copied to the clipboard, the user can still paste it by hand, and the
                // message box shows the same URI.
                Trace.TraceError(String.Format("Error start process argument \"{0}\"", ex.Message));
                ClipboardUtils.SetTextToClipboard(WebBrowserURI);
                MessageBox.Show(String.Format(WELVIVIKResource.MsgErrorStartUrl, WebBrowserURI), ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.OK);
            }
        }
    }
}
