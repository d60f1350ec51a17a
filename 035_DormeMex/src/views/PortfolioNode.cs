namespace DormeMex.views
{
    using Aga.Controls.Tree;
    using PMAdapterInterface;
    using PMAdapterInterface.portfolio;

    /// <summary>
    /// A node of the strategy tree: a strategy, its signal list and signals, its symbol list, the
    /// tradeable symbols and, below each, its informational symbols. Index is the position among the
    /// parent's nodes, so a strategy node's index is the strategy's index.
    /// </summary>
    public class PortfolioNode : Node
    {
        public enum ModelType { Strategy, SignalList, Signal, SymbolList, TrSymbol, InfSymbol }

        public PortfolioNode(ModelType _type, string _text) : base(_text)
        {
            ModelNodeType = _type;
        }

        public ModelType ModelNodeType { get; private set; }

        /// <summary>Only strategies and signals can be switched on and off.</summary>
        public virtual bool IsCheckable { get { return false; } }
    }

    public class PortfolioNodeStrategy : PortfolioNode
    {
        public PortfolioNodeStrategy(IPortfolioStrategy _strategy) : base(ModelType.Strategy, _strategy.Name)
        {
            StrategyData = _strategy;
        }

        public IPortfolioStrategy StrategyData { get; private set; }
        public string Name { get { return StrategyData.Name; } }
        public override bool IsCheckable { get { return true; } }
        public override bool IsChecked { get { return StrategyData.Enabled; } set { StrategyData.Enabled = value; } }

        /// <summary>Takes the strategy's data again, after a rename for example.</summary>
        public void Update(IPortfolioStrategy _strategy)
        {
            StrategyData = _strategy;
            Text = _strategy.Name;
        }
    }

    public class PortfolioNodeSignal : PortfolioNode
    {
        public PortfolioNodeSignal(ISignal _signal) : base(ModelType.Signal, _signal.ReadeableName())
        {
            SignalData = _signal;
        }

        public ISignal SignalData { get; private set; }
        public override bool IsCheckable { get { return true; } }
        public override bool IsChecked { get { return SignalData.Enabled; } set { SignalData.Enabled = value; } }
    }

    public class PortfolioNodeTradeableSymbol : PortfolioNode
    {
        public PortfolioNodeTradeableSymbol(Instrument _instrument, int _row) : base(ModelType.TrSymbol, _instrument.Name)
        {
            InstrumentData = _instrument;
            Row = _row;
        }

        public Instrument InstrumentData { get; private set; }
        /// <summary>The symbol's row in the strategy's grid.</summary>
        public int Row { get; private set; }
    }

    public class PortfolioNodeInfoSymbol : PortfolioNode
    {
        public PortfolioNodeInfoSymbol(Instrument _instrument, int _row, int _column) : base(ModelType.InfSymbol, _instrument.Name)
        {
            InstrumentData = _instrument;
            Row = _row;
            Column = _column;
        }

        public Instrument InstrumentData { get; private set; }
        /// <summary>The symbol's cell in the strategy's grid.</summary>
        public int Row { get; private set; }
        public int Column { get; private set; }
    }
}
