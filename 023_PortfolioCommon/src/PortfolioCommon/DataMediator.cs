/*
 * Creates one selection object for each kind of selection: symbols, signals, strategies, symbol
 * list and signal list. Each one is bound to the environment and to this mediator. A selection is
 * forwarded by wrapping it in a context and calling ChangeOuter on the matching object. A
 * portfolio manager set here is handed to all five objects, and SelectStrategyWithSymbols chains
 * two changes so the strategy selection is made before the symbol list follows it.
 */
using System.Collections.Generic;
using PMAdapterInterface;
using PMAdapterInterface.portfolio;

namespace PortfolioCommon
{
    /// <summary>
    /// Holds the current selections of the environment and carries a selection made in one view to
    /// all of them: the selection changes and CurrentSelectionChange is raised with its context.
    /// </summary>
    public class DataMediator
    {
        /// <summary>
        /// Fixed for the mediator's lifetime; the environment's Current properties hand out these
        /// same objects.
        /// </summary>
        public readonly CurrentSymbols currentSymbolsObj;
        public readonly CurrentSignals currentSignalsObj;
        public readonly CurrentStrategies currentStrategiesObj;
        public readonly CurrentSymbolList currentSymbolListObj;
        public readonly CurrentSignalList currentSignalListObj;

        /// <summary>
        /// Each selection object receives the environment and this mediator. The environment calls
        /// this from its own constructor after setting its window handle and async helper.
        /// </summary>
        public DataMediator(Environment _environment)
        {
            currentSymbolsObj = new CurrentSymbols(_environment, this);
            currentSignalsObj = new CurrentSignals(_environment, this);
            currentStrategiesObj = new CurrentStrategies(_environment, this);
            currentSymbolListObj = new CurrentSymbolList(_environment, this);
            currentSignalListObj = new CurrentSignalList(_environment, this);
        }

        /// <summary>The selections check their indexes against this manager's strategies.</summary>
        public IPortfolioManager PortfolioManager
        {
            // The property is write-only, so the manager is kept only inside the five selection
            // objects.
            set
            {
                currentSymbolsObj.PortfolioManager = value;
                currentSignalsObj.PortfolioManager = value;
                currentStrategiesObj.PortfolioManager = value;
                currentSymbolListObj.PortfolioManager = value;
                currentSignalListObj.PortfolioManager = value;
            }
        }

        public void SelectSymbol(GridRangeOwned _new) { currentSymbolsObj.ChangeOuter(new CurrentSymbolsContext(_new)); }
        public void SelectSymbols(List<GridRangeOwned> _new) { currentSymbolsObj.ChangeOuter(new CurrentSymbolsContext(_new)); }
        public void SelectSignal(SignalIdOwned _new) { currentSignalsObj.ChangeOuter(new CurrentSignalsContext(_new)); }
        public void SelectSignals(List<SignalIdOwned> _new) { currentSignalsObj.ChangeOuter(new CurrentSignalsContext(_new)); }
        public void SelectStrategy(int _new) { currentStrategiesObj.ChangeOuter(new CurrentStrategyContext(_new)); }
        public void SelectSymbolList(int _new) { currentSymbolListObj.ChangeOuter(new CurrentSymbolListContext(_new)); }
        public void SelectSignalList(int _new) { currentSignalListObj.ChangeOuter(new CurrentSignalListContext(_new)); }

        /// <summary>
        /// Selects the strategies and, as symbol list, the first of them.
        /// </summary>
        public void SelectStrategyWithSymbols(int[] _strategies)
        {
            // The array is copied into a new list, so later changes to the caller's array do not
            // reach the context. An empty array still changes the strategy selection but leaves
            // the symbol list as it was.
            currentStrategiesObj.ChangeOuter(new CurrentStrategyContext(new List<int>(_strategies)));
            if (_strategies.Length > 0)
                SelectSymbolList(_strategies[0]);
        }
    }
}
