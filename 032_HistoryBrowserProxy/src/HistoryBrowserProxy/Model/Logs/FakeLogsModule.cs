/*
 * Gives an ILogsModuleExt that carries only a log path and a process id. The constructor copies
 * those two from another module and derives the module name from the path. Every member that would
 * read, search or map lines answers with a fixed empty result: zero counts, empty arrays, -1 or
 * MinValue times. Callers can therefore treat it like any module without opening files.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.Interface;

namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// The module of a record that came over the service (SerializeRecordData): only its path and
    /// process id travel, so it holds no lines; everything that reads lines finds none.
    /// </summary>
    public class FakeLogsModule : ILogsModuleExt
    {
        public FakeLogsModule(ILogsModuleBase module)
        {
            // A null module leaves LogsPath null and ProcessId zero.
            LogsPath = module != null ? module.LogsPath : null;
            ProcessId = module != null ? module.ProcessId : 0;
            // The name is derived only when there is a path, so a null module gives an empty name
            // and GetModuleName is never called with null.
            ModuleName = LogsPath != null ? LogsModule.GetModuleName(LogsPath) : string.Empty;
        }

        public string LogsPath { get; private set; }
        public int ProcessId { get; private set; }
        public string ModuleName { get; private set; }
        /// <summary>
        /// Start and end are both DateTime.MinValue, so the module covers no span of time.
        /// </summary>
        public DateTime DtStart { get { return DateTime.MinValue; } }
        public DateTime DtEnd { get { return DateTime.MinValue; } }
        /// <summary>
        /// Each call builds a new one-element array holding this module, so code that walks all
        /// modules still reaches it once.
        /// </summary>
        public ILogsModuleExt[] AllModules { get { return new ILogsModuleExt[] { this }; } }
        /// <summary>
        /// MapCodes is null rather than empty, and so is Session below, so callers that read them
        /// must check for null.
        /// </summary>
        public Dictionary<string, List<long>> MapCodes { get { return null; } }
        public long CountFileLines { get { return 0; } }
        public bool IsDamage { get { return false; } }
        public DateTime DamageTime { get { return DateTime.MinValue; } }
        public long DamageLine { get { return 0; } }
        public bool IsBadTime { get { return false; } }
        public long BadTimeLine { get { return 0; } }
        public LogsSession Session { get { return null; } }
        public ProductType ProcessType { get { return ProductType.Unknown; } }
        public DateTime? ProcessCloseTimeTemp { get { return null; } }

        /// <summary>
        /// Returns -1, meaning no line is found, whatever ticks or align are passed.
        /// </summary>
        public long SearchNumLineByTimeTicks(long ticks, ESearchAlign align) { return -1; }
        public string[] GetMessages(KeyValuePair<long, long>[] mapIndexes) { return new string[0]; }
        public StructHelper<DateTime, string>[] GetMessagesWithTime(StructHelper<DateTime, long, long>[] mapIndexes) { return new StructHelper<DateTime, string>[0]; }
        public string GetMessage(long StartPosition, long size) { return string.Empty; }
        public byte[] GetMessageNative(long StartPosition, long size) { return new byte[0]; }
        public void GetMapLinesIndexesInfo(long index, long count, out long startValue, out long length) { startValue = 0; length = 0; }
        public KeyValuePair<long, long>[] GetMapLinesIndexesInfo(long[] indexes) { return new KeyValuePair<long, long>[0]; }
        public StructHelper<DateTime, long, long>[] GetMapLinesIndexesWithTimeInfo(long[] indexes) { return new StructHelper<DateTime, long, long>[0]; }
        public long[] GetLinesSearchRegex(Regex regex, Func<bool> isBreak, IEnumerable<long> linesFilter = null) { return new long[0]; }
        public long[] GetMapValues(long index, long count, MapItemType type) { return new long[0]; }
        /// <summary>
        /// Both out arrays are empty rather than null, so their lengths can be read directly.
        /// </summary>
        public void GetMapValues(long index, long count, out long[] indexes, out long[] times) { indexes = new long[0]; times = new long[0]; }
        public long[] GetMapValues(IEnumerable<long> indexes, MapItemType type) { return new long[0]; }
    }
}
