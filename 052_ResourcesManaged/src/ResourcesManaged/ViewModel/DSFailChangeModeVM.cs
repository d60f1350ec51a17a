/*
 * View model for a data server mode-switch error dialog. Show opens a CustomMessageBox with an OK
 * button and an error icon, and hosts a DSFailChangeModeControl at the top as its custom view.
 * OpenUriCommand turns a numeric key into one of eight help links and opens it with Process.Start.
 */
namespace ResourcesManaged.ViewModel
{
    using ProductPathInfo;
    using ResourcesManaged.Controls;
    using ResourcesManaged.Properties;
    using BrineLia;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using WPFControls;

    public class DSFailChangeModeVM : BaseViewModel
    {
        /// <summary>
        /// Built once per instance from DataServerResource, so the link strings follow that class's
        /// Culture at construction time. Keys run from 1 to 8.
        /// </summary>
        private Dictionary<int, string> _mcHelpUri = new Dictionary<int, string> { 
            { 1, DataServerResource.URI_Workspaces }, 
            { 2, DataServerResource.URI_DOM }, 
            { 3, DataServerResource.URI_Scanner }, 
            { 4, DataServerResource.URI_ForexBoard }, 
            { 5, DataServerResource.URI_PaperTrader }, 
            { 6, DataServerResource.URI_Preferences }, 
            { 7, DataServerResource.URI_DisconnectTheSymbols }, 
            { 8, DataServerResource.URI_QuoteManager }
         };

        public DSFailChangeModeVM() : base(null)
        {
        }

        /// <summary>
        /// parentL and parentW are passed to CustomMessageBox as the owner, and both default to
        /// none. The message text is empty and the title is the product name.
        /// </summary>
        public static void Show(long parentL = 0L, Window parentW = null)
        {
            Brush commonBorderColor = Brushes.White;
            Thickness? titleMargin = new Thickness(0.0);
            Thickness? headMargin = new Thickness(18.0, 7.0, 8.0, 0.0);
            Thickness? cmbMargin = new Thickness(18.0, 0.0, 8.0, 8.0);
            CustomMessageBox.Show("", global::ProductPathInfo.ProductPathInfo.ProductName, CustomMessageBoxButtons.OK, CustomMessageBoxImage.Error, CustomMessageBoxResult.OK, parentW, parentL, CustomMessageBoxCustomViewPosition.Top, new DSFailChangeModeControl(), 0.0, 0.0, null, null, commonBorderColor, titleMargin, headMargin, cmbMargin, null, false);
        }

        public override void Dispose()
        {
        }

        public ICommand OpenUriCommand
        {
            get
            {
                // A new command is built on every get. The parameter is read through ToString, so
                // an int 3 and a string "3" both select URI_Scanner. A non-numeric or unmapped key
                // does nothing.
                return new BaseCommand(delegate (object iKey) {
                    int result = -1;
                    if (int.TryParse(iKey.ToString(), out result) && this._mcHelpUri.ContainsKey(result))
                    {
                        Process.Start(new ProcessStartInfo(this._mcHelpUri[result]));
                    }
                }, null);
            }
        }
    }
}
