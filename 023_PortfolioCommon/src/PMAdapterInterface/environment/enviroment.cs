/*
 * Declares the shared environment of the portfolio UI: event IDs, change categories, selection
 * contracts and the modes it runs in. IEventsGeneratorsFactory hands out an IEventGenerator per
 * EventsID, while IChangesNotifier registers ChangesHandler callbacks per ChangesCategory.
 * IEnvironment ties these together with the current-selection objects, the current Mode and the
 * DataMediator. Selections expose Count and an indexer through ICurrentSelection, and change
 * asynchronously through ICurrentSelectionEx.
 */
using System;
using System.Collections.Generic;
using PMAdapterInterface.portfolio;

namespace PMAdapterInterface.environment
{  
    /// <summary>
    /// EventsID and ChangesCategory are separate enums whose members and values differ.
    /// EventsID.StrategyChange is 3, while ChangesCategory value 3 is StrategyNameChanged, so
    /// casting one to the other does not match by name.
    /// </summary>
    public enum EventsID
    {
        GridContentChange,
        StrategiesCollectionChange,
        CurrentSelectionChange,
        StrategyChange,
        StrategyNameChanged,
        DefaultSymbolInfoChange,
        GridErroneousRows,
        CalculationResultsChange,
        WorkspaceChange,
        WorkspaceNameChange,
        ClipBoardContentChange,
        SignalsCollectionChange,
        StartRTCalc,
        StopRTCalc,
        PMMSignalChanged,
        ModeChanged,
        ProbablySignalsInputsChanged,
        DataRangeTypeChanged,
        StartTest,
        StopTest,
        WSPLoadEvent,
        WORKSPACE_CHANGED_EVENT,
        VerifyData,
        RunBackTestBegin,
        RunBackTestEnd,
        PortfolioChanged,
    }

    public enum ChangesCategory
    {
        GridContentChange,
        StrategiesCollectionChange,
        CurrentSelectionChange,
        StrategyNameChanged,

        CalculationExecutionChange,
        CalculationResultsChange,

        DefaultSymbolInfoChange,
        GridErroneousRows,
        WorkspaceChange,
        WorkspaceNameChange,
        ClipBoardContentChange,
        SignalsCollectionChange,

        StartRTCalc,
        StopRTCalc,
        PMMSignalChanged,
        CurrentModeChanged,
        ProbablySignalsInputsChanged,
        DataRangeTypeChanged,
        WSPCompleteLoadEvent,
        GeneralInitChanged,
        SwitchRTmodeOn,
        SwitchRTmodeOff,
        TradingModeChanged,
        WorkspaceLoadingChanged,
    }

    /// <summary>
    /// The payload is an untyped object, so each subscriber must know what the sender passes and
    /// cast it.
    /// </summary>
    public delegate void ChangesHandler(object data);

    public interface IChangesNotifier
    {
        void Subscribe(ChangesCategory cat, ChangesHandler subscriber);
        void UnSubscribe(ChangesCategory cat, ChangesHandler subscriber);
    }

    public interface IChangesNotifierHighPriority
    {
        void SubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber);
        void UnSubscribeHighPriority(ChangesCategory cat, ChangesHandler subscriber);
    }

    public interface IEventGenerator
    {
        event ChangesHandler Changes;
        void Generate(object data);
        void GenerateAsync(object data);
    }

    public interface IEventsGeneratorsFactory
    {
        IEventGenerator GetGenerator(EventsID ID);
    }

    public interface ICurrentContext
    {
        int Count { get; }
    }

    public interface ICurrentSelection<T> : ICurrentContext
    {        
        T this[int index] { get; }
    }

    /// <summary>
    /// Current&lt;T&gt; implements both overloads by queueing the selection change on an active
    /// object, so they return before the change is applied.
    /// </summary>
    public interface ICurrentSelectionEx<T> 
    {
        void SelectAsync(T _selection);
        void SelectAsync(List<T> _selection);
    }

    public interface IEnvironment
    {
        ICurrentSymbolsEx CurrentSymbols { get; }
        ICurrentSignalsEx CurrentSignals { get; }
        ICurrentStrategiesEx CurrentStrategies { get; }
        ICurrentSymbolListEx CurrentSymbolList { get; }
        ICurrentSignalListEx CurrentSignalList { get; }
        IEventsGeneratorsFactory EventsGenerators { get; }
        IChangesNotifier ChangesNotifier { get; }
        
        IntPtr MainHwnd { get; }

        Mode CurrentMode { get; set; }
        bool IsCurrentModeATorRT { get; }

        string WspName { get; set; }

        object ChartEvnts { get; }

        /// <summary>
        /// This property exposes the concrete PortfolioCommon.DataMediator class, not an interface,
        /// so implementers depend on that assembly.
        /// </summary>
        PortfolioCommon.DataMediator DataMediator { get; }
    }

    /// <summary>
    /// Original = 1, RT = 2, AT = 4 and AT_OPT = 8 are bits. Invariant = 1|2|4 = 7 and
    /// CurrentMode_All = 7|8 = 15. No member is 0, so default(Mode) has no name.
    /// </summary>
    [Flags]
    public enum Mode
    {
        Original = 0x01,
        RT = 0x02,
        AT = 0x04,
        Invariant = Original | RT | AT,
        AT_OPT = 0x08,
        CurrentMode_Default = Original,
        CurrentMode_All = Invariant | AT_OPT
    }
}
