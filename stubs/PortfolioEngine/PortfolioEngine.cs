// Stand-in for the native host's portfolio engine (the portfolio manager behind IPortfolioManager).
// It keeps a portfolio in memory: strategies, their symbol grids and signals, the portfolio and
// symbol settings, and serialises them for the workspace file. Its commands edit that portfolio;
// the calculation commands (backtest, real time, auto-trade, optimisation) only announce their start
// and end, as no calculation engine is rebuilt here. In real time and auto-trading it lists the
// enabled strategies with their tradeable symbols, which can be paused and closed; their performance
// stays as it is set.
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
            using (MemoryStream ms = new MemoryStream(_saved))
                return new PortfolioManager(_environment, (PortfolioData)new BinaryFormatter().Deserialize(ms));
        }

        public byte[] Save(IPortfolioManager _manager)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, ((PortfolioManager)_manager).Data);
                return ms.ToArray();
            }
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

        public SymbolsGrid() { Normalize(); }

        public ISymbolsGridStrings Strings { get { return this; } }
        public ISymbolsGridSymbols Symbols { get { return this; } }
        public ISymbolsGridAttributes Attributes { get { return this; } }
        public int RowCount { get { return m_rows.Count; } }
        public int ColumnCount { get { return Columns; } }

        public void DeleteSymbolRow(int row)
        {
            if (row >= 0 && row < m_rows.Count - 1)
                m_rows.RemoveAt(row);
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
            m_rows[row][column] = value;
            Normalize();
        }
    }

    [Serializable]
    public class StrategyData : IPortfolioStrategy, ISignalsCollection, IStrategyProperties
    {
        public StrategyData(string _name) { Name = _name; }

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
            m_commands = new EngineCommands(_env, this);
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
            StrategyData s = new StrategyData(name);
            Data.Strategies.Add(s);
            m_env.EventsGenerators.GetGenerator(EventsID.StrategiesCollectionChange).Generate(new StrategyChangeInfo(Data.Strategies.Count - 1, ChangeType.Insert));
            return s;
        }

        public void RemoveStrategy(int index)
        {
            Data.Strategies.RemoveAt(index);
            m_env.EventsGenerators.GetGenerator(EventsID.StrategiesCollectionChange).Generate(new StrategyChangeInfo(index, ChangeType.Delete));
        }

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

        public EngineCommand(IEnvironment _env, Action<object> _action, bool _enabled) : base(_env)
        {
            m_action = _action;
            m_enabled = _enabled;
        }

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
                switch (id)
                {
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
                Add(id, new EngineCommand(_env, act, enabled));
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
