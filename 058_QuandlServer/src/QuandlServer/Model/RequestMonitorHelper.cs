/*
 * Adapts a delegate to IRequestsMonitoring so that a plain cancel check can be passed as a
 * monitor. The delegate is required, and it is called on every query.
 */
using QuandlServer.Interfaces;
using System;

namespace QuandlServer.Model
{
    public class RequestMonitorHelper : IRequestsMonitoring
    {
        private Func<bool> _funk;

        public RequestMonitorHelper(Func<bool> funkMonitor)
        {
            if (funkMonitor == null) throw new ArgumentNullException("Funktion monitoring cannot be NULL!");
            _funk = funkMonitor;
        }

        public bool GetIsRequestCancel()
        {
            return _funk();
        }
    }
}
