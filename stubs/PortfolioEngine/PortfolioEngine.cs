// Stand-in for the native host's portfolio engine (the portfolio manager behind IPortfolioManager).
// It keeps a portfolio in memory: strategies, their symbol grids and signals, the portfolio and
// symbol settings, and serialises them for the workspace file. Its commands edit that portfolio at the
// environment's current selection (insert, format, move and remove instruments and grid rows; add, edit
// and remove signals; clone, copy and paste strategies; copy and paste grid cells), asking for an
// instrument or a signal in a plain dialog of its own where the host shows its own. Each edit, also one
// made through the portfolio's interfaces (a grid cell, a strategy's name or check), is announced with
// the event the views listen for. The calculation commands (backtest, real time, auto-trade,
// optimisation) only announce their start and end, as no calculation engine is rebuilt here. In real
// time and auto-trading it lists the enabled strategies with their tradeable symbols, which can be
// paused and closed; their performance stays as it is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using PortfolioCommon;

namespace PortfolioEngine
{
    /// <summary>Creates portfolio managers, empty or from saved bytes, and saves them.</summary>
    public class PortfolioManagerSite
    {
        public IPortfolioManager Create(IEnvironment _environment)
        {
            return new PortfolioManager(_environment, new PortfolioData());
        }

        public IPortfolioManager Create(IEnvironment _environment, byte[] _saved)
        {
            return new PortfolioManager(_environment, PortfolioManager.FromBytes<PortfolioData>(_saved));
        }

        public byte[] Save(IPortfolioManager _manager)
        {
            return PortfolioManager.ToBytes(((PortfolioManager)_manager).Data);
        }
    }

    [Serializable]
    public class SignalData : ISignal
    {
        public string Name { get; set; }
        public bool Enabled { get; set; } = true;
        public List<string> InputNames = new List<string>();
        public List<string> InputValues = new List<string>();
        public string InputsStr { get { return "(" + string.Join(",", InputValues) + ")"; } }
        public object SignalHelperPtr { get { return null; } }
        public uint InputsCount { get { return (uint)InputNames.Count; } }
        public int InputType(uint index) { return 0; }
        public string InputName(uint index) { return InputNames[(int)index]; }
        public string InputValue(uint index) { return InputValues[(int)index]; }
    }

    /// <summary>
    /// A strategy's grid of instruments: column 0 the tradeable one, the others informational. The last
    /// row is always kept empty, so an instrument put there adds a row.
    /// </summary>
    [Serializable]
    public class SymbolsGrid : ISymbolsGrid, ISymbolsGridSymbols, ISymbolsGridStrings, ISymbolsGridAttributes
    {
        public const int Columns = 11;
        private readonly List<Instrument[]> m_rows = new List<Instrument[]>();
        /// <summary>The strategy whose grid this is, which announces its changes.</summary>
        [NonSerialized] internal StrategyData Owner;

        public SymbolsGrid() { Normalize(); }

        public ISymbolsGridStrings Strings { get { return this; } }
        public ISymbolsGridSymbols Symbols { get { return this; } }
        public ISymbolsGridAttributes Attributes { get { return this; } }
        public int RowCount { get { return m_rows.Count; } }
        public int ColumnCount { get { return Columns; } }

        public void DeleteSymbolRow(int row)
        {
            if (row >= 0 && row < m_rows.Count - 1)
            {
                m_rows.RemoveAt(row);
                Changed(row, GridRC.End);
            }
        }

        /// <summary>Inserts a row before _row (the last row appends) with _tradeable in its first cell.</summary>
        internal void InsertRow(int row, Instrument _tradeable)
        {
            Instrument[] r = new Instrument[Columns];
            r[0] = _tradeable;
            m_rows.Insert(Math.Min(Math.Max(row, 0), m_rows.Count - 1), r);
            Normalize();
        }

        /// <summary>Swaps a row with its neighbour; the kept empty last row does not move.</summary>
        internal bool MoveRow(int row, int _by)
        {
            int to = row + _by;
            if (row < 0 || to < 0 || row >= m_rows.Count - 1 || to >= m_rows.Count - 1)
                return false;
            Instrument[] r = m_rows[row];
            m_rows[row] = m_rows[to];
            m_rows[to] = r;
            return true;
        }

        /// <summary>Sets a cell without announcing it; an edit of several cells announces once.</summary>
        internal void Put(int row, int column, Instrument value)
        {
            m_rows[row][column] = value;
            Normalize();
        }

        /// <summary>Announces a change from _row on (GridContentChange).</summary>
        internal void Changed(int row, int column)
        {
            if (Owner != null && Owner.Owner != null)
            {
                int id = Owner.Owner.Data.Strategies.IndexOf(Owner);
                Owner.Owner.Announce(EventsID.GridContentChange, new GridRangeOwned(id, new GridRange(new GridRC(row, column), new GridRC(GridRC.End, GridRC.End))));
            }
        }

        private void Normalize()
        {
            if (m_rows.Count == 0 || m_rows[m_rows.Count - 1].Any(i => i != null && !i.Empty))
                m_rows.Add(new Instrument[Columns]);
        }

        Instrument IGridData<Instrument>.this[GridRC rc] { get { return Get(rc.Row, rc.Column); } set { Set(rc.Row, rc.Column, value); } }
        Instrument IGridData<Instrument>.this[int row, int column] { get { return Get(row, column); } set { Set(row, column, value); } }
        string IGridDataRead<string>.this[GridRC rc] { get { return Get(rc.Row, rc.Column).Name; } }
        string IGridDataRead<string>.this[int row, int column] { get { return Get(row, column).Name; } }
        bool IGridDataRead<bool>.this[GridRC rc] { get { return false; } }
        bool IGridDataRead<bool>.this[int row, int column] { get { return false; } }

        private Instrument Get(int row, int column) { return m_rows[row][column] ?? new Instrument(); }

        private void Set(int row, int column, Instrument value)
        {
            Put(row, column, value);
            Changed(row, column);
        }
    }

    [Serializable]
    public class StrategyData : IPortfolioStrategy, ISignalsCollection, IStrategyProperties
    {
        public StrategyData(string _name) { Name = _name; }

        /// <summary>The portfolio manager the strategy is in, which announces its changes.</summary>
        [NonSerialized] internal PortfolioManager Owner;

        /// <summary>A rename through the portfolio is announced (StrategyNameChanged), as is a check (StrategyChange).</summary>
        string IPortfolioStrategy.Name { get { return Name; } set { Name = value; Announce(EventsID.StrategyNameChanged); } }
        bool IPortfolioStrategy.Enabled { get { return Enabled; } set { Enabled = value; Announce(EventsID.StrategyChange); } }

        internal void Announce(EventsID _id)
        {
            if (Owner != null)
                Owner.Announce(_id, new StrategyChangeInfo(Owner.Data.Strategies.IndexOf(this), ChangeType.Change));
        }

        public string Name { get; set; }
        public int NameLength { get { return 128; } }
        public bool Enabled { get; set; } = true;
        public SymbolsGrid SymbolsGrid = new SymbolsGrid();
        public List<SignalData> SignalList = new List<SignalData>();
        public ISymbolsGrid Grid { get { return SymbolsGrid; } }
        public ISignalsCollection Signals { get { return this; } }
        public IStrategyProperties Properties { get { return this; } }
        int ISignalsCollection.Count { get { return SignalList.Count; } }
        ISignal ISignalsCollection.this[int index] { get { return SignalList[index]; } }
        IEnumerator IEnumerable.GetEnumerator() { return SignalList.GetEnumerator(); }
        public string Broker { get { return ""; } }
        public object IBroker { get { return null; } }
    }

    [Serializable]
    public class PortfolioData : IPortfolioProperties
    {
        public List<StrategyData> Strategies = new List<StrategyData>();
        public SymbolsCommonSettings SymbolsSettings = new SymbolsCommonSettings();
        public Instrument DefaultSymbol = new Instrument();
        public DataServerMode ServerMode = DataServerMode.OnDemand;
        public string CurrencyValue = "None";

        public double TotalPositionSize { get; set; } = 100;
        public double PositionSize { get; set; } = 100;
        public double InitialCapital { get; set; } = 100000;
        public uint StdDevCount { get; set; } = 2;
        public double MinAcceptRateReturn { get; set; }
        public uint RiskAversion { get; set; } = 1;
        public double InterestRate { get; set; }
        public PotentialLossRules PotentialLossPerCtrct { get; } = new PotentialLossRules();
        public PotentialLossRules MarginPerCtrct { get; } = new PotentialLossRules();
        [NonSerialized] private Currency m_currency;
        public IPrefCurrency Currency { get { return m_currency ?? (m_currency = new Currency(this)); } }
    }

    public class Currency : IPrefCurrency
    {
        private readonly PortfolioData m_data;
        public Currency(PortfolioData _data) { m_data = _data; }
        public IEnumerable<string> Items { get { return new[] { "None", "USD", "EUR", "GBP", "JPY" }; } }
        public string Value
        {
            get { return m_data.CurrencyValue; }
            set { m_data.CurrencyValue = value; if (Changed != null) Changed(this, EventArgs.Empty); }
        }
        public string ValueSign { get { return IPrefCurrencyExt.ValueSign(Value); } }
        public event EventHandler Changed;
    }

    public class PortfolioManager : PortfolioManagerImpl, IPortfolioStrategies, IDefaultSymbolsInfo, IResolutionPlugins, ISignalsInfo
    {
        private readonly IEnvironment m_env;
        private readonly EngineCommands m_commands;

        public PortfolioManager(IEnvironment _env, PortfolioData _data)
        {
            m_env = _env;
            Data = _data;
            foreach (StrategyData s in Data.Strategies)
                Adopt(s);
            m_commands = new EngineCommands(_env, this);
        }

        private void Adopt(StrategyData _s)
        {
            _s.Owner = this;
            _s.SymbolsGrid.Owner = _s;
        }

        internal void Announce(EventsID _id, object _data)
        {
            m_env.EventsGenerators.GetGenerator(_id).Generate(_data);
        }

        public PortfolioData Data { get; private set; }
        public IEnvironment Environment { get { return m_env; } }

        public override ICommandsCollection Commands { get { return m_commands; } }
        public override IPortfolioStrategies Strategies { get { return this; } }
        public override ISymbolsProperties SymbolsCommonSettings { get { return Data.SymbolsSettings; } }
        public override IPortfolioProperties PortfolioProperties { get { return Data; } }
        public override IDefaultSymbolsInfo DefaultSymbolInfo { get { return this; } }
        public override IPortfolioAT ATRT { get { return m_at; } }
        private PortfolioAT m_at;

        /// <summary>Real time or auto-trading starts: its strategies are the enabled ones with a tradeable symbol.</summary>
        public void StartRT()
        {
            m_at = new PortfolioAT();
            foreach (StrategyData s in Data.Strategies.Where(s => s.Enabled))
            {
                StrategyAT st = new StrategyAT { Name = s.Name };
                for (int r = 0; r < s.SymbolsGrid.RowCount; r++)
                {
                    Instrument i = s.SymbolsGrid.Symbols[r, 0];
                    if (!i.Empty)
                        st.Items.Add(new SymbolAT { Instrument = i.Name, PortfolioStrategy = s });
                }
                if (st.Items.Count > 0)
                    m_at.Add(st);
            }
        }

        public void StopRT() { m_at = null; }
        public override IResolutionPlugins ResolutionPlugins { get { return this; } }
        public override ISignalsInfo Signals { get { return this; } }
        public override DataServerMode ServerMode { get { return Data.ServerMode; } set { Data.ServerMode = value; } }
        public override string PMMSignal { get { return ""; } }

        public override Instrument FindGlobalSymbol(string symbolName, string datafeed)
        {
            foreach (StrategyData s in Data.Strategies)
                for (int r = 0; r < s.SymbolsGrid.RowCount; r++)
                {
                    Instrument i = s.SymbolsGrid.Symbols[r, 0];
                    if (i.Name == symbolName && i.DataFeed == datafeed)
                        return i;
                }
            return null;
        }

        int IPortfolioStrategies.Count { get { return Data.Strategies.Count; } }
        IPortfolioStrategy IPortfolioStrategies.this[int index] { get { return Data.Strategies[index]; } }

        /// <summary>Adds a strategy at the end and announces it (StrategiesCollectionChange).</summary>
        public IPortfolioStrategy AddStrategy(string name)
        {
            return InsertStrategy(Data.Strategies.Count, new StrategyData(name));
        }

        private StrategyData InsertStrategy(int _index, StrategyData _s)
        {
            Adopt(_s);
            Data.Strategies.Insert(_index, _s);
            Announce(EventsID.StrategiesCollectionChange, new StrategyChangeInfo(_index, ChangeType.Insert));
            return _s;
        }

        public void RemoveStrategy(int index)
        {
            Data.Strategies.RemoveAt(index);
            Announce(EventsID.StrategiesCollectionChange, new StrategyChangeInfo(index, ChangeType.Delete));
        }

        #region Edits at the current selection

        /// <summary>The selected strategies, each once, in order.</summary>
        private List<int> SelectedStrategies
        {
            get
            {
                SortedSet<int> r = new SortedSet<int>();
                for (int i = 0; i < m_env.CurrentStrategies.Count; i++)
                    if (m_env.CurrentStrategies[i] >= 0 && m_env.CurrentStrategies[i] < Data.Strategies.Count)
                        r.Add(m_env.CurrentStrategies[i]);
                return r.ToList();
            }
        }

        /// <summary>The strategy of a list selected in the tree, else the first selected strategy; -1 for none.</summary>
        private int TargetStrategy(ICurrentSelection<int> _list)
        {
            if (_list.Count > 0 && _list[0] >= 0 && _list[0] < Data.Strategies.Count)
                return _list[0];
            List<int> s = SelectedStrategies;
            return s.Count > 0 ? s[0] : -1;
        }

        /// <summary>The selected grid cells (strategy, row, column), each once, in order; the kept empty last row is left out unless _withLast.</summary>
        private List<Tuple<int, int, int>> SelectedCells(bool _withLast)
        {
            SortedSet<Tuple<int, int, int>> cells = new SortedSet<Tuple<int, int, int>>();
            for (int i = 0; i < m_env.CurrentSymbols.Count; i++)
            {
                GridRangeOwned o = m_env.CurrentSymbols[i];
                if (o.ID < 0 || o.ID >= Data.Strategies.Count)
                    continue;
                SymbolsGrid g = Data.Strategies[o.ID].SymbolsGrid;
                int lastRow = Math.Min(o.Range.To.Row, g.RowCount - (_withLast ? 1 : 2));
                int lastColumn = Math.Min(o.Range.To.Column, g.ColumnCount - 1);
                for (int r = Math.Max(0, o.Range.From.Row); r <= lastRow; r++)
                    for (int c = Math.Max(0, o.Range.From.Column); c <= lastColumn; c++)
                        cells.Add(Tuple.Create(o.ID, r, c));
            }
            return cells.ToList();
        }

        private static T Copy<T>(T _value) { return FromBytes<T>(ToBytes(_value)); }

        /// <summary>Asks for an instrument, starting from _from; null when cancelled or left without a name (unless _nameless).</summary>
        private Instrument AskInstrument(string _title, Instrument _from, bool _nameless)
        {
            Instrument i = Copy(_from);
            string[] v = EditDialog.Ask(m_env, _title, new[] { "Symbol", "Data Source", "Exchange", "Resolution" },
                new[] { i.Name, i.DataFeed, i.Exchange, i.Resolution.Size + " " + i.Resolution.Type });
            if (v == null || (v[0] == "" && !_nameless))
                return null;
            i.Name = v[0];
            i.DataFeed = v[1];
            i.Exchange = v[2];
            string[] res = v[3].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            uint size;
            PowerLanguage.EResolution type;
            if (res.Length == 2 && uint.TryParse(res[0], out size) && size > 0 && Enum.TryParse(res[1], true, out type))
                i.Resolution = new PowerLanguage.Resolution(type, size);
            return i;
        }

        /// <summary>Inserts an instrument asked for before the selected row of the selected symbol list, or at its end.</summary>
        public void InsertSymbol()
        {
            int s = TargetStrategy(m_env.CurrentSymbolList);
            if (s < 0)
                return;
            SymbolsGrid g = Data.Strategies[s].SymbolsGrid;
            Tuple<int, int, int> at = SelectedCells(false).FirstOrDefault(c => c.Item1 == s);
            Instrument i = AskInstrument("Insert Instrument", Data.DefaultSymbol, false);
            if (i == null)
                return;
            int row = at == null ? g.RowCount - 1 : at.Item2;
            g.InsertRow(row, i);
            g.Changed(row, 0);
        }

        /// <summary>
        /// Edits the selected instrument; with _adding an empty cell gets a new one. Several selected instruments get the
        /// settings asked for and keep their names.
        /// </summary>
        public void FormatSymbols(bool _adding)
        {
            List<Tuple<int, int, int>> cells = SelectedCells(_adding);
            cells = _adding ? cells.Take(1).ToList() : cells.Where(c => !Data.Strategies[c.Item1].SymbolsGrid.Symbols[c.Item2, c.Item3].Empty).ToList();
            if (cells.Count == 0)
                return;
            Instrument first = Data.Strategies[cells[0].Item1].SymbolsGrid.Symbols[cells[0].Item2, cells[0].Item3];
            Instrument asked = AskInstrument("Format Instrument", first.Empty ? Data.DefaultSymbol : first, cells.Count > 1);
            if (asked == null)
                return;
            foreach (Tuple<int, int, int> c in cells)
            {
                SymbolsGrid g = Data.Strategies[c.Item1].SymbolsGrid;
                Instrument i = Copy(asked);
                if (cells.Count > 1)
                    i.Name = g.Symbols[c.Item2, c.Item3].Name;
                g.Put(c.Item2, c.Item3, i);
            }
            foreach (var c in cells.GroupBy(c => c.Item1))
                Data.Strategies[c.Key].SymbolsGrid.Changed(c.Min(x => x.Item2), 0);
        }

        /// <summary>Empties the selected cells.</summary>
        public void ClearSymbols()
        {
            List<Tuple<int, int, int>> cells = SelectedCells(false);
            foreach (Tuple<int, int, int> c in cells)
                Data.Strategies[c.Item1].SymbolsGrid.Put(c.Item2, c.Item3, null);
            foreach (var c in cells.GroupBy(c => c.Item1))
                Data.Strategies[c.Key].SymbolsGrid.Changed(c.Min(x => x.Item2), 0);
        }

        /// <summary>Removes the rows of the selected cells.</summary>
        public void DeleteRows()
        {
            foreach (var c in SelectedCells(false).Select(c => Tuple.Create(c.Item1, c.Item2)).Distinct().OrderByDescending(c => c))
                Data.Strategies[c.Item1].SymbolsGrid.DeleteSymbolRow(c.Item2);
        }

        /// <summary>Moves the rows of the selected cells one up (-1) or down (1).</summary>
        public void MoveRows(int _by)
        {
            var rows = SelectedCells(false).Select(c => Tuple.Create(c.Item1, c.Item2)).Distinct().ToList();
            if (_by > 0)
                rows.Reverse();
            foreach (var r in rows)
                if (Data.Strategies[r.Item1].SymbolsGrid.MoveRow(r.Item2, _by))
                    Data.Strategies[r.Item1].SymbolsGrid.Changed(Math.Min(r.Item2, r.Item2 + _by), 0);
        }

        private SignalData AskSignal(string _title, SignalData _from)
        {
            string inputs = string.Join("; ", _from.InputNames.Select((n, i) => n + "=" + _from.InputValues[i]));
            string[] v = EditDialog.Ask(m_env, _title, new[] { "Signal", "Inputs (name=value; ...)" }, new[] { _from.Name, inputs });
            if (v == null || v[0] == "")
                return null;
            SignalData s = new SignalData { Name = v[0], Enabled = _from.Enabled };
            foreach (string input in v[1].Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] nv = input.Split(new[] { '=' }, 2);
                s.InputNames.Add(nv[0].Trim());
                s.InputValues.Add(nv.Length > 1 ? nv[1].Trim() : "");
            }
            return s;
        }

        private void SignalsChanged(int _strategy, ChangeType _type)
        {
            Announce(EventsID.SignalsCollectionChange, new StrategyChangeInfo(_strategy, _type));
        }

        /// <summary>Adds a signal asked for to the selected signal list's strategy.</summary>
        public void AddSignal()
        {
            int s = TargetStrategy(m_env.CurrentSignalList);
            SignalData signal = s < 0 ? null : AskSignal("Add Signal", new SignalData());
            if (signal == null)
                return;
            Data.Strategies[s].SignalList.Add(signal);
            SignalsChanged(s, ChangeType.Insert);
        }

        private List<SignalIdOwned> SelectedSignals
        {
            get
            {
                List<SignalIdOwned> r = new List<SignalIdOwned>();
                for (int i = 0; i < m_env.CurrentSignals.Count; i++)
                {
                    SignalIdOwned o = m_env.CurrentSignals[i];
                    if (o.Id.HasValue && o.StrategyID >= 0 && o.StrategyID < Data.Strategies.Count && o.Id.Value < Data.Strategies[o.StrategyID].SignalList.Count)
                        r.Add(o);
                }
                return r;
            }
        }

        /// <summary>Edits the first selected signal's name and inputs.</summary>
        public void FormatSignal()
        {
            SignalIdOwned o = SelectedSignals.FirstOrDefault();
            if (!o.Id.HasValue)
                return;
            List<SignalData> list = Data.Strategies[o.StrategyID].SignalList;
            SignalData signal = AskSignal("Format Signal", list[o.Id.Value]);
            if (signal == null)
                return;
            list[o.Id.Value] = signal;
            SignalsChanged(o.StrategyID, ChangeType.Change);
        }

        public void RemoveSignals()
        {
            foreach (SignalIdOwned o in SelectedSignals.OrderByDescending(o => o))
            {
                Data.Strategies[o.StrategyID].SignalList.RemoveAt(o.Id.Value);
                SignalsChanged(o.StrategyID, ChangeType.Delete);
            }
        }

        /// <summary>_name, or with the first number from 2 on that no strategy's name has yet.</summary>
        private string UniqueName(string _name)
        {
            string name = _name;
            for (int n = 2; Data.Strategies.Any(s => s.Name == name); n++)
                name = _name + " " + n;
            return name;
        }

        /// <summary>Puts a copy of each selected strategy after it.</summary>
        public void CloneStrategies()
        {
            foreach (int i in Enumerable.Reverse(SelectedStrategies))
            {
                StrategyData copy = Copy(Data.Strategies[i]);
                copy.Name = UniqueName(copy.Name);
                InsertStrategy(i + 1, copy);
            }
        }

        /// <summary>The selected strategies go to the clipboard in the strategies' own format.</summary>
        public void CopyStrategies()
        {
            List<StrategyData> list = SelectedStrategies.Select(i => Data.Strategies[i]).ToList();
            if (list.Count > 0)
                PortfolioCommon.Strategies.StrategiesBuffer.SaveRawDataToClipboard(ToBytes(list));
        }

        /// <summary>The strategies on the clipboard are put after the last selected strategy, or at the end.</summary>
        public void PasteStrategies()
        {
            byte[] raw = PortfolioCommon.Strategies.StrategiesBuffer.RestoreRawDataFromClipBoard() as byte[];
            if (raw == null)
                return;
            List<int> sel = SelectedStrategies;
            int at = sel.Count > 0 ? sel[sel.Count - 1] + 1 : Data.Strategies.Count;
            foreach (StrategyData s in FromBytes<List<StrategyData>>(raw))
            {
                s.Name = UniqueName(s.Name);
                InsertStrategy(at++, s);
            }
        }

        /// <summary>The clipboard format of copied grid cells: the instruments of each selected row.</summary>
        public const string SymbolsFormat = "Portfolio Instruments";

        /// <summary>The selected cells go to the clipboard, as instruments and as tab-separated names.</summary>
        public void CopySymbols()
        {
            List<Tuple<int, int, int>> cells = SelectedCells(false);
            if (cells.Count == 0)
                return;
            int first = cells.Min(c => c.Item3), last = cells.Max(c => c.Item3);
            List<Instrument[]> rows = cells.GroupBy(c => Tuple.Create(c.Item1, c.Item2)).Select(r =>
                Enumerable.Range(first, last - first + 1).Select(c => r.Any(x => x.Item3 == c) ? Data.Strategies[r.Key.Item1].SymbolsGrid.Symbols[r.Key.Item2, c] : new Instrument()).ToArray()).ToList();
            System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject();
            data.SetData(SymbolsFormat, ToBytes(rows));
            data.SetText(string.Join("\r\n", rows.Select(r => string.Join("\t", r.Select(i => i.Name)))));
            System.Windows.Forms.Clipboard.SetDataObject(data, true);
        }

        public static bool CanPasteSymbols()
        {
            try { return System.Windows.Forms.Clipboard.ContainsData(SymbolsFormat); }
            catch (Exception) { return false; }
        }

        /// <summary>Copied cells are put from the first selected cell on, row by row, adding rows at the grid's end.</summary>
        public void PasteSymbols()
        {
            Tuple<int, int, int> at = SelectedCells(true).FirstOrDefault();
            byte[] raw = at == null ? null : System.Windows.Forms.Clipboard.GetData(SymbolsFormat) as byte[];
            if (raw == null)
                return;
            SymbolsGrid g = Data.Strategies[at.Item1].SymbolsGrid;
            int row = at.Item2;
            foreach (Instrument[] r in FromBytes<List<Instrument[]>>(raw))
            {
                row = Math.Min(row, g.RowCount - 1);
                for (int c = 0; c < r.Length && at.Item3 + c < g.ColumnCount; c++)
                    if (!r[c].Empty)
                        g.Put(row, at.Item3 + c, r[c]);
                row++;
            }
            g.Changed(at.Item2, 0);
        }

        internal static byte[] ToBytes(object _value)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, _value);
                return ms.ToArray();
            }
        }

        internal static T FromBytes<T>(byte[] _raw)
        {
            using (MemoryStream ms = new MemoryStream(_raw))
                return (T)new BinaryFormatter().Deserialize(ms);
        }

        #endregion

        public Instrument Defaults { get { return Data.DefaultSymbol; } set { Data.DefaultSymbol = value; } }
        public void ResetSessionType() { }
        uint IResolutionPlugins.Count { get { return 0; } }
        public IResolutionPlugin GetPlugin(uint index) { throw new ArgumentOutOfRangeException("index"); }
        uint ISignalsInfo.Count { get { return 0; } }

        public override void Dispose()
        {
            m_commands.Dispose();
            base.Dispose();
        }
    }

    /// <summary>A command of the engine; runs its action with the data it is given.</summary>
    public class EngineCommand : BaseCommand
    {
        private readonly Action<object> m_action;
        private readonly Func<bool> m_possible;

        public EngineCommand(IEnvironment _env, Action<object> _action, bool _enabled) : this(_env, _action, _enabled, null) { }

        /// <param name="_possible">Read each time the state is asked for, as for what the clipboard holds; null for always.</param>
        public EngineCommand(IEnvironment _env, Action<object> _action, bool _enabled, Func<bool> _possible) : base(_env)
        {
            m_action = _action;
            m_enabled = _enabled;
            m_possible = _possible;
        }

        public override bool Enabled { get { return base.Enabled && (m_possible == null || m_possible()); } }

        public override void Do() { m_action(null); }
        public override void DoCmdID(int cmdID) { m_action(null); }
        public override void Do(object _data) { m_action(_data); }
        public override void DoCmdID(int cmdID, object _data) { m_action(_data); }
    }

    public class EngineCommands : CommandsCollectionBase
    {
        public EngineCommands(IEnvironment _env, PortfolioManager _pm)
        {
            foreach (CommandID id in Enum.GetValues(typeof(CommandID)))
            {
                if (id == CommandID.None) continue;
                Action<object> act;
                bool enabled = true;
                Func<bool> possible = null;
                switch (id)
                {
                    case CommandID.InsertTradeableSymbol:
                        act = d => _pm.InsertSymbol();
                        break;
                    case CommandID.FormatTradeableInstrument:
                    case CommandID.FormatInstrumentsWithAdding:
                        act = d => _pm.FormatSymbols(true);
                        break;
                    case CommandID.FormatSymbolsWithoutAdding:
                        act = d => _pm.FormatSymbols(false);
                        break;
                    case CommandID.ClearInstrument:
                        act = d => _pm.ClearSymbols();
                        break;
                    case CommandID.DeleteRow:
                        act = d => _pm.DeleteRows();
                        break;
                    case CommandID.MoveTradeableSymbolUp:
                        act = d => _pm.MoveRows(-1);
                        break;
                    case CommandID.MoveTradeableSymbolDown:
                        act = d => _pm.MoveRows(1);
                        break;
                    case CommandID.CopyGridSymbolsToClipboard:
                        act = d => _pm.CopySymbols();
                        break;
                    case CommandID.PasteGridSymbolsFromClipboard:
                        act = d => _pm.PasteSymbols();
                        possible = PortfolioManager.CanPasteSymbols;
                        break;
                    case CommandID.AddSignals:
                        act = d => _pm.AddSignal();
                        break;
                    case CommandID.FormatSignal:
                        act = d => _pm.FormatSignal();
                        break;
                    case CommandID.RemoveSignal:
                        act = d => _pm.RemoveSignals();
                        break;
                    case CommandID.CloneStrategy:
                        act = d => _pm.CloneStrategies();
                        break;
                    case CommandID.CopyStrategy:
                        act = d => _pm.CopyStrategies();
                        break;
                    case CommandID.PasteStrategy:
                        act = d => _pm.PasteStrategies();
                        possible = PortfolioCommon.Strategies.StrategiesBuffer.IsMeInClipboard;
                        break;
                    case CommandID.AddStrategy:
                        act = d => _pm.AddStrategy(d as string ?? "");
                        break;
                    case CommandID.RemoveStrategy:
                        act = d =>
                        {
                            List<int> sel = new List<int>();
                            for (int i = 0; i < _env.CurrentStrategies.Count; i++) sel.Add(_env.CurrentStrategies[i]);
                            foreach (int i in sel.OrderByDescending(i => i)) _pm.RemoveStrategy(i);
                        };
                        break;
                    case CommandID.BackTest:
                    case CommandID.Optimize:
                        act = d =>
                        {
                            _env.EventsGenerators.GetGenerator(EventsID.StartTest).Generate(id);
                            _env.EventsGenerators.GetGenerator(EventsID.StopTest).Generate(id);
                        };
                        break;
                    case CommandID.RTBackTest:
                        act = d => { _pm.StartRT(); _env.CurrentMode = Mode.RT; };
                        break;
                    case CommandID.AutoTrade:
                        act = d => { _pm.StartRT(); _env.CurrentMode = Mode.AT; };
                        break;
                    case CommandID.FinishRT:
                    case CommandID.StopRTCalc:
                    case CommandID.StopATImmediately:
                        act = d => { _env.CurrentMode = Mode.Original; _pm.StopRT(); };
                        break;
                    default:
                        act = d => { };
                        enabled = false;
                        break;
                }
                Add(id, new EngineCommand(_env, act, enabled, possible));
            }
        }

        public override IDynamicCommand CreateDynamicCommand(CommandID id, ICurrentContext _context) { return null; }
    }
}

namespace PortfolioEngine
{
    public class PortfolioAT : List<IPortfolioStrategyAT>, IPortfolioAT
    {
        public event TItemsAddedDeleted<IPortfolioStrategyAT> Added { add { } remove { } }
        public event TItemsChanged<IPortfolioStrategyAT> Changed { add { } remove { } }
        public event TItemsAddedDeleted<IPortfolioStrategyAT> Removed { add { } remove { } }
        public IPortfolioBarPerformance BarPerformance { get; } = new BarPerformanceList();
    }

    /// <summary>The portfolio's bars of performance: none, as nothing is calculated.</summary>
    public class BarPerformanceList : List<PortfolioBarPerformance>, IPortfolioBarPerformance
    {
        public int Update() { return Count; }
    }

    public class StrategyAT : IPortfolioStrategyAT, IStrategyATCollection
    {
        public List<IStrategyAT> Items = new List<IStrategyAT>();
        public string Name { get; set; }
        public string Profile { get; set; } = "";
        public string Account { get; set; } = "";
        public ATMode ATMode { get { return ATMode.Async; } }
        public IStrategyATCollection Strategies { get { return this; } }
        public void Update() { }
        public void Dispose() { }

        public event TItemsAddedDeleted<IStrategyAT> Added { add { } remove { } }
        public event TItemsChanged<IStrategyAT> Changed { add { } remove { } }
        public event TItemsAddedDeleted<IStrategyAT> Removed { add { } remove { } }
        public IStrategyAT this[int index] { get { return Items[index]; } set { Items[index] = value; } }
        public int Count { get { return Items.Count; } }
        public bool IsReadOnly { get { return false; } }
        public int IndexOf(IStrategyAT item) { return Items.IndexOf(item); }
        public void Insert(int index, IStrategyAT item) { Items.Insert(index, item); }
        public void RemoveAt(int index) { Items.RemoveAt(index); }
        public void Add(IStrategyAT item) { Items.Add(item); }
        public void Clear() { Items.Clear(); }
        public bool Contains(IStrategyAT item) { return Items.Contains(item); }
        public void CopyTo(IStrategyAT[] array, int arrayIndex) { Items.CopyTo(array, arrayIndex); }
        public bool Remove(IStrategyAT item) { return Items.Remove(item); }
        public IEnumerator<IStrategyAT> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
    }

    /// <summary>A symbol that runs in real time: pausing stops it, closing flattens its position.</summary>
    public class SymbolAT : IStrategyAT, IStrategyATControl
    {
        public StrategyATPerformance BackTestPerformance;
        public StrategyATPerformance ATPerformance;
        public string Instrument { get; set; }
        public IStrategyATControl Control { get { return this; } }
        StrategyATPerformance IStrategyAT.BackTestPerformance { get { return BackTestPerformance; } }
        StrategyATPerformance IStrategyAT.ATPerformance { get { return ATPerformance; } }
        public IPortfolioStrategy PortfolioStrategy { get; set; }
        public string Profile { get { return ""; } }
        public string Account { get { return ""; } }
        public string Status { get { return Pause ? "Paused" : "Running"; } }
        public ATMode ATMode { get { return ATMode.Async; } }
        public int ELTraderID { get { return 0; } }
        public string SerializedInstrumentChartContent { get { return ""; } }
        public bool Update() { return true; }
        public object StrategyOrderList { get { return null; } }
        public bool Pause { get; set; }

        public void ClosePosition()
        {
            BackTestPerformance.Position = 0;
            ATPerformance.Position = 0;
        }

        public void Dispose() { }
    }
}
