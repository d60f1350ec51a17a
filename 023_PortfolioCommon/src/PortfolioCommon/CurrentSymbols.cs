/*
 * Tracks selected grid ranges, each tied to a strategy by ID. Single and multiple requests go to
 * the mediator's SelectSymbol and SelectSymbols. Update keeps ranges valid after strategies or
 * rows shrink: it moves an owner past the end to the last strategy, drops ranges starting past the
 * last row, and cuts the rest to fit. HasInfSymbols reports whether any selected range reaches
 * beyond column 0.
 */
using System;
using System.Collections.Generic;
using PMAdapterInterface;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CurrentSymbols : Current<GridRangeOwned>, ICurrentSymbolsEx
    {
        public CurrentSymbols(Environment _environment, DataMediator _host)
            : base(_environment, _host)
        {
        }

        public CurrentSymbols(Current<GridRangeOwned> _from)
            : base(_from)
        {
        }

        #region invariants
        /// <summary>
        /// With 3 strategies, a range owned by ID 5 is moved to ID 2, keeping its range, and then
        /// row-checked against strategy 2. With no strategies, every range is dropped.
        /// </summary>
        public void Update()
        {
            int size = this.portfolioManager.Strategies.Count;
            List<GridRangeOwned> r = new List<GridRangeOwned>();
            foreach (GridRangeOwned item in this.selection)
            {
                GridRangeOwned i = item.ID >= size ? new GridRangeOwned(size - 1, item.Range) : item;
                // The size > 0 test comes first, so UpdateRange never indexes Strategies with -1.
                if (size > 0 && UpdateRange(ref i))
                {
                    r.Add(i);
                }
            }
            this.selection = r;
        }

        /// <summary>
        /// With RowCount 5, rows 2..7 become 2..4 and the end column is kept, while a range
        /// starting at row 5 is dropped. Only rows are checked. ref lets the trimmed copy replace
        /// the caller's item.
        /// </summary>
        private bool UpdateRange(ref GridRangeOwned i)
        {
            int symbols4Strategie = this.portfolioManager.Strategies[i.ID].Grid.RowCount;
            if (i.Range.From.Row >= symbols4Strategie)
                return false;

            if (i.Range.To.Row >= symbols4Strategie)
                i = new GridRangeOwned(i.ID, new GridRange(i.Range.From, new GridRC(symbols4Strategie - 1, i.Range.To.Column)));

            return true;
        }
        #endregion

        protected sealed override void ChangeDMSelection(GridRangeOwned _new)
        {
            this.selectionsHost.SelectSymbol(_new);
        }

        protected sealed override void ChangeDMSelection(List<GridRangeOwned> _new)
        {
            this.selectionsHost.SelectSymbols(_new);
        }

        protected override void ChangeSelection(List<GridRangeOwned> _new)
        {
            this.selection = _new;
        }

        /// <summary>
        /// Returns true as soon as any range starts or ends in a column above 0. An empty
        /// selection, or ranges only in column 0, give false.
        /// </summary>
        public bool HasInfSymbols()
        {
            foreach (GridRangeOwned i in this.selection)
            {
                if (i.Range.From.Column > 0 || i.Range.To.Column > 0)
                    return true;
            }
            return false;
        }
    }
}
