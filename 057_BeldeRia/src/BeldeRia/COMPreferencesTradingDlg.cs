/*
 * Hosts the trading preferences WPF control in a COM-visible window host. GetView creates an
 * adapter view model, keeps it as context and binds the control to the adapter's inner view model.
 * Close saves through that adapter only when apply is 1, then returns the result of the base
 * close.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using ProductPathInfo;
using ResourcesManaged.Controls;
using WPFHosting;
using BeldeRia.Preferences.Trading.ViewModel;

namespace BeldeRia
{
    [ Guid("dff0b3c2-45be-47d1-bf7b-7b2873e2ecf3"),
        ProgId("BeldeRia.Preferences.Trading.COMPreferences.TradingDlg"),
        ClassInterface(ClassInterfaceType.AutoDual),
        ComVisible(true) ]
    public class COMPreferencesTradingDlg : CWPFHostControl
    {
        protected override System.Windows.Controls.Control GetView()
        {
            TradingSettingsAdapterVM tradingContext = new TradingSettingsAdapterVM();
            context = tradingContext;

            return new TradingSettingsControl() { DataContext = tradingContext.ViewModel };
        }

        public override int Close(int apply)
        {
            if (apply == 1) {
                TradingSettingsAdapterVM tradingContext = context as TradingSettingsAdapterVM;
                if(tradingContext != null) {
                    tradingContext.SaveSettings();
                }
            }
            return base.Close(apply);
        }
        
    }

}
