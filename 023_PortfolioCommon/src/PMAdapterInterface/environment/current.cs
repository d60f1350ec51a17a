using System.Collections.Generic;

namespace PMAdapterInterface.environment
{
    /// <summary>The selected grid ranges.</summary>
    public interface ICurrentSymbols : ICurrentSelection<GridRangeOwned> { }
    /// <summary>The selected signals.</summary>
    public interface ICurrentSignals : ICurrentSelection<SignalIdOwned> { }
    /// <summary>The indexes of the selected strategies.</summary>
    public interface ICurrentStrategies : ICurrentSelection<int> { }
    /// <summary>The strategy whose symbol list is selected.</summary>
    public interface ICurrentSymbolList : ICurrentSelection<int> { }
    /// <summary>The strategy whose signal list is selected.</summary>
    public interface ICurrentSignalList : ICurrentSelection<int> { }

    public interface ICurrentSymbolsEx : ICurrentSymbols, ICurrentSelectionEx<GridRangeOwned>
    {
        bool HasInfSymbols();
    }
    public interface ICurrentSignalsEx : ICurrentSignals, ICurrentSelectionEx<SignalIdOwned> { }
    public interface ICurrentStrategiesEx : ICurrentStrategies, ICurrentSelectionEx<int> { }
    public interface ICurrentSymbolListEx : ICurrentSymbolList, ICurrentSelectionEx<int> { }
    public interface ICurrentSignalListEx : ICurrentSignalList, ICurrentSelectionEx<int> { }
}
