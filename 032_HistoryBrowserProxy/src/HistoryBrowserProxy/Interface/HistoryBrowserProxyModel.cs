/*
 * Contracts shared by the log viewer and its proxy. IHBService is a duplex service that a client
 * calls to show views and to fetch order or settings data, and LoadingInfo is the progress
 * snapshot it returns. Log modules, events and views implement the other interfaces.
 * ILogsModuleExt lets a caller find lines by time or regex, turn line indexes into position and
 * size pairs, and then read the messages at those positions. Progress and search members take stop
 * checks (GetIsBreak, a Func<bool>) so long reads can be broken off, and the enums select actions,
 * search alignment and text columns.
 */
using HistoryBrowserProxy.ViewModel;
using System;
using System.Text.RegularExpressions;

namespace HistoryBrowserProxy.Interface
{
    /// <summary>
    /// View-model side of a log browser: the loaded modules, the current search and flags for
    /// pending operations. IsWaitAnyLongOperation has no setter, so callers can read it but cannot
    /// assign it, unlike the two flags beside it.
    /// </summary>
    public interface IBaseLogs
    {
        System.Collections.Generic.IEnumerable<HistoryBrowserProxy.ViewModel.LogsTreeViewHelper> ViewModules { get; }

        HistoryBrowserProxy.Model.Logs.SearchInfo SelectedSearchInfo { get; set; }
        /// <summary>
        /// Returns the LogsTreeViewHelper that belongs to the given module.
        /// </summary>
        HistoryBrowserProxy.ViewModel.LogsTreeViewHelper GetViewModule(HistoryBrowserProxy.Interface.ILogsModuleExt module);
        void ApplyChangesSearch(bool isClearSelection);
        bool IsWaitSearchOperation { get; set; }
        bool IsWaitLongOperation { get; set; }
        bool IsWaitAnyLongOperation { get; }
        uint CallIdSearch { get; set; }
    }
}

namespace HistoryBrowserProxy.Model
{
    /// <summary>
    /// LoadingInfo is a struct, so each LogsState result is a separate copy. A default value has
    /// IsExist and IsLoaded false, null strings, zero counters, and LastTimeLoaded equal to
    /// DateTime.MinValue.
    /// </summary>
    public struct LoadingInfo
    {
        public bool IsExist;

        public string Error;

        public bool IsLoaded;

        public bool IsHasChanged;

        public string DirRead;

        public int IdxDir;

        public int CountDirs;

        public string FileRead;

        public int IdxFile;

        public int CountFiles;

        public System.DateTime LastTimeLoaded;
    }
}

namespace HistoryBrowserProxy.Interface
{
    /// <summary>
    /// Interface HistoryBrowser WCF service.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(SessionMode = System.ServiceModel.SessionMode.Required, CallbackContract = typeof(HistoryBrowserProxy.Model_COM.IHBCallBack))]
    public interface IHBService
    {

        /// <summary>
        /// The contract requires a session and names IHBCallBack as its callback, so it needs a
        /// binding that supports sessions and duplex calls. Two-way operations such as Ping block
        /// the caller until the reply arrives, and they also carry service faults back to the
        /// caller.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay = false)]
        bool Ping();

        /// <summary>
        /// Show is one-way, so it returns once the message is sent; it gives no result and reports
        /// no service-side failure.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay = true)]
        void Show(HistoryBrowserProxy.Model_COM.ShowParameters parameters);

        [System.ServiceModel.OperationContractAttribute(IsOneWay = false)]
        HistoryBrowserProxy.Model.LoadingInfo LogsState(HistoryBrowserProxy.Model_COM.ShowParameters parameters);

        [System.ServiceModel.OperationContractAttribute(IsOneWay = false)]
        HistoryBrowserProxy.Model.DataContractObjects.SerializeRecordData[] GetHistoryOrderData(HistoryBrowserProxy.Model_COM.ShowParameters parameters);

        /// <summary>
        /// UnSubscribe is one-way as well, so the caller gets no confirmation that it took effect.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay = true)]
        void UnSubscribe(HistoryBrowserProxy.Model_COM.ShowParameters parameters);

        /// <summary>
        /// timeSettings is passed by ref, so the caller's value is sent and whatever the service
        /// sets is copied back when the call returns. orderData is sent as input together with
        /// mcOrderID.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(IsOneWay = false)]
        HistoryBrowserProxy.Model.DataContractObjects.SerializeRecordData[] GetSettingsForTimeData(HistoryBrowserProxy.Model_COM.ShowParameters parameters, ref long timeSettings, int mcOrderID, HistoryBrowserProxy.Model.DataContractObjects.SerializeRecordData[] orderData);
    }
}

namespace HistoryBrowserProxy
{
    /// <summary>
    /// ActionType and ObjectType take implicit values from 0, so inserting a member renumbers every
    /// member after it for any code that stores the numbers.
    /// </summary>
    public enum ActionType
    {
        eAct_Close,
        eAct_ChangePrice,
        eAct_ChangeQuantity,
        eAct_ReversePosition,
        eAct_Format,
        eAct_ChangePLView,
        eAct_AttachATM,
        eAct_AttachATM2Pos,
    }

    public enum ObjectType
    {
        eActObj_Order,
        eActObj_Position
    }
}

namespace HistoryBrowserProxy.EnumTypes
{
    public enum ETextViewActiveType
    {
        All,
        Search
    }

    /// <summary>
    /// The six alignments are the values passed to ILogsModuleExt.SearchNumLineByTimeTicks with a
    /// time in ticks.
    /// </summary>
    public enum ESearchAlign
    {
        LessStrictly,
        LessOrLeftEquals,
        LessOrRightEquals,
        MoreOrLeftEquals,
        MoreOrRightEquals,
        MoreStrictly
    }
    /// <summary>
    /// The process id has two entries, ProcessIdDec and ProcessIdHex, so it can be chosen in either
    /// base.
    /// </summary>
    public enum TextViewType
    {
        Date,
        Time,
        ModName,
        DirName,
        ProcessIdDec,
        ProcessIdHex,
        ThreadId,
        Code,
        NameTypeCode,
        InterfacesTypeCode,
    }
}

namespace HistoryBrowserProxy.Interface
{
    public interface ITaLogCustomFormat
    {
        /// <summary>
        /// Both flags default to false, so GetLogCustomFormat() with no arguments is the same as
        /// passing false, false.
        /// </summary>
        string GetLogCustomFormat(bool isLineBreakCollections = false, bool isLineBreakFields = false);
    }
}

#region Interface ILogsModuleExt
namespace HistoryBrowserProxy.Interface
{
    /// <summary>
    /// ILogsModuleBase holds only a path and a process id. ILogsModuleExt adds the time range,
    /// damage and bad-time markers, the session, and the line-reading methods.
    /// </summary>
    public interface ILogsModuleBase
    {
        string LogsPath { get; }
        int ProcessId { get; }
    }

    public interface ILogsModuleExt : ILogsModuleBase
    {
        System.DateTime DtStart { get; }
        System.DateTime DtEnd { get; }
        ILogsModuleExt[] AllModules { get; }
        System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<long>> MapCodes { get; }
        long CountFileLines { get; }
        long SearchNumLineByTimeTicks(long ticks, HistoryBrowserProxy.EnumTypes.ESearchAlign align);
        string ModuleName { get; }
        bool IsDamage { get; }
        System.DateTime DamageTime { get; }
        long DamageLine { get; }
        bool IsBadTime { get; }
        long BadTimeLine { get; }
        HistoryBrowserProxy.Model.Logs.LogsSession Session { get; }
        HistoryBrowserProxy.Model.Logs.ProductType ProcessType { get; }
        System.DateTime? ProcessCloseTimeTemp { get; }
        /// <summary>
        /// GetMessages takes the position and size pairs that GetMapLinesIndexesInfo(long[])
        /// returns, so a caller first turns line indexes into pairs and then reads the text for all
        /// of them in one call.
        /// </summary>
        string[] GetMessages(System.Collections.Generic.KeyValuePair<long, long>[] mapIndexes);
        /// <summary>
        /// GetMessagesWithTime consumes the time, position and size triples from
        /// GetMapLinesIndexesWithTimeInfo in the same way.
        /// </summary>
        HistoryBrowserProxy.Model.Logs.StructHelper<System.DateTime, string>[] GetMessagesWithTime(HistoryBrowserProxy.Model.Logs.StructHelper<System.DateTime, long, long>[] mapIndexes);
        /// <summary>
        /// GetMessage and GetMessageNative read one span, and the out values of the single-range
        /// GetMapLinesIndexesInfo overload have the same shape (start, length).
        /// </summary>
        string GetMessage(long StartPosition, long size);
        byte[] GetMessageNative(long StartPosition, long size);
        void GetMapLinesIndexesInfo(long index, long count, out long startValue, out long length);
        System.Collections.Generic.KeyValuePair<long, long>[] GetMapLinesIndexesInfo(long[] indexes);
        HistoryBrowserProxy.Model.Logs.StructHelper<System.DateTime, long, long>[] GetMapLinesIndexesWithTimeInfo(long[] indexes);
        /// <summary>
        /// isBreak is called to stop the search early, linesFilter defaults to null, and the
        /// matches come back as a long array.
        /// </summary>
        long[] GetLinesSearchRegex(Regex regex, Func<bool> isBreak, System.Collections.Generic.IEnumerable<long> linesFilter = null);
        long[] GetMapValues(long index, long count, HistoryBrowserProxy.Model.Logs.MapItemType type);
        /// <summary>
        /// This overload fills both indexes and times for one range in a single call, whereas the
        /// MapItemType overloads return only one kind per call.
        /// </summary>
        void GetMapValues(long index, long count, out long[] indexes, out long[] times);
        long[] GetMapValues(System.Collections.Generic.IEnumerable<long> indexes, HistoryBrowserProxy.Model.Logs.MapItemType type);
    }
}
#endregion

namespace HistoryBrowserProxy.Interface
{
    /// <summary>
    /// Interface of processing information reading loglab files.
    /// </summary>
    public interface IReadProgress
    {
        /// <summary>
        /// Name of the file read (full path)
        /// </summary>
        string FileRead { get; set; }

        /// <summary>
        /// Check stop reading timelogs files
        /// </summary>
        /// <returns>True - stop condition. False - continue reading files</returns>
        bool GetIsBreak();

        /// <summary>
        /// Name of the determined product based on timelogs files.
        /// </summary>
        string ProductLog { get; }

        /// <summary>
        /// Is hasing condition of the determined product. True - state of "product determined".
        /// </summary>
        bool IsDetectedProduct { get; }
    }
}

#region Event must implement the interface
namespace HistoryBrowserProxy.Interface
{
    /// <summary>
    /// An implementer must be an ITreeBase, must be disposable, and must enumerate ITreeBase items
    /// both generically and non-generically. OrderZ is the only member declared here with a setter.
    /// </summary>
    public interface ITimeEvent : BrineLia.ITreeBase, System.IDisposable, System.Collections.Generic.IEnumerable<BrineLia.ITreeBase>, System.Collections.IEnumerable
    {
        string Name { get; }
        System.DateTime TimeEvent { get; }
        int OrderZ { get; set; }
        string InstanceName { get; }
        string DebugInfo { get; }
        bool IsView { get; }
    }
}
#endregion
namespace HistoryBrowserProxy.Interface
{
    public interface IRecordView
    {
        HistoryBrowserProxy.Model.Logs.RecordData RData { get; }
    }
}
namespace HistoryBrowserProxy.Interface
{
    public interface IViewHistoryOrder
    {
        string GetHistoryOrderToolTip();
        string GetHistoryOrderTitle();
        /// <summary>
        /// Supplies the title, the tooltip text and the background brush used to present a history
        /// order.
        /// </summary>
        System.Windows.Media.Brush GetBackground();
    }
}
