using System;
using System.Collections.Generic;
using PMAdapterInterface;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CurrentSignals : Current<SignalIdOwned>, ICurrentSignalsEx
    {
        public CurrentSignals(Environment _environment, DataMediator _host) : base(_environment, _host)
        {
        }

        public CurrentSignals(Current<SignalIdOwned> _from)
            : base(_from)
        {
        }

        protected sealed override void ChangeDMSelection(SignalIdOwned _new)
        {
            selectionsHost.SelectSignal(_new);
        }

        protected sealed override void ChangeDMSelection(List<SignalIdOwned> _new)
        {
            selectionsHost.SelectSignals(_new);
        }

        protected override void ChangeSelection(List<SignalIdOwned> _new)
        {
            this.selection = _new;
        }

        #region invariants
        /// <summary>
        /// Keeps the selection inside the data after strategies shrink. An owner index past the end
        /// moves to the last strategy; signals past that strategy's count, or with no Id, are
        /// dropped. With no strategies left, the selection is emptied.
        /// </summary>
        public void Update()
        {
            int size = this.portfolioManager.Strategies.Count;
            List<SignalIdOwned> r = new List<SignalIdOwned>();
            foreach (SignalIdOwned item in this.selection)
            {
                SignalIdOwned i = item.StrategyID >= size ? new SignalIdOwned(size - 1, item.Id) : item;
                if (size > 0 && UpdateRange(ref i))
                {
                    r.Add(i);
                }
            }
            this.selection = r;
        }

        private bool UpdateRange(ref SignalIdOwned i)
        {
            int? signalCount = i.Id;
            int n = this.portfolioManager.Strategies[i.StrategyID].Signals.Count;
            // A null Id makes the comparison false, so such items are dropped.
            return signalCount < n && signalCount != null;
        }
        #endregion
    }
}
