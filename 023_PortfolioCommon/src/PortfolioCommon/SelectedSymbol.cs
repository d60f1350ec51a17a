/*
 * Snapshots selected cells of strategy symbol grids as editable SelectedSymbol records and writes
 * them back. The first SelectedSymbolsWrap constructor expands every selected range into single
 * cells, row by row, and then sorts them by row and column. The second constructor adopts a
 * caller's list as it is. Callers may change each record's Symbol, drop empty ones with
 * EraseEmptySymbols, and call Apply to store every remaining record into its strategy's grid at
 * the same row and column.
 */
using PMAdapterInterface;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using System;
using System.Collections.Generic;

namespace PortfolioCommon
{
    /// <summary>
    /// One grid cell: its strategy index, row, column and the instrument there; only Symbol can
    /// change after construction.
    /// </summary>
    public class SelectedSymbol
    {
        private int m_row;
        private int m_col;

        private int        m_StrategyID;
        private Instrument m_Symbol;

        public SelectedSymbol( int strategyID, int row, int col, Instrument symbol )
        {
            m_StrategyID = strategyID;
            m_row         = row;
            m_col         = col;
            m_Symbol      = symbol;
        }

        public int        StrategyID { get { return m_StrategyID;} }
        public int        Row        { get { return m_row;        } }
        public int        Col        { get { return m_col;        } }
        public Instrument Symbol     { get { return m_Symbol;     } set{m_Symbol = value;} }
    }

    public class SelectedSymbolsWrap
    {
        IPortfolioStrategies m_strategies;
        List<SelectedSymbol> m_current_selection = new List<SelectedSymbol>();

        public SelectedSymbolsWrap( ICurrentSymbols _symbols, IPortfolioManager _pm )
        {
            m_strategies = _pm.Strategies;
            for(int i = 0; i < _symbols.Count; i++) {
                // owned.ID indexes the strategies collection, and the same ID is stored in every
                // extracted record so that Apply finds the grid again.
                GridRangeOwned owned = _symbols[i];
                
                ISymbolsGrid grid = m_strategies[ owned.ID ].Grid;
                GridRange    range = owned.Range;
                
                extract_range( owned.ID, grid, range );
            }
            
            // Sorting ignores StrategyID, so cells from different strategies at the same position
            // compare equal; their relative order is not guaranteed because List.Sort is unstable.
            sort_selection();
        }

        public SelectedSymbolsWrap( IPortfolioManager _pm, List<SelectedSymbol> symbol_list )
        {
            m_strategies = _pm.Strategies;
            // The list is taken by reference and left unsorted, so later changes through
            // SelectedSymbols or EraseEmptySymbols affect the caller's list too.
            m_current_selection = symbol_list;
        }
        
        public List<SelectedSymbol> SelectedSymbols { get { return m_current_selection; } set{ m_current_selection = value;} }
        
        
        public void Apply()
        {
            foreach ( SelectedSymbol selSymb in m_current_selection )
            {   // inplace modification
                ISymbolsGrid grid = m_strategies[ selSymb.StrategyID ].Grid;
                // Every record is written back, whether or not its Symbol was changed.
                grid.Symbols[ selSymb.Row, selSymb.Col ] = selSymb.Symbol;
            }
        }

        public void EraseEmptySymbols()
        {
            int i = 0;
            // The index advances only when an item is kept, so adjacent empties are all removed:
            // for [A, empty, empty, B], i stays at 1 through two removals, leaving [A, B].
            while ( i < m_current_selection.Count )
            {
                Instrument symb = m_current_selection[i].Symbol;
                if ( symb.Empty )
                    m_current_selection.RemoveAt( i );
                else
                    i++;
            }
            
            foreach ( SelectedSymbol selSymb in m_current_selection )
            {
                if ( selSymb.Symbol.Empty )
                    m_current_selection.Remove( selSymb );
            }
        }

        #region comparer & sorter
        /// <summary>
        /// Orders by Row, then by Col: (1,5) precedes (2,0), and (2,0) precedes (2,3).
        /// </summary>
        private static int compare_items_by_cell( SelectedSymbol left, SelectedSymbol right )
        {
            if ( left.Row < right.Row )
                return -1;
            if ( left.Row > right.Row )
                return 1;
            if ( left.Col < right.Col )
                return -1;
            if ( left.Col > right.Col )
                return 1;
            return 0;
        }

        private void sort_selection()
        {
            m_current_selection.Sort( compare_items_by_cell );
        }
        #endregion

        void extract_range( int strategyID, ISymbolsGrid _grid, GridRange _range )
        {
            // To is inclusive, hence the + 1: From (1,2) to (2,3) gives endRow 3 and endCol 4 and
            // adds (1,2), (1,3), (2,2) and (2,3); a range with To before From adds nothing.
            int startRow = _range.From.Row;
            int startCol = _range.From.Column;
            int endRow   = _range.To.Row    + 1;
            int endCol   = _range.To.Column + 1;

            for(int rowIdx = startRow; rowIdx < endRow; rowIdx++)
                for(int colIdx = startCol; colIdx < endCol; colIdx++)
                    m_current_selection.Add( new SelectedSymbol( strategyID, rowIdx, colIdx, _grid.Symbols[ rowIdx, colIdx ] ) );
        }

    }
}
