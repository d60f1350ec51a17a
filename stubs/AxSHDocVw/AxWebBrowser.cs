// Stand-in for AxSHDocVw.AxWebBrowser (the ActiveX browser wrapper): a control that keeps the last
// address it was sent to and shows it through the WinForms WebBrowser where the runtime has one.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxSHDocVw
{
    public class AxWebBrowser : Control, ISupportInitialize
    {
        private WebBrowser _browser;

        public string LocationURL { get; private set; }

        public void Navigate2(ref object URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
        {
            LocationURL = Convert.ToString(URL);
            try
            {
                if (_browser == null)
                {
                    _browser = new WebBrowser { Dock = DockStyle.Fill };
                    Controls.Add(_browser);
                }
                _browser.Navigate(LocationURL);
            }
            catch (Exception ex)
            {
                // No browser engine in this runtime: the address is kept and shown as text.
                Text = LocationURL + Environment.NewLine + ex.Message;
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
