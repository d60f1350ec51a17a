/*
 * Declares the interfaces through which the UI reads and edits a portfolio. IPortfolioManager is
 * the root, reaching commands, strategies, symbol and portfolio settings, default symbol info,
 * AT/RT data, resolution plugins and signal info. Each IPortfolioStrategy owns a symbols grid and
 * a signal collection. The AT side groups strategies per profile and account, each with
 * performance figures and a control for pausing or closing positions. Collections report edits
 * through Added, Changed and Removed events built on the delegates declared at the top.
 */
using System.Collections;
using System.Collections.Generic;
using PMAdapterInterface.commands;
using PowerLanguage;
using PMAdapterInterface.environment;
using System;

namespace PMAdapterInterface.portfolio
{
    /// <summary>
    /// The params array lets a handler be raised with one item or with several in a single call.
    /// </summary>
    public delegate void TItemsAddedDeleted<T>(params T[] items);
    public delegate void TItemsChanged<T>(T[] items, int[] indexes);

    /// <summary>
    /// The values are set explicitly. Casting an int that matches none of them gives an unnamed
    /// DataServerMode rather than an error.
    /// </summary>
    public enum DataServerMode
    {
        OnDemand = 268435456,
        OnLine = 536870912,
        OffLineDemand = 805306368,
        Offline = 1073741824,
    }

    /// <summary>
    /// Inside this namespace, plain ICollection&lt;T&gt; names this interface and not
    /// System.Collections.Generic.ICollection&lt;T&gt;. IPortfolioAT below relies on that.
    /// </summary>
    public interface ICollection<T> : IList<T>
    {
        event TItemsAddedDeleted<T> Added;
        event TItemsChanged<T> Changed;
        event TItemsAddedDeleted<T> Removed;
	}

	public interface IDefaultSymbolsInfo
	{
		PMAdapterInterface.Instrument Defaults { get; set; }
		void			ResetSessionType();
	}

    /// <summary>
    /// IGridDataRead offers read-only access and IGridData read-write access, each addressed by a
    /// GridRC or by a row and column pair.
    /// </summary>
    public interface IGridDataRead<T>
    {
        T this[GridRC rc] { get; }
        T this[int row, int column] { get; }
	}
	
	public interface IGridData<T>
	{
		T this[ GridRC rc ] {get; set;}
		T this[ int row, int column ] {get; set;}
    }
    
    public enum PosSizeType
    {
        PositionSize,
        PortfolioSize
    }

    public interface IPortfolioProperties
    {
        double TotalPositionSize { get; set; }
        double PositionSize { get; set; }
        double InitialCapital { get; set; }
        uint StdDevCount { get; set; }

        double MinAcceptRateReturn { get; set; }
        uint RiskAversion { get; set; }
        double InterestRate { get; set; }
        PotentialLossRules PotentialLossPerCtrct { get; }
        PotentialLossRules MarginPerCtrct { get; }

        IPrefCurrency Currency { get; }
    }

    public interface IPortfolioStrategies
    {
        int Count { get; }
        IPortfolioStrategy this[int index] { get; }
        IPortfolioStrategy AddStrategy(string name);
    }

    public interface IPortfolioStrategy
    {
        ISymbolsGrid Grid { get; }
        ISignalsCollection Signals { get; }
        string Name { get; set; }
        int NameLength { get; }
        bool Enabled { get; set; }
        IStrategyProperties Properties { get; }
    }

    public interface ISymbolsGrid
    {
        ISymbolsGridStrings Strings { get; }
        ISymbolsGridSymbols Symbols { get; }
        ISymbolsGridAttributes Attributes { get; }

        int RowCount { get; }
        int ColumnCount { get; }

        void DeleteSymbolRow(int row);
    }

    /// <summary>
    /// Only 0 and 2 are named here, so 1 converts to an unnamed TimeZoneMode.
    /// </summary>
    public enum TimeZoneMode { Local = 0, Exchange = 2 }
    public enum IntervalType { Back = 0, Date = 1 } ;

    public interface ISymbolsProperties
    {
        IntervalType IntervalType { get; set; }
        SBackInterval BackInterval { get; set; }
        SDateInterval DateInterval { get; set; }
        TimeZoneMode TimeZone { get; set; }
        DataServerMode ServerMode { get; set; }
        bool AnchorBackInterval { get; set; }
        bool AnchorDateInterval { get; set; }
        PMAdapterInterface.portfolio.ReloadType ReloadIntervalType { get; set; }
    }

    /// <summary>
    /// This is the non-generic IEnumerable, so foreach over it yields object, and each item must be
    /// cast to ISignal.
    /// </summary>
    public interface ISignalsCollection : IEnumerable
    {
        int Count { get; }
        ISignal this[int index] { get; }
    }

    public interface ISignal
    {
        string Name { get; }
        string InputsStr { get; }
        bool Enabled { get; set; }
        object SignalHelperPtr { get; }

        uint InputsCount { get; }
        int InputType(uint index);
        string InputName(uint index);
        string InputValue(uint index);
    }

	public interface IResolutionPluginParameter
	{
		uint	ID		{get;}
		string	Name	{get;}
		string	Value	{get;}
	}

	public interface IResolutionPlugin
	{
		uint	ID		{get;}
		string	Name	{get;}
		uint	CountParameters {get;}
		IResolutionPluginParameter	GetParameter(uint index);
	}

	public interface IResolutionPlugins
	{
		uint		Count {get;}
		IResolutionPlugin	GetPlugin(uint index);
	}

	public interface ISignalsInfo
	{
		uint		Count {get;}
    }

    /// <summary>
    /// The members have fixed explicit values, so an int read back from storage maps to a member
    /// only if it matches one exactly.
    /// </summary>
    public enum ReloadType
    {
        Disable = 0,
        All = 1,
        OneDayBack = 262145, TwoDaysBack = 262146, ThreeDaysBack = 262147,
        OnWeekBack = 327681, TwoWeeksBack = 327682,
        OneMonthBack = 393217
    }

	public interface IPortfolioAT : ICollection<IPortfolioStrategyAT>
	{
		IPortfolioBarPerformance BarPerformance { get; }
	}

	public interface IPortfolioBarPerformance : IROList<PortfolioBarPerformance>
	{
		int	Update();
	}

	/// <summary>
	/// Sequential layout with Pack = 8 keeps the fields in declared order. Three doubles and one
	/// long of 8 bytes each make 32 bytes with no padding, and reordering or adding fields changes
	/// that layout.
	/// </summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 8)]
	public struct PortfolioBarPerformance
	{
	    public double ClosedEquity;
	    public double OpenProfit;
	    public double RiskCapital;
	    public long TimeInTicks;
    }

	public interface IPortfolioBarPerformanceRaw
	{
		/// <summary>
		/// Update reports a range through two out parameters, while Get takes a start and a count,
		/// not an end index.
		/// </summary>
		void						Update(out int from, out int to);
		PortfolioBarPerformance[]	Get(int from, int count);
    }

    /// <summary>
    /// The manager is IDisposable, so whoever creates it must dispose it.
    /// </summary>
    public interface IPortfolioManager : IDisposable
    {
        ICommandsCollection Commands { get; }
        IPortfolioStrategies Strategies { get; }
        ISymbolsProperties SymbolsCommonSettings { get; }
        IPortfolioProperties PortfolioProperties { get; }
        IDefaultSymbolsInfo DefaultSymbolInfo { get; }
        IPortfolioAT ATRT { get; }
        IResolutionPlugins ResolutionPlugins { get; }
        ISignalsInfo Signals { get; }

        PMAdapterInterface.Instrument FindGlobalSymbol(string symbolName, string datafeed);
        DataServerMode ServerMode { get; set; }

        string PMMSignal { get; }
    }

    public interface IPortfolioStrategyAT : IDisposable
    {
        string Name { get; }
        string Profile { get; }
        string Account { get; }
        ATMode ATMode { get; }

        IStrategyATCollection Strategies { get; }

        void Update();
    }

	public interface IStrategyAT : IDisposable
	{
		string	Instrument { get; }
        IStrategyATControl Control { get; }
		StrategyATPerformance	BackTestPerformance { get; }
		StrategyATPerformance	ATPerformance { get; }

        IPortfolioStrategy PortfolioStrategy { get; }
        string  Profile { get; }
        string  Account { get; }
        string  Status { get; }
        ATMode  ATMode { get; }

		int		ELTraderID { get; }
        string SerializedInstrumentChartContent { get; }

		bool	Update( );
        object StrategyOrderList { get; }
    }

    /// <summary>
    /// Async = 0 is the value of an unset ATMode.
    /// </summary>
    public enum ATMode { Async= 0 , Sync = 1 }

    /// <summary>
    /// Properties that return this struct return a copy, so setting a field on the returned value
    /// does not change the source.
    /// </summary>
    public struct StrategyATPerformance
    {
        public double NetProfit;
        public int Position;
        public double OpenPL;
        public double EntryPrice;
        public double Risk;
    }

    public interface IStrategyATControl
    {
        bool Pause { get; set; }
        void ClosePosition();
    }

    public interface IStrategyProperties
    {
        /// <summary>
        /// Broker Name as string
        /// </summary>
        string Broker { get; }

        /// <summary>
        /// Broker ID
        /// </summary>
        object IBroker { get; }
    }

    public interface IPrefCurrency
    {
        IEnumerable<string> Items { get; }
        string Value { get; set; }
        string ValueSign { get; }
        /// <summary>
        /// Raised through a plain EventHandler, so subscribers must read Value again to get the new
        /// currency.
        /// </summary>
        event EventHandler Changed;
    }    
}
