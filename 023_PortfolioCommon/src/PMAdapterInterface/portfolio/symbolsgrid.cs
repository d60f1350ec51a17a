namespace PMAdapterInterface.portfolio
{
    /// <summary>The grid's cells as text.</summary>
    public interface ISymbolsGridStrings : IGridDataRead<string> { }

    /// <summary>The grid's cells as instruments; an empty cell holds an empty instrument.</summary>
    public interface ISymbolsGridSymbols : IGridData<Instrument> { }

    /// <summary>Whether each cell is erroneous.</summary>
    public interface ISymbolsGridAttributes : IGridDataRead<bool> { }

    /// <summary>The strategies one auto-trading profile runs.</summary>
    public interface IStrategyATCollection : ICollection<IStrategyAT> { }
}
