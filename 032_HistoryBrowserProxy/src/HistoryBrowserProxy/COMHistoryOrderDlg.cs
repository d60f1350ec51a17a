/*
 * Hosts the order history WPF control inside a COM host. The host must call SetObjects with index
 * 0 first, because GetView builds the view model from the callback and order ID stored there.
 * Close always passes 0 to the base and reports 0. Dispose releases the callback's COM reference.
 */
using torlelio.interop;
using BrineLia;
using WPFHosting;
using System;

namespace HistoryBrowserProxy
{
    using HistoryBrowserProxy.ViewElements;
    using HistoryBrowserProxy.ViewModel;
    using System.Runtime.InteropServices;
    using System.Windows.Controls;

    [ComVisible(true)]
    [Guid("86354b55-cf12-4978-8839-1daaf884c0da")]
    [ProgId("HistoryBrowserProxy.COMHistoryOrderDlg")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMHistoryOrderDlg : CWPFHostControl, IDisposable
    {
        private string BrokerOrderID;
        private IWPFControlCallback WPFHostCallback;

        protected override Control GetView()
        {
            MCHistoryOrderVM orderVM = new MCHistoryOrderVM(BrokerOrderID, ref WPFHostCallback);
            // The view model is also kept in the base class's context field, alongside being the
            // control's DataContext.
            context = orderVM;
            return new MCHistoryOrderControl()
            {
                DataContext = orderVM,
            };
        }

        public override void SetObjects(uint index, object ppUnk)
        {
            switch (index) 
            {
                case 0:
                    WPFHostCallback = (IWPFControlCallback)ppUnk;
                    // The returned value is cast straight to string, so any other type throws
                    // InvalidCastException.
                    BrokerOrderID = (string)WPFHostCallback.GetAdditionalInfo(18);
                    break;

                default: break;
            }
            
        }

        public override int Close(int a)
        {
            base.Close(0);
            return 0;
        }

        public void Dispose()
        {
            COMUtils.ReleaseComRef(WPFHostCallback);
            WPFHostCallback = null;
        }
    }
}
