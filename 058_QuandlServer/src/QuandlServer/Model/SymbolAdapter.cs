/*
 * For one symbol, tracks pending history requests with their result callbacks and whether a live
 * subscription is open. Two IRequestsMonitoring views read that state. A history monitor reports
 * cancel once its request id is gone from the adapter, and a real-time monitor once the
 * subscription is closed. Both latch, so re-adding or reopening does not undo a cancel they have
 * reported. All list and flag access uses one static lock that every adapter shares.
 */
using QuandlServerProxy;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuandlServer.Model
{
    public class SymbolHTRequestMonitoring : QuandlServer.Interfaces.IRequestsMonitoring
    {
        private SymbolAdapter _symbol;
        private Int32 _requestID;
        private bool _isCancel = false;
        public SymbolHTRequestMonitoring(SymbolAdapter symbol, Int32 requestID)
        {
            _symbol = symbol;
            _requestID = requestID;
        }

        /// <summary>
        /// After the id first goes missing, through RemoveRef or Dispose, this returns true from
        /// then on without another lookup.
        /// </summary>
        public bool GetIsRequestCancel()
        {
            if (!_isCancel) _isCancel = _symbol.GetIsContainsRefHistory(_requestID) == null;
            return _isCancel;
        }
    }

    public class SymbolRTRequestMonitoring : QuandlServer.Interfaces.IRequestsMonitoring
    {
        private SymbolAdapter _symbol;
        private bool _isCancel = false;
        public SymbolRTRequestMonitoring(SymbolAdapter symbol)
        {
            _symbol = symbol;
        }

        public bool GetIsRequestCancel()
        {
            if (!_isCancel) _isCancel = !_symbol.GetIsSubscribdedStatus();
            return _isCancel;
        }
    }
    //****************************************************************************
    //****************************************************************************

    public class RequestSymbolHelper<T1, T2>
    {
        public T1 RequestData { get; set; }
        public T2 SinkCallback { get; set; }
        public RequestSymbolHelper(T1 requestData, T2 sinkCallback)
        {
            RequestData = requestData;
            SinkCallback = sinkCallback;
        }
    }

    public class SymbolAdapter : IDisposable
    {
        // атомная обработка апдатов, чтобы не сбивали друг-друга в многопоточности
        private static object syncObj = new object();
        private static object syncUpdate = new object();

        private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private volatile bool disposed = false;

        public QuandlServerProxy.SymbolInfoHelper SymbolInfo { get; private set; }

        public string Key { get { return SymbolInfo.Key; } }

        /// <summary>
        /// Установлен ли статус подписки на номинал. Если нет (конец операции)- то инструменты котировок не всегда успевают удалить
        /// подписку и продолжают получать обновления. В этом случае необходимо предусмотреть отмену обработки этих сообщений.
        /// </summary>
        bool _isOpen { get; set; }

        /// <summary>
        /// Each entry pairs a request with the callback that receives its results. Lookup by id
        /// expects each RequestID only once.
        /// </summary>
        private List<RequestSymbolHelper<HDataRequest, TOnResult>> _refHT = new List<RequestSymbolHelper<HDataRequest, TOnResult>>();

        public SymbolAdapter(QuandlServerProxy.SymbolInfoHelper symbolInfo)
        {
            SymbolInfo = symbolInfo;
        }

        public void SetSubscribeStatus(bool isOpen)
        {
            lock (syncObj) _isOpen = isOpen;
        }

        public bool GetIsSubscribdedStatus()
        {
            bool isOpen = false;
            lock (syncObj) isOpen = _isOpen;
            return isOpen;
        }

        /// <summary>
        /// Only an HDataRequest paired with a TOnResult is accepted; any other pair throws. Adding
        /// the same pair again is not rejected.
        /// </summary>
        public void AddRef<T1, T2>(T1 requestData, T2 sinkCallback)
        {
            lock (syncObj)
            {
                if (requestData is QuandlServerProxy.HDataRequest && sinkCallback is QuandlServerProxy.TOnResult)
                    _refHT.Add(new RequestSymbolHelper<HDataRequest, TOnResult>(requestData as QuandlServerProxy.HDataRequest, sinkCallback as QuandlServerProxy.TOnResult));
                else throw new Exception("Unknown incoming request data");
            }
        }

        /// <summary>
        /// Returns null when no entry has the id, and the history monitor treats that as
        /// cancellation. SingleOrDefault throws if more than one entry has the id.
        /// </summary>
        public RequestSymbolHelper<HDataRequest, TOnResult> GetIsContainsRefHistory(int mReqId)
        {
            RequestSymbolHelper<HDataRequest, TOnResult> findRef = null;
            lock (syncObj)
            {
                findRef = _refHT.SingleOrDefault(s => s.RequestData.RequestID == mReqId);
            }
            return findRef;
        }

        /// <summary>
        /// Removes at most one entry: the first whose id matches and whose callback is equal by ==.
        /// If none matches, nothing happens.
        /// </summary>
        public void RemoveRef<T1, T2>(T1 requestData, T2 sinkCallback)
        {
            lock (syncObj)
            {
                if (requestData is QuandlServerProxy.HDataRequest && sinkCallback is QuandlServerProxy.TOnResult)
                {
                    var reqData = requestData as QuandlServerProxy.HDataRequest;
                    var reqSink = sinkCallback as QuandlServerProxy.TOnResult;

                    var del = _refHT.FirstOrDefault(r => r.RequestData.RequestID == reqData.RequestID && r.SinkCallback == reqSink);
                    if (del != null) _refHT.Remove(del);
                }
                else throw new Exception("Unknown incoming request data");
            }
        }

        /// <summary>
        /// Swaps the two parts around the first underscore, so "EUR_USD" gives "USD_EUR". A symbol
        /// with no underscore throws IndexOutOfRangeException, and parts after a second underscore
        /// are dropped.
        /// </summary>
        private string InvertSymbol(string symbol)
        {
            var splitStr = symbol.Split('_');
            return string.Format("{0}_{1}", splitStr[1], splitStr[0]);
        }

        public override string ToString()
        {
            return SymbolInfo.ToString();
        }

        /// <summary>
        /// After the list is cleared, every history monitor for this adapter reports cancellation
        /// on its next check.
        /// </summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;

            lock (syncObj)
            {
                _refHT.Clear();
            }
        }
    }
}
