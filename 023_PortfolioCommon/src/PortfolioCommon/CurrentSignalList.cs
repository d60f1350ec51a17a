/*
 * Tracks the selected signal-list indices, which are measured against the strategy count. A
 * single-index request goes to the mediator's SelectSignalList, while list requests are dropped.
 * Update clamps the stored indices after strategies shrink, then cascades to the current-signals
 * object so signal selections are checked against the new counts.
 */
using System.Collections.Generic;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CurrentSignalList : Current<int>, ICurrentSignalListEx
    {
        public CurrentSignalList(Environment _environment, DataMediator _host)
            : base(_environment, _host)
        {
        }
        public CurrentSignalList(Current<int> _from)
            : base(_from)
        {
        }

        protected sealed override void ChangeDMSelection(int _new)
        {
            selectionsHost.SelectSignalList(_new);
        }

        protected override void ChangeSelection(List<int> _new)
        {
            this.selection = _new;
        }

        #region invariants
        /// <summary>
        /// With 3 strategies, [1,4,5] becomes [1,2]. Out-of-range indices fold into one size - 1
        /// entry, and only that value is checked for repeats. With no strategies, every index
        /// becomes a single -1.
        /// </summary>
        public void Update()
        {
            int size = this.portfolioManager.Strategies.Count;
            List<int> r = new List<int>();
            foreach (int i in this.selection)
            {
				if (i >= size)
				{
					if (!r.Contains(size - 1))
						r.Add(size - 1);
				}
				else
				{
					r.Add(i);
				}
            }
            this.selection = r;
            environment.DataMediator.currentSignalsObj.Update();
        }
        #endregion  

        /// <summary>
        /// Multi-selection requests have no effect on the signal-list selection.
        /// </summary>
        protected sealed override void ChangeDMSelection(List<int> _new)
        {
        }
    }
}
