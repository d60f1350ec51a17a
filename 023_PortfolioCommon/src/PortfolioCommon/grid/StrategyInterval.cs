/*
 * Decides whether a selection of grid ranges spread over several strategies forms one consistent
 * block, and if so rewrites it as runs of whole rows. Each strategy grid gets a StrategyInterval,
 * which marks selected cells in a map and keeps a bounding box of every range merged into it.
 * RangesMerger merges each incoming range into its owner's interval and finds the first and last
 * strategies touched. It then checks that each touched interval selects whole rows or none within
 * its box, and that all of them share one column span. When these checks pass, CurrentSelection
 * becomes one range per run of consecutive selected rows; otherwise it stays the input selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PMAdapterInterface;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;


namespace PortfolioCommon.grid
{
    public class StrategyInterval
    {
        private PMAdapterInterface.GridRange m_range;
        private bool is_initialized;
        private PMAdapterInterface.portfolio.ISymbolsGrid m_grid;

        /// <summary>
        /// True for every cell covered by any merged range. It is sized from the grid at
        /// construction, so any later change to the grid's size is not reflected.
        /// </summary>
        private bool[,] m_select_map;

        /// <summary>
        /// Starts empty: bounds (-1,-1)-(-1,-1) and not initialized.
        /// </summary>
        public StrategyInterval(PMAdapterInterface.portfolio.ISymbolsGrid _grid)
        {
            InitSelectMap(_grid);
            this.Reset();
        }
        /// <summary>
        /// Marks the range's cells, then uses the range as the initial bounds.
        /// </summary>
        public StrategyInterval(PMAdapterInterface.GridRange range, PMAdapterInterface.portfolio.ISymbolsGrid _grid)
        {
            InitSelectMap(_grid);
            Initialize(current(range));
        }
        /// <summary>
        /// Cells are always marked. The bounds only grow to enclose both ranges, so they may
        /// include unmarked cells; for example (2,1)-(3,4) merged with (5,0)-(6,2) gives
        /// (2,0)-(6,4). IsCorossLineSelection later checks those gaps.
        /// </summary>
        public void Merge(PMAdapterInterface.GridRange other_range)
        {
            var c_range = current(other_range);
            if (is_initialized)
            {
                this.m_range.From = new PMAdapterInterface.GridRC(Math.Min(m_range.From.Row, c_range.From.Row), Math.Min(m_range.From.Column, c_range.From.Column));
                this.m_range.To = new PMAdapterInterface.GridRC(Math.Max(m_range.To.Row, c_range.To.Row), Math.Max(m_range.To.Column, c_range.To.Column));
            }
            else
            {
                this.Initialize(c_range);
            }
        }
        /// <summary>
        /// Returns a copy whose To has RowIsEnd and ColumnIsEnd resolved to the grid's last row and
        /// column. On a 10x5 grid, To (row 3, column end) becomes (3,4). As a side effect it marks
        /// every cell of the resolved range.
        /// </summary>
        private PMAdapterInterface.GridRange current(PMAdapterInterface.GridRange other_range)
        {
            PMAdapterInterface.GridRange c_range = new PMAdapterInterface.GridRange(other_range.From, other_range.To);
            int to_row;
            // Only To is resolved; From is used as given.
            if (!c_range.To.RowIsEnd)
                to_row = c_range.To.Row;
            else
                to_row = m_grid.RowCount - 1;

            int to_col;
            if (!c_range.To.ColumnIsEnd)
                to_col = c_range.To.Column;
            else
                to_col = m_grid.ColumnCount - 1;

            c_range.To = new PMAdapterInterface.GridRC(to_row, to_col);

            for (int r = c_range.From.Row; r <= c_range.To.Row; ++r)
                for (int c = c_range.From.Column; c <= c_range.To.Column; ++c)
                {
                    m_select_map[r, c] = true;
                }
            return c_range;
        }
        public PMAdapterInterface.GridRange MergedInterval
        {
            get
            {
                return m_range;
            }
        }
        public bool IsInitialized
        {
            get
            {
                return this.is_initialized;
            }
        }
        /// <summary>
        /// Both row checks compare the bounding box only, not the cell map.
        /// </summary>
        public bool IsFirstRowSelected
        {
            get { return this.m_range.From.Row == 0; }
        }
        public bool IsLastRowSelected
        {
            get { return this.m_range.To.Row == (m_grid.RowCount - 1); }
        }
        /// <summary>
        /// True only when every column of the bounding box is marked in this row; row_number must
        /// be inside the grid.
        /// </summary>
        public bool IsSelectedRow(int row_number)
        {
            for (int c = m_range.From.Column; c <= m_range.To.Column; ++c)
            {
                if (!m_select_map[row_number, c])
                    return false;
            }
            return true;
        }
        private bool IsNotSelectedRow(int row_number)
        {
            for (int c = m_range.From.Column; c <= m_range.To.Column; ++c)
            {
                if (m_select_map[row_number, c])
                    return false;
            }
            return true;
        
        }
        /// <summary>
        /// Each row of the bounding box must be either fully marked or fully unmarked across the
        /// box's columns, and the first column decides which test applies. Ranges (0,0)-(1,2) and
        /// (3,0)-(3,2) pass, because row 2 is entirely empty. Ranges (0,0)-(0,2) and (1,1)-(1,1)
        /// fail, because row 1 is only partly marked.
        /// </summary>
        public bool IsCorossLineSelection()
        {
            if (!this.IsInitialized) return false;

            for (int r = m_range.From.Row; r <= m_range.To.Row; ++r)
            {
                if (m_select_map[r, m_range.From.Column])
                {
                    if (!IsSelectedRow(r))
                        return false;
                }
                else
                {
                    if (!IsNotSelectedRow(r))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// -1 coordinates mark an interval with no range yet; MergedInterval returns them until the
        /// first Merge.
        /// </summary>
        private void Reset()
        {
            m_range.From = new PMAdapterInterface.GridRC(-1, -1);
            m_range.To = new PMAdapterInterface.GridRC(-1, -1);
            is_initialized = false;
        }
        private void Initialize(PMAdapterInterface.GridRange range)
        {
            // Setting is_initialized makes later Merge calls widen these bounds instead of
            // replacing them.
            m_range = new PMAdapterInterface.GridRange(range.From, range.To);
            is_initialized = true;
        }
        private void InitSelectMap(PMAdapterInterface.portfolio.ISymbolsGrid _grid)
        {
            m_grid = _grid;
            m_select_map = new bool[m_grid.RowCount, m_grid.ColumnCount];
        }
    }

    public class RangesMerger
    {
        private PMAdapterInterface.portfolio.IPortfolioStrategies m_strategies;
        /// <summary>
        /// Indexed like m_strategies; a GridRangeOwned.ID is used directly as the index into this
        /// list.
        /// </summary>
        private List<StrategyInterval> m_Intervals = new List<StrategyInterval>();
        /// <summary>
        /// Input selection, replaced by the rebuilt row runs when the merge succeeds.
        /// </summary>
        private PMAdapterInterface.environment.ICurrentSymbols m_ranges;

        /// <summary>
        /// Column span of the first touched interval, which every other touched interval must
        /// match.
        /// </summary>
        private int _from_col = -1;
        private int _to_col = -1;
        private bool m_is_merged = false;

        /// <summary>
        /// Builds the output selection. For each initialized interval, in strategy order, it scans
        /// the rows of the bounding box and emits one range per maximal run of selected rows,
        /// spanning the box's columns and owned by that strategy index. For example, a box over
        /// rows 0–5 with rows 0, 1, 4 and 5 selected yields rows 0–1 and 4–5.
        /// </summary>
        private class _ICurrentSelectionImpl : PMAdapterInterface.environment.ICurrentSymbols
        {
            private PMAdapterInterface.GridRange NewRange(int start_row, int end_row, StrategyInterval _interval)
            { 
               return new PMAdapterInterface.GridRange(new PMAdapterInterface.GridRC(start_row, _interval.MergedInterval.From.Column), new PMAdapterInterface.GridRC(end_row, _interval.MergedInterval.To.Column));
            }

            private List<PMAdapterInterface.GridRangeOwned> m_grid_ranges = new List<GridRangeOwned>(); 
            public _ICurrentSelectionImpl(List<StrategyInterval> _Intervals)
            { 
               for (int i = 0; i < _Intervals.Count; ++i)
                   if (_Intervals[i].IsInitialized)
                   {
                       // The run opens at the box's first row without a test. After a passing
                       // check that row is always fully selected, because it contains a marked
                       // cell. start_row = -1 later means no run is open.
                       int start_row=_Intervals[i].MergedInterval.From.Row, end_row= start_row;
                       for (int rw = _Intervals[i].MergedInterval.From.Row; rw <= _Intervals[i].MergedInterval.To.Row; ++rw)
                       {
                           if (_Intervals[i].IsSelectedRow(rw))
                           {
                               if (start_row < 0)
                               {
                                  start_row = rw; end_row = start_row;
                               }
                               else
                               {
                                  end_row = rw;
                               }
                           }
                           else
                           {
                               if(start_row >= 0)
                               {
                                  m_grid_ranges.Add(new PMAdapterInterface.GridRangeOwned(i, NewRange(start_row, end_row, _Intervals[i])));
                               }
                               start_row = -1;
                           }
                       }
                       // Closes a run that reaches the box's last row.
                       if (start_row >= 0)
                       {
                           m_grid_ranges.Add(new PMAdapterInterface.GridRangeOwned(i, NewRange(start_row, end_row, _Intervals[i])));
                       }
                   }
            }
            public int Count { get { return m_grid_ranges.Count; } }
            public PMAdapterInterface.GridRangeOwned this[int index] { get {return m_grid_ranges[index];} }
        }


        /// <summary>
        /// Order matters: intervals are created, ranges merged, the first and last touched
        /// strategies found, the shape validated, and only then is the selection rebuilt.
        /// </summary>
        public RangesMerger(PMAdapterInterface.environment.ICurrentSymbols _ranges, PMAdapterInterface.portfolio.IPortfolioManager _pm)
        {
           m_strategies = _pm.Strategies;
           m_ranges = _ranges;

           PrepareIntervals();
           int from = FirstInterval();
           int to = CheckStrategies(from);

           // Validation runs only when CheckStrategies found at least one range.
           if (this.m_is_merged) this.m_is_merged = Check_Intervals(from, to);
           if (this.m_is_merged)
           {
               this.m_ranges = new _ICurrentSelectionImpl(this.m_Intervals);
           }
        }

        public bool IsMerged { get { return this.m_is_merged; } }
        public PMAdapterInterface.environment.ICurrentSymbols CurrentSelection { get { return this.m_ranges; } }
        

        /// <summary>
        /// Merges every input range into its owner's interval and returns the smallest owner ID, or
        /// -1 for an empty selection.
        /// </summary>
        private int FirstInterval()
        {
            int _first_id = -1;
            for (int i = 0; i < this.m_ranges.Count; ++i)
            {
                PMAdapterInterface.GridRangeOwned _own = this.m_ranges[i];
                PMAdapterInterface.portfolio.IPortfolioStrategy _str =    this.m_strategies[_own.ID];
                PMAdapterInterface.portfolio.ISymbolsGrid _grid = _str.Grid;
                PMAdapterInterface.GridRange _range = _own.Range;

                if (0 == i)
                {
                    _first_id = _own.ID;
                }
                else
                {
                    _first_id = Math.Min(_first_id, _own.ID);
                }
                this.m_Intervals[_own.ID].Merge(_range);
            }

            return _first_id;
        }
        /// <summary>
        /// One interval per strategy, at the same index as the strategy.
        /// </summary>
        private void PrepareIntervals()
        {
            for (int i = 0; i < this.m_strategies.Count; ++i)
            {
                this.m_Intervals.Add(new StrategyInterval(this.m_strategies[i].Grid));
            }
        }
        /// <summary>
        /// Returns the highest index at or after from whose interval holds a range; ranges owned by
        /// 2 and 5 give from 2 and to 5. The merge flag is set exactly when from is not negative.
        /// </summary>
        private int CheckStrategies(int from)
        {
            int _to = from;
            if (from < 0)
            {
                this.m_is_merged = false;
            }
            else
            {
                this.m_is_merged = true;
                for (int i = from; (i < this.m_Intervals.Count) ; ++i)
                {
                    if (this.m_Intervals[i].IsInitialized)
                    {
                        _to = i;
                    }
                }
            }
            return _to;
        }
        /// <summary>
        /// The span must match exactly at both ends.
        /// </summary>
        private bool Check_Columns(PMAdapterInterface.GridRange range)
        {
            if (this._from_col != range.From.Column) return false;
            if (this._to_col != range.To.Column) return false;
            return true;
        }
        /// <summary>
        /// For a single strategy only the row shape is checked. Otherwise the first and last
        /// intervals, and every initialized one between them, must have the first interval's column
        /// span and pass the row check; strategies with no range are skipped. For example, columns
        /// 1–3 on strategy 2 against columns 1–4 on strategy 5 gives false.
        /// </summary>
        private bool Check_Intervals(int from, int to)
        {
            if (from == to)
            {
                return this.m_Intervals[from].IsCorossLineSelection();
            }
            else
            {
                this._from_col = this.m_Intervals[from].MergedInterval.From.Column;
                this._to_col = this.m_Intervals[from].MergedInterval.To.Column;
                if (!this.m_Intervals[from].IsCorossLineSelection()) return false;

                if (!this.Check_Columns(this.m_Intervals[to].MergedInterval)) return false;
                if (!this.m_Intervals[to].IsCorossLineSelection()) return false;

                for (int i = from + 1; i < to; ++i)
                {
                    if (this.m_Intervals[i].IsInitialized)
                    {
                        if (!this.Check_Columns(this.m_Intervals[i].MergedInterval)) return false;
                        if (!this.m_Intervals[i].IsCorossLineSelection()) return false;
                    }
                }
                return true;
            }
        }
    }
}
