/*
 * Tracks the selected strategy indices. A single-index request goes to the mediator's
 * SelectStrategy, while list requests are dropped. Update is the head of the refresh chain: after
 * clamping strategy indices it updates the symbol-list and signal-list selections, which in turn
 * update the symbol and signal selections, so one call here rechecks all of them.
 */
using System.Collections.Generic;
using PMAdapterInterface;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CurrentStrategies : Current<int>, ICurrentStrategiesEx
    {
        public CurrentStrategies(Environment _environment, DataMediator _host) : base(_environment, _host)
        {
        }
        public CurrentStrategies(Current<int> _from) : base(_from)
        {
        }

        protected sealed override void ChangeDMSelection(int _new)
        {
            selectionsHost.SelectStrategy(_new);
        }

        /// <summary>
        /// A multi-strategy request has no effect.
        /// </summary>
        protected sealed override void ChangeDMSelection(List<int> _new)
        {
        }

        protected override void ChangeSelection(List<int> _new)
        {
            this.selection = _new;
        }

        #region invariants
        /// <summary>
        /// With 2 strategies, [0,3,7] becomes [0,1], since out-of-range indices collapse into one
        /// last index. The strategy selection must be corrected first because the dependent
        /// selections are checked against the same count.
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
            environment.DataMediator.currentSymbolListObj.Update();
            environment.DataMediator.currentSignalListObj.Update();
        }
        #endregion
    }
}
