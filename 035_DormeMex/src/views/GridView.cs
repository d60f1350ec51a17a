/*
 * Shows the portfolio's strategies in a SourceGrid. Rebuild flattens the strategies into the rows
 * list, which maps each grid row below the column header to a strategy index and one of its symbol
 * rows, or to -1 for the strategy's name row. Every other member turns grid positions into
 * portfolio positions through that list. Rebuild runs at construction and on each subscribed
 * change, moved onto the grid's thread. The controllers added here call back into SymbolCellType,
 * OnValueChanging and OnCellEditEnded.
 */
namespace DormeMex.views
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DevAge.ComponentModel;
    using DormeMex.commands;
    using DormeMex.controllers;
    using DormeMex.viewmodels.grid;
    using PMAdapterInterface;
    using PMAdapterInterface.environment;
    using PMAdapterInterface.portfolio;
    using SourceGrid;

    /// <summary>
    /// Shows every strategy's symbols in the grid: after the column header row, each strategy has a
    /// header row with its name and then one row per grid row (tradeable symbol in the first column,
    /// informational ones after it). A selection of cells becomes the environment's current symbols; an
    /// edited cell becomes the instrument of that name.
    /// </summary>
    class GridView : IDisposable
    {
        private readonly GridPortfolio grid;
        private readonly IEnvironment env;
        private readonly IPortfolioManager portfolioManager;
        /// <summary>Per grid row: the strategy and its grid row, -1 for the strategy's header row.</summary>
        private readonly List<KeyValuePair<int, int>> rows = new List<KeyValuePair<int, int>>();
        /// <summary>
        /// These change kinds can leave the row map stale; Dispose unsubscribes the same list.
        /// </summary>
        private static readonly ChangesCategory[] rebuildOn =
        {
            ChangesCategory.GridContentChange, ChangesCategory.StrategiesCollectionChange, ChangesCategory.StrategyNameChanged, ChangesCategory.WorkspaceChange
        };

        public GridView(GridPortfolio _grid, IEnvironment _env, IPortfolioManager _portfolioManager, ICommandsCollection _commands)
        {
            grid = _grid;
            env = _env;
            portfolioManager = _portfolioManager;
            grid.Commands = _commands;
            // Row 0 is the column header row and stays fixed when the grid scrolls.
            grid.FixedRows = 1;
            grid.Controllers.Add(new CellsController(env, _commands, this));
            grid.Controllers.Add(new HeaderController(env, _commands, this));
            grid.Selection.SelectionChanged += OnSelectionChanged;
            foreach (ChangesCategory c in rebuildOn)
                env.ChangesNotifier.Subscribe(c, OnPortfolioChanged);
            // Runs after the handlers are attached, so the grid shows the current portfolio at
            // once.
            Rebuild();
        }

        public GridPortfolio Grid { get { return grid; } }

        private void OnPortfolioChanged(object data)
        {
            // Changes may be announced on another thread; in that case the rebuild is queued to
            // the grid's UI thread.
            if (grid.InvokeRequired)
                grid.BeginInvoke((Action)Rebuild);
            else
                Rebuild();
        }

        public void Rebuild()
        {
            rows.Clear();
            // Starts at one column so an empty portfolio still has a header cell; otherwise the
            // widest strategy grid sets the count.
            int columns = 1;
            for (int s = 0; s < portfolioManager.Strategies.Count; s++)
            {
                ISymbolsGrid g = portfolioManager.Strategies[s].Grid;
                columns = Math.Max(columns, g.ColumnCount);
                // For example, two strategies with 2 and 1 symbol rows give (0,-1), (0,0), (0,1),
                // (1,-1), (1,0), so the grid has 6 rows with the header.
                rows.Add(new KeyValuePair<int, int>(s, -1));
                for (int r = 0; r < g.RowCount; r++)
                    rows.Add(new KeyValuePair<int, int>(s, r));
            }
            grid.ColumnsCount = columns;
            grid.RowsCount = rows.Count + 1;
            // The first header shows the plain word, and column c shows it with c + 1, so the
            // second column is numbered 2.
            grid[0, 0] = Strings.ResourceStr.Instrument;
            for (int c = 1; c < columns; c++)
                grid[0, c] = Strings.ResourceStr.Instrument + " " + (c + 1);
            for (int i = 0; i < rows.Count; i++)
            {
                IPortfolioStrategy st = portfolioManager.Strategies[rows[i].Key];
                // Grid row i + 1 shows rows[i]: a name row has the strategy name in column 0 and
                // empty cells after it.
                for (int c = 0; c < columns; c++)
                    grid[i + 1, c] = rows[i].Value < 0 ? (c == 0 ? st.Name : null) : st.Grid.Symbols[rows[i].Value, c].Name;
            }
        }

        /// <summary>Header rows (the column header and each strategy's name row) are not symbol cells.</summary>
        public CellType? SymbolCellType(Position _pos)
        {
            // Grid row n maps to rows[n - 1]; positions outside the map are also treated as
            // headers.
            if (_pos.Row < 1 || _pos.Row > rows.Count || rows[_pos.Row - 1].Value < 0)
                return CellType.Header;
            return null;
        }

        public void OnValueChanging(CellContext _sender, ValueEventArgs _e, bool _isEditingNow)
        {
            // No edit in real-time or auto-trading mode, nor of header cells: the old value stays.
            if (env.IsCurrentModeATorRT || SymbolCellType(_sender.Position) != null)
                _e.Value = _sender.Value;
        }

        /// <summary>The edited text becomes the instrument of that name, keeping the cell's other settings.</summary>
        public void OnCellEditEnded(Position _pos)
        {
            if (SymbolCellType(_pos) != null)
                return;
            KeyValuePair<int, int> at = rows[_pos.Row - 1];
            ISymbolsGrid g = portfolioManager.Strategies[at.Key].Grid;
            Instrument old = g.Symbols[at.Value, _pos.Column];
            // A null or non-string value counts as an empty name, and trimming means "ABC " equal
            // to the old name "ABC" changes nothing.
            string name = (grid[_pos.Row, _pos.Column] as string ?? "").Trim();
            if (name == old.Name)
                return;
            // Every field except the name is copied from the old instrument.
            Instrument edited = new Instrument(name, old.DataFeed, old.Exchange, old.Category, old.Resolution, old.Description, old.SessionName,
                old.Expiration, old.TimeZone, old.QuoteField, old.RTSymbol, old.StrikePrice, old.OptionType, old.BVO, old.PriceScale, old.MinMove,
                old.BigPointValue, old.Margin, old.FilterOutOfRange, old.Subscribe2RT, old.ChartType, old.RTDataFeed, old.RTExchange);
            // The portfolio announces the change (GridContentChange).
            g.Symbols[at.Value, _pos.Column] = edited;
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            List<GridRangeOwned> sel = new List<GridRangeOwned>();
            // Each range is split by grid row because neighbouring rows can belong to different
            // strategies. For example, rows 1–3 over columns 0–2 in the map above skip the name
            // row and give strategy 0 rows 0 and 1, each over columns 0–2.
            foreach (Range r in grid.Selection.GetSelectionRegion())
                for (int row = r.Start.Row; row <= r.End.Row; row++)
                {
                    if (row < 1 || row > rows.Count || rows[row - 1].Value < 0)
                        continue;
                    KeyValuePair<int, int> at = rows[row - 1];
                    sel.Add(new GridRangeOwned(at.Key, new GridRange(new GridRC(at.Value, r.Start.Column), new GridRC(at.Value, r.End.Column))));
                }
            // An empty list is passed on as well, for example when only header rows are selected.
            env.DataMediator.SelectSymbols(sel);
        }

        /// <summary>Selects the strategy whose first symbol row is _row.</summary>
        public void SelectStrategyByFirstRow(int _row)
        {
            // Only the strategy index is used, so a name row selects its strategy too.
            if (_row >= 1 && _row <= rows.Count)
                env.DataMediator.SelectStrategyWithSymbols(new[] { rows[_row - 1].Key });
        }

        private int CurrentStrategy
        {
            get
            {
                Position p = grid.Selection.ActivePosition;
                if (p.Row >= 1 && p.Row <= rows.Count)
                    return rows[p.Row - 1].Key;
                // With no active symbol-area row, falls back to the first current strategy, and
                // then to strategy 0.
                return env.CurrentStrategies.Count > 0 ? env.CurrentStrategies[0] : 0;
            }
        }

        private IEnumerable<int> StrategyRows(int _strategy)
        {
            // Returns the grid rows (map index + 1) of the strategy's symbol rows, in order; they
            // are contiguous because Rebuild adds them in one run.
            return Enumerable.Range(0, rows.Count).Where(i => rows[i].Key == _strategy && rows[i].Value >= 0).Select(i => i + 1);
        }

        private void FocusRow(int _row)
        {
            // Clears the selection, selects column 0 of the row, and then moves the focus cell
            // there.
            grid.Selection.ResetSelection(true);
            grid.Selection.SelectCell(new Position(_row, 0), true);
            grid.Selection.Focus(new Position(_row, 0), false);
        }

        public void GoToFirstStrategyRow()
        {
            int[] r = StrategyRows(CurrentStrategy).ToArray();
            if (r.Length > 0) FocusRow(r.First());
        }

        public void GoToEndStrategyRow()
        {
            int[] r = StrategyRows(CurrentStrategy).ToArray();
            if (r.Length > 0) FocusRow(r.Last());
        }

        public void SelelectAllStrategySymbols()
        {
            int[] r = StrategyRows(CurrentStrategy).ToArray();
            if (r.Length == 0) return;
            grid.Selection.ResetSelection(true);
            // Spans every column of the strategy's block of rows, from its first to its last
            // symbol row.
            grid.Selection.SelectRange(new Range(r.First(), 0, r.Last(), grid.ColumnsCount - 1), true);
        }

        public void Dispose()
        {
            // Uses the same list as the constructor, so each subscription made there is removed.
            foreach (ChangesCategory c in rebuildOn)
                env.ChangesNotifier.UnSubscribe(c, OnPortfolioChanged);
            grid.Selection.SelectionChanged -= OnSelectionChanged;
        }
    }
}
