/*
 * Forwards WCF callback notifications to a wrapped IHBCallBack on a synchronization context taken
 * at construction, then runs the base HBCallBack handling. Each override passes its call through
 * Send, which waits until the wrapped callback has run. IsBreak combines both answers and prefers
 * true. Once Dispose clears the wrapped reference, calls only reach the base.
 */
using HistoryBrowserProxy.Model_COM;
using BrineLia;
using System;
using System.ServiceModel;
using System.Threading;
using System.Windows;

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// Multiple concurrency lets WCF dispatch callback calls on several threads at once, so each
    /// forwarder rereads the field inside the marshalled delegate.
    /// </summary>
    [CallbackBehavior(ConcurrencyMode=ConcurrencyMode.Multiple)]
    public class HBSafeCallBack : HBCallBack, IDisposable
    {
        private IHBCallBack HBCallBack { get; set; }
        private SynchronizationContext _syncContext { get; set; }

        public HBSafeCallBack(ref IHBCallBack hbCallBack)
        {
            HBCallBack = hbCallBack;
            // Captured once here; every forwarded call runs on this context.
            _syncContext = BaseViewModel.GetSynchronizationContext();
        }

        public override void Ping()
        {
            if (HBCallBack != null)
            {
                // Send blocks until the delegate has run, so the wrapped Ping finishes before
                // base.Ping.
                _syncContext.Send((object state) =>
                    {
                        // The local copy keeps a Dispose on another thread from nulling the field
                        // between the check and the call.
                        IHBCallBack callBack = HBCallBack;
                        if (callBack != null) callBack.Ping();
                    }
                    , null
                );
            }

            base.Ping();
        }

        public override void Showed(Int64 handle)
        {
            if (HBCallBack != null)
            {
                _syncContext.Send((object state) =>
                    {
                        IHBCallBack callBack = HBCallBack;
                        if (callBack != null) callBack.Showed(handle);
                    }
                    , null
                );
            }

            base.Showed(handle);
        }

        public override void Closed(Int64 handle)
        {
            if (HBCallBack != null)
            {
                _syncContext.Send((object state) =>
                    {
                        IHBCallBack callBack = HBCallBack;
                        if (callBack != null) callBack.Closed(handle);
                    }
                    , null
                );
            }

            base.Closed(handle);
        }

        public override bool IsBreak()
        {
            bool bRetVal = false;

            if (HBCallBack != null)
            {
                _syncContext.Send((object state) =>
                    {
                        IHBCallBack callBack = HBCallBack;
                        if (callBack != null) bRetVal = callBack.IsBreak();
                    }
                    , null
                );
            }

            // A true from the wrapped callback wins; base.IsBreak is asked only when that returned
            // false or no callback is set.
            if (false == bRetVal)
            {
                bRetVal = base.IsBreak();
            }

            return bRetVal;
        }

        public void Dispose()
        {
            try
            {
                // Release failures are swallowed so the field below is still cleared.
                COMUtils.ReleaseComRef(HBCallBack);
            }
            catch (Exception)
            {
            }
            HBCallBack = null;
        }
    }
}
