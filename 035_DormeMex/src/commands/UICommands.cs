/*
 * Defines the numeric IDs of UI commands and the kinds of UI element that can trigger them. Also
 * defines a collection that looks up commands by ID, creates context-bound dynamic commands and
 * refreshes itself for a portfolio manager.
 */
namespace DormeMex.commands
{
	using PMAdapterInterface.commands;
	using PMAdapterInterface.environment;
	using PMAdapterInterface.portfolio;
	#region Commands IDs
	public enum UICommandID
	{
		/// <summary>
		/// Members count up from 1 unless given a value, so DeleteRow is 7 and FormatPMMSignal is
		/// 39. The signal commands are pinned to 40 through 46 out of source order; for example,
		/// FormatSignal is 41, MoveSignalDown is 44 and PasteToSignalList is 47.
		/// </summary>
		FormatSymbolsWithoutAdding = 1,
		FormatInstrumentsWithAdding,
		ManualEditSymbol,
		InsertTradeableSymbol,
		FormatTradeableInstrument,
		InsertInformationalSymbol,
        DeleteRow,
		AddStrategy,
		RemoveStrategy,
		MoveStrategyDown,
		MoveStrategyUp,
		ShowStrategyProperties,
		ShowStrategySignals,
        CloneStrategy,

		MoveTradeableSymbolDown,
		MoveTradeableSymbolUp,

		MoveInformationSymbolUp,
		MoveInformationSymbolDown,

		RemoveTradeableInstrument,
		ClearInstrument,

		BackTest,
		RTBackTest,
		AutoTrade,
		Optimize, 

        FinishRT,
        
		CopyGridSymbolsToClipboard,
		PasteGridSymbolsFromClipboard,
        
		ShowPerformanceReport,
		ShowOptimizationReport,
        ShowClassicOptimizationReport,
        ShowWFOOptimizationReport,
		ShowRTProgress,
		ShowATProgress,
		StopRTCalc,
		ImportInstrumentList,
		ExportInstrumentList,
        AddSignals,
        SelectPMMSignals,
        FormatPMMSignal,
        /// <summary>
        /// Adding a member above this point would push FormatPMMSignal to 40, where it would
        /// silently share a value with RemoveSignal.
        /// </summary>
        RemovePMMSignal = 42,
		RemoveSignal = 40,
		// "Edit Signal"
		FormatSignal,
		// "Open Signal File"
		OpenSignal = 45,
        // "Move Signal Up"
        MoveSignalUp = 43,
        // "Move Signal Down"
        MoveSignalDown,
		CopySignal = 46,
		PasteToSignalList,
		CopySignalList,
		CopySymbolList,
		PasteToStrategy,
		CopySymbolsRow,
		PasteToSymbolList,
		PasteToTradeableSymbol,
        DragDropStrategy,
        DragDropSignalList,
        DragDropSymbolList,
		DragDropSignal, 
		DragDropTradeableSymbol,
        DragDropInformationSymbol,
		CheckAllStrategies, 
		UncheckAllStrategies, 
		Check, 
		UnCheck,
		CheckInverse,
		CopyCSVInstruments,
		CopyCSVSignals,
		PasteAllCSV,
		PasteCSV,
		ApplyAllCSV,
		ApplyCSV,
		/// <summary>
		/// ApplyCSV above is 70, so the explicit 72 here means no member takes 71.
		/// </summary>
		CopyStrategy = 72,
		PasteStrategy,
		NewPortfolio,
		SavePortfolio,
		SavePortfolioAs,
		LoadPortfolio,
		Preferences,
		RestartWithDefault,
		ExitApp,
		ViewDataRange,
		ViewStrategyTree,
		ViewSymbolList,
		ViewPortfolioSettings,
		ViewRTProgress,
        ViewATOPT,
		ViewPortfolioGraph,
		ViewPortfolioGraphSettings,
		ViewStrategyDetails,
		// "Rename Strategy"
		BeginRenameStrategy,
		EndRenameStrategy,
		//  "Expand All"
		TreeExpandAll,
		// "Collapse All"
		TreeCollapseAll,
		//AboutBox
		HelpAbout,

        Empty,
        GridSelectAllStrategySymbols,
        GoToFirstStrategyRow,
        GoToEndStrategyRow,
        CopyByHotkey,
        PasteByHotkey,
        DeleteByHotkey
	}
    /// <summary>
    /// MenuItemUpdatable casts this enum to CSGeneratorEnums.EUIElementType by number, so these
    /// values must line up with that enum.
    /// </summary>
    public enum EUIElementType
    {
        eUIHotKey = 0,
        eUIMenu = 1,
        eUIToolBar = 2,
    }
	#endregion
	public interface ICommandsCollection
	{
		ICommand GetCommand(UICommandID id);
		IDynamicCommand CreateDynamicCommand(UICommandID id, ICurrentContext _context);
		void Refresh(IPortfolioManager _portfolioManager);
	}
}
