/*
 * Shows a modal settings-by-time window for one broker order and fills its view model on a worker
 * thread. Callers set the order ID (index 0) and, optionally, the view date (index 1) through
 * SetObjects before ShowModalDialog. The worker polls HBClient every 200 ms until the logs are
 * loaded or the window closes. It then fetches the settings data and initialises the view model.
 * The class is also the IHBCallBack handed to HBClient, and IsBreak reports the closed flag so the
 * client can stop early.
 */
using HistoryBrowserProxy.Model;
using HistoryBrowserProxy.Model.DataContractObjects;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model_COM;
using HistoryBrowserProxy.View;
using HistoryBrowserProxy.ViewModel;
using torlelio.interop;
using BrineLia;
using System;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Runtime.InteropServices;

namespace HistoryBrowserProxy
{
    [ComVisible(true)]
    [Guid("64165634-7d61-4749-8442-8a4a98978561")]
    [ProgId("HistoryBrowserProxy.COMHistorySettingsDlg")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class COMHistorySettingsDlg : IModalWpfDialog, IHBCallBack
    {
        /// <summary>
        /// This is set by the window's Closing handler on the UI thread and read by the worker and
        /// IsBreak. It is only ever set to true, so it stays set for the rest of the instance's
        /// life.
        /// </summary>
        private bool isClosed;

        private string BrokerOrderID { get; set; }

        private DateTime? DateView { get; set; }

        /// <summary>
        /// A fresh parameter object is built on each call, using the current order ID and this
        /// process's ID. Only the call type varies.
        /// </summary>
        private ShowParameters ShowParameters(TypeCall callType = TypeCall.Default)
        {
            return new ShowParameters()
            {
                OrderID = BrokerOrderID,
                OwnerProcessId = System.Diagnostics.Process.GetCurrentProcess().Id,
                ViewType = TypeView.Subscribtion,
                LogsPath = ProductPathInfo.ProductPathInfo.ProductLogPath,
                CallType = callType,
                EnviromentDataType = TypeEnviromentData.Codes,
            };
        }

        public void Ping()
        {
        }
        public void Showed(long handle)
        { }
        public void Closed(long handle)
        { }
        public bool IsBreak()
        {
            return isClosed;
        }

        #region COM Methods

        public void SetObjects(uint idx, object ppUnk)
        {
            switch (idx)
            {
                case 0:
                    BrokerOrderID = (string)ppUnk;
                    break;
                case 1:
                    // Unboxing to DateTime throws NullReferenceException for a null ppUnk and
                    // InvalidCastException for any other type.
                    DateView = (DateTime)ppUnk;
                    break;
                default: break;
            }
        }

        public void GetObjects(uint idx, out object ppUnk)
        {
            throw new NotSupportedException();
        }

        public Int64 ShowModalDialog(int _hWnd)
        {
            // The int handle is widened as is, so a negative value stays negative and counts as
            // "no owner" below.
            return ShowModalDialog((Int64)_hWnd);
        }

        public void Show(int _hWnd)
        {
            Show((Int64)_hWnd);
        }

        public Int64 ShowModalDialog(Int64 _hWnd) 
        { 
            // Nothing assigns result after this line, so the method always returns 0.
            Int64 result = 0;
            ShowParameters parameters = ShowParameters();

            var wnd = new SettingsFromTimeView()
            {
                ShowActivated = false,
                ShowInTaskbar = false,
            };

            wnd.Closing += (s, a) =>
            {
                isClosed = true;
            };

            // These parameters keep the default call type and are used for the data fetch. The
            // polling calls use FillChanged instead.
            var showParam = ShowParameters();

            // Only a positive handle becomes the owner. A zero or negative handle centres the
            // window on the screen.
            if (_hWnd > 0)
            {
                wnd.SetWindowOwner(new IntPtr(_hWnd), true);
                var state = ShowWindowState.Maximized;
                // The Maximized value set on the line before is always overwritten here by the
                // owner's actual placement.
                state = UIHelper.GetPlacement(new IntPtr(_hWnd)).showWindowState;
                if (state == ShowWindowState.Maximized)
                {
                    wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                }
                else
                {
                    wnd.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
            }
            else
            {
                wnd.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            var context = wnd.DataContextVM;

            // IsLoading is cleared only on the worker's success path. If the logs do not exist or
            // the window closes first, it stays true.
            context.IsLoading = true;

            var startThread = new Thread(() =>
                    {
                        var typeCall = TypeCall.FillChanged;

                        // DateView is copied into a local so it can be passed by ref.
                        // GetSettingsForTimeData may change the local, but the property itself is
                        // never updated.
                        DateTime? dateView = DateView;
                        
                        using (HBClient hbClient = new HBClient())
                        {
                            var state = hbClient.LogsState(ShowParameters(typeCall), this);
                            if(state.IsExist)
                            {
                                var loaded = state.IsLoaded;
                                // Polling stops as soon as the window closes, so no data is
                                // fetched for a window that is already gone.
                                while (!loaded && !isClosed)
                                {
                                    Thread.Sleep(200);
                                    state = hbClient.LogsState(ShowParameters(typeCall), this);
                                    loaded = state.IsLoaded;
                                }

                                if (!isClosed)
                                {
                                    var data = hbClient.GetSettingsForTimeData(showParam, ref dateView, this);
                                    // A null date becomes DateTime.MinValue, and null data is
                                    // passed as a null array. Each record is converted through
                                    // RecordData.GetRecordData.
                                    context.Init(dateView != null ? dateView.Value : DateTime.MinValue, data != null ? data.Select(r => RecordData.GetRecordData(r)).ToArray() : null, BrokerOrderID);
                                    context.IsLoading = false;
                                }
                            }
                        }
                    });
            
            startThread.Start();
            // ShowDialog blocks until the window closes. The worker may still be inside an
            // HBClient call after this returns.
            wnd.ShowDialog();

            return result; 
        }
        public void Show(Int64 _hWnd) { throw new NotSupportedException(); }
        public void Close(int result) { throw new NotSupportedException(); }
        public void DisposeObjects() { throw new NotSupportedException(); }

        #endregion
    }
}
