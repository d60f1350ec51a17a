/*
 * Tracks one strategy for the FTOManager singleton. It subscribes on construction and unsubscribes
 * itself once the manager reports that strategy removed or filled, or when it is disposed.
 * IsStrategyFilled becomes true in both report cases, so callers can poll it to learn that the
 * subscription has ended.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using StrategyOrdersMonitor.Interop;
using FTOProxy.Interface;
using FTOProxy.Helper;
using FTOProxy.Model;
using FTOProxy.Model.MCData;

namespace FTOProxy.Model
{
    public class ExportSubscriber : ISubscriber, IDisposable
    {
        private MCStrategy _strategy;

        public FTOManager Manager
        {
            get
            {
                return FTOManager.Instance;
            }
        }

        public bool IsStrategyFilled
        {
            get;
            private set;
        }

        public ExportSubscriber(MCStrategy strategy)
        {
            // A null strategy throws before any subscription is made.
            if (strategy == null)
            {
                throw new NullReferenceException("Strategy cannot be null");
            }

            _strategy = strategy;
            IsStrategyFilled = false;

            Manager.Subscribe(this, strategy);
        }

        /// <summary>
        /// Matching uses Equals, so any strategy that compares equal counts, not only the same
        /// instance; removal sets IsStrategyFilled just as a fill does.
        /// </summary>
        public void StrategyRemove(MCStrategy strategy)
        {
            if (Equals(_strategy, strategy))
            {
                IsStrategyFilled = true;
                Manager.UnSubscribe(this);
            }
        }

        public void StrategyRemove(MCStrategy[] strategies)
        {
            if (strategies.Contains(_strategy))
            {
                IsStrategyFilled = true;
                Manager.UnSubscribe(this);
            }
        }

        public void StrategyFilled(MCStrategy strategy)
        {
            if (Equals(_strategy, strategy))
            {
                IsStrategyFilled = true;
                Manager.UnSubscribe(this);
            }
        }

        public void Dispose()
        {
            Manager.UnSubscribe(this);
        }
    }
}
