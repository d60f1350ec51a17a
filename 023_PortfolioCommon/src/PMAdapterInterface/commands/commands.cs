/*
 * Defines the command vocabulary of the portfolio adapter and the contracts for running commands.
 * ICommandsCollection looks up a fixed ICommand by CommandID, or creates an IDynamicCommand bound
 * to an ICurrentContext. A dynamic command is first asked which DropDirection it allows for a
 * context, then run with a chosen destination. Refresh on the collection and the Changed event on
 * each command let callers re-read command state. Many CommandID members carry the
 * CalcModeDependence attribute, which code reading the enum can check per member.
 */
using System;
using PMAdapterInterface.environment;
namespace PMAdapterInterface.commands
{    
    public enum CommandID
    {
        /// <summary>
        /// None = 0 is what an unset CommandID holds. The later members take implicit sequential
        /// values, so inserting one in the middle shifts every value after it, which matters
        /// wherever IDs travel as int, as in DoCmdID.
        /// </summary>
        None = 0,

        [CalcModeDependence] FormatSymbolsWithoutAdding,
        [CalcModeDependence] FormatInstrumentsWithAdding,
        [CalcModeDependence] ManualEditSymbol,
        [CalcModeDependence] InsertTradeableSymbol,
        [CalcModeDependence] FormatTradeableInstrument,
        [CalcModeDependence] InsertInformationalSymbol,
        [CalcModeDependence] DeleteRow,

        // strategies related commands
        [CalcModeDependence] AddStrategy,
        [CalcModeDependence] RemoveStrategy,
        [CalcModeDependence] MoveStrategyDown,
        [CalcModeDependence] MoveStrategyUp,
        [CalcModeDependence] ShowStrategyProperties,
        [CalcModeDependence] ShowStrategySignals,
        [CalcModeDependence] CloneStrategy,

        // symbols related commands
        [CalcModeDependence] MoveTradeableSymbolDown,
        [CalcModeDependence] MoveTradeableSymbolUp,
        [CalcModeDependence] MoveInformationSymbolUp,
        [CalcModeDependence] MoveInformationSymbolDown,
        [CalcModeDependence] RemoveTradeableInstrument,
        [CalcModeDependence] ClearInstrument,

        BackTest,
        RTBackTest,
        AutoTrade,
        Optimize,

        FinishRT,

        CopyGridSymbolsToClipboard,
        [CalcModeDependence] PasteGridSymbolsFromClipboard,
        ShowPerformanceReport,
        ShowOptimizationReport,
        ShowClassicOptimizationReport,
        ShowWFOOptimizationReport,
        ShowRTProgress,
        ShowATProgress,
        StopRTCalc,

        [CalcModeDependence] ImportInstrumentList,
        ExportInstrumentList,

        [CalcModeDependence] AddSignals,
        [CalcModeDependence] SelectPMMSignals,
        [CalcModeDependence] FormatPMMSignal,
        [CalcModeDependence] RemoveSignal,
        [CalcModeDependence] FormatSignal,
        [CalcModeDependence] RemovePMMSignal,
        [CalcModeDependence] MoveSignalUp,
        [CalcModeDependence] MoveSignalDown,
        OpenSignal,
        CopySignal,
        [CalcModeDependence] PasteToSignalList,

        CopySignalList,
        CopySymbolList,
        [CalcModeDependence] PasteToStrategy,
        CopySymbolsRow,
        [CalcModeDependence] PasteToSymbolList,
        [CalcModeDependence] PasteToTradeableSymbol,

        [CalcModeDependence] DragDropStrategy,
        [CalcModeDependence] DragDropSignalList,
        [CalcModeDependence] DragDropSymbolList,
        [CalcModeDependence] DragDropSignal,
        [CalcModeDependence] DragDropTradeableSymbol,
        [CalcModeDependence] DragDropInformationSymbol,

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
        StopATImmediately,

        [CalcModeDependence] CopyStrategy,
        [CalcModeDependence] PasteStrategy,
        StopATAfterHibernate,
    }

    /// <summary>
    /// Up, Into and Down are separate bits, so one value can allow several positions at once, for
    /// example Up | Down = 5.
    /// </summary>
    [Flags]
    public enum DropDirection
    {
        None = 0, Up = 1, Into = 2, Down = 4,
        /// <summary>
        /// These aliases share values with None, Up and Down, so ToBegin == Up and ToEnd == Down;
        /// ToString may print either name for such a value.
        /// </summary>
        NoDrop = None, ToBegin = Up, ToEnd = Down
    }

    public interface ICommand
    {
        event ChangesHandler Changed;
        void Do();
        /// <summary>
        /// The ID here is a plain int, so a CommandID must be cast to call it.
        /// </summary>
        void DoCmdID(int cmdID);
        void Do(object _data);
        void DoCmdID(int cmdID, object _data);
        bool Enabled { get; }
        bool EnabledAlways { get; }
    }

	public interface ICommandsCollection
	{
		ICommand GetCommand(CommandID id);
		/// <summary>
		/// IDynamicCommand is IDisposable, so the caller that creates it owns it and disposes it
		/// when the drag or action is over.
		/// </summary>
		IDynamicCommand CreateDynamicCommand( CommandID id , ICurrentContext _context );
	    void Refresh();
	}

	public interface IDynamicCommand : IDisposable
	{
		DropDirection GetDropDirection( ICurrentContext _context );
		void Do( ICurrentContext _context, DropDirection _destination );
	}
}
