/*
 * Indexes one text log file, together with archived copies of it found in zip files beside it, so
 * that lines can be fetched, searched and located by time without rereading the whole file.
 * FillModule unpacks each matching zip into a temporary directory as a child module. It then scans
 * the file's bytes once, recording for every line its start offset and the time carried over from
 * the most recent timestamped line, and writes these as 16-byte entries into an in-memory mapped
 * index. Along the way it groups coded records by code and compares ZZ records with a value from a
 * log client. The other lookups read that index and then the log itself through short-lived
 * read-only memory-mapped views opened by ActionMMFRead. Readers register in a shared counter
 * while they use the index, and FillModule and Dispose clear the usable flag and wait for that
 * counter to reach zero before replacing or releasing the index.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using System.Threading;

using BrineLia;
using HistoryBrowserProxy.EnumTypes;
using HistoryBrowserProxy.Interface;

using TALogProxy;



namespace HistoryBrowserProxy.Model.Logs
{
    /// <summary>
    /// A module built with a LogsDirectory parent is a top module; one built with another
    /// LogsModule as parent is an archive copy unpacked by that parent, and it reaches the module
    /// list, the session and FirstParent through that parent.
    /// </summary>
    public class LogsModule : LogsBase, Interface.ILogsModuleExt, Interface.ILogsModuleBase
    {
        /// <summary>
        /// Matches "_&lt;letters and digits&gt;_&lt;digits&gt;_Trace" in a path; group 2, the
        /// digits, becomes ProcessId and the text before the match becomes the module name, both in
        /// the constructor and in GetModuleName.
        /// </summary>
        public static string fileProcessId = @"_([0-9A-Z]*)_(\d+)_Trace";

        // [0x424][18.03.2014 11:47:50.1724]  : Cache - 1D: close set 110 [id:2668]

        // Variables For SearchNumLineByTimeTicks
        private bool _isAllowedUseIndexes = false;
        /// <summary>
        /// _syncAllowedIndexes guards setting _isAllowedUseIndexes, and _syncUsedIndexes guards
        /// _UsedIndexes, the number of calls currently reading mmfIndexes. Each index reader
        /// returns early when the flag is false, else increments the count and decrements it in
        /// finally; FillModule and Dispose clear the flag and sleep until the count is zero before
        /// disposing the map.
        /// </summary>
        private object _syncAllowedIndexes = new object();
        private object _syncUsedIndexes = new object();
        private int _UsedIndexes = 0;

        /// <summary>
        /// Matches a two-character alphanumeric code in braces at the start of a line.
        /// </summary>
        public static string patCode = @"^\{([0-9a-zA-Z]{2})\}";
        /// <summary>
        /// A bracketed record id made of digits, 'x' and uppercase letters, captured without the
        /// brackets.
        /// </summary>
        public static string patId = @"\[([0-9xA-Z]*)\]";
        /// <summary>
        /// A parenthesised timestamp whose groups are day, month, year, hour, minute, second and
        /// fraction in that order; \W+ allows any non-word gap between date and time. FillModule
        /// passes the fraction to DateTime as milliseconds, so it has to be at most 999.
        /// </summary>
        public static string patDT = @"\((\d+)\.(\d+)\.(\d+)\W+(\d+):(\d+):(\d+)\.(\d+)\)";

        /// <summary>
        /// The old record header: the bracketed id directly followed by the parenthesised
        /// timestamp, so group 1 is the id and groups 2 to 8 are the date and time parts.
        /// </summary>
        public static string pat = String.Format("{0}{1}", patId, patDT);

        /// <summary>
        /// Day.month.year/hour:minute:second.fraction followed by a space, shared by both new-style
        /// headers.
        /// </summary>
        public static string patNewDT = @"(\d+)\.(\d+)\.(\d+)/(\d+):(\d+):(\d+)\.(\d+) ";
        /// <summary>
        /// Exactly four alphanumeric characters, the record id in new-style headers.
        /// </summary>
        public static string patNewId = @"([0-9a-zA-Z]{4})";
        /// <summary>
        /// Exactly two alphanumeric characters, the record code in coded headers.
        /// </summary>
        public static string patNewCode = @"([0-9a-zA-Z]{2})";
        /// <summary>
        /// New header without a code, "IIII-&lt;time&gt;": group 1 is the id and groups 2 to 8 the
        /// time parts, the same numbering as pat.
        /// </summary>
        public static string patNewNotCode = String.Format(@"^{0}-{1}", patNewId, patNewDT);
        /// <summary>
        /// New header with a code, "CC-IIII-&lt;time&gt;": group 1 is the code, group 2 the id, and
        /// the time parts shift to groups 3 to 9, which is why FillModule reads them one group
        /// later.
        /// </summary>
        public static string patNewWithCode = String.Format(@"^{0}-{1}-{2}", patNewCode, patNewId, patNewDT);

        public IEnumerable<LogsModule> ArhiveModules { get { return _arhiveModules; } }
        /// <summary>
        /// Any module in a family returns the same array: an archive child defers to its parent,
        /// and the top module returns itself followed by its direct archive modules.
        /// </summary>
        public ILogsModuleExt[] AllModules
        {
            get
            {
                if (ParentModule != null) return ParentModule.AllModules;

                return (new LogsModule[] { this }).Union(ArhiveModules).ToArray();
            }
        }

        /// <summary>
        /// Child modules for the archived copies, added by FillModule in zip-file order and
        /// disposed by Dispose.
        /// </summary>
        private List<LogsModule> _arhiveModules = new List<LogsModule>();

        public LogsModule ParentModule { get { return _parentModule; } private set { _parentModule = value; } }
        /// <summary>
        /// Byte offset one past the parsed data; it closes the range of the last line and bounds
        /// the whole-file text searches.
        /// </summary>
        public long RecordEndPos { get; private set; }


        public LogsDirectory Parent { get; private set; }
        public DateTime DtStart { get; private set; }
        public DateTime DtEnd { get; private set; }
        public int ProcessId { get; private set; }
        /// <summary>
        /// File length in bytes from the last FillModule; compared with the file on disk to detect
        /// change, and the divisor for the parse progress percentage.
        /// </summary>
        public long LengthFile { get; private set; }
        /// <summary>
        /// Number of index entries, one per line found by FillModule; every index lookup clamps or
        /// checks line numbers against it.
        /// </summary>
        public long CountFileLines { get; private set; }
        /// <summary>
        /// Total line count of this module and of its archive copies, gathered through AllModules.
        /// </summary>
        public decimal CountAllModulesLines { get { return AllModules.Sum(m => m.CountFileLines); } }
        /// <summary>
        /// Encoding detected by StreamReader on the first full parse and kept afterwards; all
        /// message decoding and search-pattern encoding go through it.
        /// </summary>
        public System.Text.Encoding Encoder { get; private set; }

        /// <summary>
        /// Bytes that can open an old-style record; only lines starting with one of them are tried
        /// against pat.
        /// </summary>
        private char[] cStartRecords = new char[] { '[', '{' };
        /// <summary>
        /// The separator looked for at bytes 2 to 5 of a line before the new-style headers are
        /// tried.
        /// </summary>
        private char[] cStartRecordsNew = new char[] { '-' };

        public HBGlobalSettings GlobalSettings { get { return HBGlobalSettings.Instance; } }

        /// <summary>
        /// Size of one index entry: 8 bytes of line start offset, then 8 bytes of DateTime ticks.
        /// </summary>
        private long _mapItemSize = 16;
        /// <summary>
        /// Chunk size for the byte-by-byte scans of the log file.
        /// </summary>
        private int baseCBuffer = 4096;

        /// <summary>
        /// Set when a ZZ record's text differs from the log client's hash; DamageTime is that
        /// record's time and DamageLine is recordsIndex.Count + 1 at that moment, two more than the
        /// record's zero-based line index.
        /// </summary>
        public bool IsDamage { get; private set; }
        public DateTime DamageTime { get; private set; }
        public long DamageLine { get; private set; }
        /// <summary>
        /// Set when a line's time is earlier than the line before it; BadTimeLine is that line's
        /// zero-based index plus one. Only the first such line is recorded.
        /// </summary>
        public bool IsBadTime { get; private set; }
        public long BadTimeLine { get; private set; }

        /// <summary>
        /// The part of Name before the process-id part; stays null when the path doesn't match
        /// fileProcessId.
        /// </summary>
        public string ModuleName { get; private set; }

        /// <summary>The kind of process that wrote the log, told by its module name.</summary>
        public ProductType ProcessType
        {
            get
            {
                var name = ModuleName ?? string.Empty;
                // Server is checked first, so a name containing both words yields ProxyServer.
                if (name.IndexOf("Server", StringComparison.OrdinalIgnoreCase) >= 0) return ProductType.ProxyServer;
                if (name.IndexOf("Client", StringComparison.OrdinalIgnoreCase) >= 0) return ProductType.ProxyClient;
                return ProductType.Unknown;
            }
        }

        /// <summary>
        /// When the process closed: the time of the last closing record in its logs (a container or
        /// trading server destroyed), else null for a process still running at their end.
        /// </summary>
        public DateTime? ProcessCloseTimeTemp
        {
            get
            {
                // For each module with coded records, takes the last line recorded under code M1
                // and under code S1, when present, and reads that line's time from the index.
                // GetMapValues returns nothing while an index is being rebuilt, which leaves that
                // module out.
                var times = AllModules.Where(m => m.MapCodes != null)
                    .SelectMany(m => new[] { "M1", "S1" }.Where(m.MapCodes.ContainsKey)
                        .SelectMany(c => m.GetMapValues(new[] { m.MapCodes[c].Last() }, MapItemType.Time))).ToArray();
                // The latest of those times wins; with no such records the result is null.
                return times.Any() ? new DateTime(times.Max()) : (DateTime?)null;
            }
        }

        /// <summary>
        /// Creation time seen by the last FillModule; a different time on disk means the file was
        /// replaced.
        /// </summary>
        private DateTime _creationTime = DateTime.MinValue;
        /// <summary>
        /// Zip paths already handled; CheckIsHasChanged and FillModule compare its count with a
        /// fresh GetZipModules.
        /// </summary>
        private List<string> _zipModules = new List<string>();

        private LogsModule _parentModule;
        /// <summary>
        /// Created at the first coded record of a parse and fed every coded line except ZZ; its
        /// GetHash value is what ZZ records are checked against. Reset to null before each full
        /// parse.
        /// </summary>
        private TALogClient _logClient;
        /// <summary>
        /// Memory map holding the 16-byte entries, one per line, in line order; replaced on each
        /// FillModule.
        /// </summary>
        private System.IO.MemoryMappedFiles.MemoryMappedFile mmfIndexes;
        /// <summary>
        /// Temporary directory for unpacked archives, created on first need and deleted by Dispose.
        /// </summary>
        private string _tempPath;

        /// <summary>
        /// Record code mapped to the zero-based lines that carry it, in file order; null until a
        /// coded record is parsed.
        /// </summary>
        public Dictionary<string, List<long>> MapCodes { get; private set; }

        /// <summary>
        /// Walks ParentModule links up to the top module, then returns that module if it has no
        /// directory, or else its directory's FirstParent.
        /// </summary>
        public override LogsBase FirstParent
        {
            get
            {
                var module = this;
                while (module.ParentModule != null)
                    module = module.ParentModule;

                if (module.Parent == null)
                    return module;

                return module.Parent.FirstParent;
            }
        }

        /// <summary>
        /// Taken from the directory when there is one, else from the parent module, so archive
        /// modules share their top module's session; null when neither exists.
        /// </summary>
        public LogsSession Session
        {
            get
            {
                if (Parent != null)
                    return Parent.Session;

                if (ParentModule != null)
                    return ParentModule.Session;

                return null;
            }
        }

        /// <summary>
        /// Throws before any parsing when the extension, compared case-insensitively, isn't .txt.
        /// Parsing happens here through FillModule, so construction reads the whole file and
        /// recursively builds archive modules.
        /// </summary>
        public LogsModule(string pathRead, Interface.IReadProgress readProgress, LogsBase logsParent) : base(pathRead)
        {
            if (Path.GetExtension(LogsPath).ToLowerInvariant() != ".txt")
                throw new Exception(string.Format("Logs file must be \"txt\" Extention: {0}", LogsPath));

            // For a path ending in "Proxy_AB12_345_Trace.txt", group 2 is "345", so ProcessId is
            // 345 and ModuleName is the part of Name before "_AB12_345_Trace".
            var reg = new Regex(fileProcessId);
            var match = reg.Match(pathRead);
            if (match.Success)
            {
                ProcessId = (int)GetNum(match.Groups[2].Value);
                ModuleName = Name.Substring(0, Name.IndexOf(match.Value));
            }

            // Parent is set when logsParent is a directory and ParentModule when it is a module;
            // for any other parent both stay null.
            Parent = logsParent as LogsDirectory;
            ParentModule = logsParent as LogsModule;

            FillModule(readProgress);
        }

        /// <summary>
        /// Lists zip files in the log's own directory whose name without extension starts with the
        /// log's name without extension; for a log "A.txt" both "A.zip" and "A_1.zip" qualify.
        /// Empty when the directory doesn't exist.
        /// </summary>
        private List<string> GetZipModules()
        {
            var result = new List<string>();
            var filePath = Path.GetDirectoryName(this.LogsPath);
            if (Directory.Exists(filePath))
            {
                var zips = Directory.GetFiles(filePath, "*.zip");
                if (zips.Any())
                {
                    var rfn = Path.GetFileNameWithoutExtension(this.LogsPath);
                    foreach (var z in zips)
                    {
                        var zfn = Path.GetFileNameWithoutExtension(z);
                        if (zfn.StartsWith(rfn))
                            result.Add(z);
                    }
                }
            }
            return result;
        }

        private void ActionMMFRead(long offset, long size, Action<MemoryMappedViewStream> action)
        {
            ActionMMFRead(LogsPath, offset, size, action);
        }
        /// <summary>
        /// True when the count of matching zips differs from those already handled, or the file's
        /// length or creation time differs from the last FillModule. Growth alone counts as change
        /// here, while FillModule reparses fully only when the file shrank or was replaced, so
        /// appended lines take the incremental path.
        /// </summary>
        public bool CheckIsHasChanged()
        {
            // Only parent files can been changed
            if (ParentModule != null)
                return false;

            // Has new zips?
            var isChanged = _zipModules.Count != GetZipModules().Count;
            if (!isChanged)
            {
                // A missing file counts as changed and the module removes itself from its
                // directory; any other failure reads as unchanged.
                try
                {
                    var fi = new FileInfo(LogsPath);
                    isChanged = this.LengthFile != fi.Length || _creationTime != fi.CreationTime;
                }
                catch (FileNotFoundException) { isChanged = true; Parent.Remove(this); }
                catch (Exception) { }
            }
            return isChanged;
        }
        /// <summary>
        /// Decodes with Encoder the bytes returned by GetMessageNative.
        /// </summary>
        public string GetMessage(long StartPosition, long size)
        {
            return Encoder.GetString(GetMessageNative(StartPosition, size));
        }

        /// <summary>
        /// Reads size bytes starting at StartPosition in the log. A negative size gives an empty
        /// array; when the mapped read fails the error is only logged and the array comes back
        /// zero-filled at full length.
        /// </summary>
        public byte[] GetMessageNative(long StartPosition, long size)
        {
            if (size < 0)
                return new byte[] { };

            var result = new byte[size];
            ActionMMFRead
            (
                StartPosition, size,
                (mms) => { mms.Read(result, 0, result.Length); }
            );

            return result;
        }

        /// <summary>
        /// Decodes each block from GetMessagesNative; if any block stayed null because the mapped
        /// read failed before reaching it, the whole result is null.
        /// </summary>
        public string[] GetMessages(KeyValuePair<long, long>[] mapIndexes)
        {
            var results = GetMessagesNative(mapIndexes);

            if (results.Any(res => res == null))
                return null;

            return results.Select(res => Encoder.GetString(res)).ToArray();
        }

        /// <summary>
        /// Same single-view read as GetMessagesNative, with Val1 the time, Val2 the byte offset and
        /// Val3 the length of each entry; the time is passed through beside the decoded text, in
        /// input order.
        /// </summary>
        public StructHelper<DateTime, string>[] GetMessagesWithTime(StructHelper<DateTime, long, long>[] mapIndexes)
        {
            if (mapIndexes == null || !mapIndexes.Any())
                return new StructHelper<DateTime, string>[] { };

            var result = new StructHelper<DateTime, string>[mapIndexes.Length];
            // Single throws if two entries share the smallest or the largest offset, so offsets
            // must be distinct at both ends.
            var keyMin = mapIndexes.Min(k => k.Val2);
            var keyMax = mapIndexes.Max(k => k.Val2);
            var keyFirst = mapIndexes.Single(k => k.Val2 == keyMin);
            var keyLast = mapIndexes.Single(k => k.Val2 == keyMax);

            byte[] buffer = null;
            // One view covers from the smallest offset to the end of the entry with the largest
            // offset; every other entry has to lie inside it.
            ActionMMFRead((keyFirst.Val2), keyLast.Val2 - keyFirst.Val2 + keyLast.Val3,
                    mms =>
                    {
                        for (int i = 0; i < mapIndexes.Length; i++)
                        {
                            buffer = new byte[mapIndexes[i].Val3];
                            // Offsets are relative to the view's start, hence the subtraction.
                            mms.Seek(mapIndexes[i].Val2 - keyFirst.Val2, System.IO.SeekOrigin.Begin);
                            mms.Read(buffer, 0, buffer.Length);

                            result[i] = new StructHelper<DateTime, string>(mapIndexes[i].Val1, this.Encoder.GetString(buffer));
                        }
                    });

            return result;
        }
        /// <summary>
        /// Reads several (offset, length) blocks through one mapped view. For pairs (100, 10) and
        /// (150, 20) the view starts at 100 with size 150 - 100 + 20 = 70, and the second block is
        /// read after seeking to 50. Results keep the input order; null or empty input gives an
        /// empty array.
        /// </summary>
        public byte[][] GetMessagesNative(KeyValuePair<long, long>[] mapIndexes)
        {
            if (mapIndexes == null || !mapIndexes.Any())
                return new byte[][] { };

            // When the mapped read fails, slots not yet reached stay null, which GetMessages
            // checks for.
            var result = new byte[mapIndexes.Length][];
            var keyMin = mapIndexes.Min(k => k.Key);
            var keyMax = mapIndexes.Max(k => k.Key);
            // Duplicate smallest or largest offsets make Single throw here, outside the logged
            // read, so the caller gets that exception.
            var keyFirst = mapIndexes.Single(k => k.Key == keyMin);
            var keyLast = mapIndexes.Single(k => k.Key == keyMax);

            ActionMMFRead((keyFirst.Key), keyLast.Key - keyFirst.Key + keyLast.Value,
                    mms =>
                    {
                        for (int i = 0; i < mapIndexes.Length; i++)
                        {
                            result[i] = new byte[mapIndexes[i].Value];
                            mms.Seek(mapIndexes[i].Key - keyFirst.Key, System.IO.SeekOrigin.Begin);
                            mms.Read(result[i], 0, result[i].Length);
                        }
                    });

            return result;
        }

        /// <summary>
        /// Tells whether text occurs in the byte range from StartPosition spanning size bytes. With
        /// isRegister false the lower- and upper-case encodings are compared position by position,
        /// so a byte matches if it equals either form at that position.
        /// </summary>
        public bool Contains(long StartPosition, long size, string text, bool isRegister = true)
        {
            if (!isRegister)
            {
                return Contains(StartPosition, size, this.Encoder.GetBytes(text.ToLowerInvariant()), this.Encoder.GetBytes(text.ToUpperInvariant()));
            }
            else
            {
                return Contains(StartPosition, size, this.Encoder.GetBytes(text));
            }
        }


        /// <summary>
        /// A null or empty pattern, or case forms whose encodings differ in length, count as found
        /// without reading the file.
        /// </summary>
        private bool Contains(long StartPosition, long size, byte[] searchBytesOne, byte[] searchBytesTwo)
        {
            if (searchBytesOne == null || searchBytesTwo == null || !searchBytesOne.Any() || searchBytesOne.Length != searchBytesTwo.Length )
                return true;

            var result = false;
            var buffer = new byte[baseCBuffer];
            var countRead = 0;
            var idxSearch = 0;
            var isAllRead = false;


            // A size of 0 maps from StartPosition to the end of the file. If the mapping or a read
            // fails, the error is only logged and the result is false.
            ActionMMFRead
            (
                   StartPosition, size,
                   (mms) =>
                   {
                       // idxSearch survives across chunks, so a match split between two 4096-byte
                       // reads is still found.
                       while (!isAllRead)
                       {
                           countRead = mms.Read(buffer, 0, buffer.Length);
                           isAllRead = countRead <= 0;

                           for (uint i = 0; i < countRead; i++)
                           {
                               // On a mismatch the match falls back to the longest pattern prefix
                               // that still ends at this byte.
                               if (buffer[i] == searchBytesOne[idxSearch] || buffer[i] == searchBytesTwo[idxSearch])
                                   idxSearch++;
                               else
                                   idxSearch = NextSearchIndex(searchBytesOne, searchBytesTwo, idxSearch, buffer[i]);

                               if (idxSearch == searchBytesOne.Length)
                               {
                                   result = true;
                                   break;
                               }
                           }

                           // Returning leaves the lambda only; the outer method then returns the
                           // captured result.
                           if (result)
                               return;
                       }
                   }
          );

            return result;
        }

        /// <summary>
        /// Case-sensitive form of the scan above; a null or empty pattern counts as found.
        /// </summary>
        private bool Contains(long StartPosition, long size, byte[] searchBytes)
        {
            if (searchBytes == null || !searchBytes.Any())
                return true;

            var result = false;
            var buffer = new byte[baseCBuffer];
            var countRead = 0;
            var idxSearch = 0;
            var isAllRead = false;


            ActionMMFRead
            (
                   StartPosition, size,
                   (mms) =>
                   {
                       while (!isAllRead)
                       {
                           countRead = mms.Read(buffer, 0, buffer.Length);
                           isAllRead = countRead <= 0;

                           for (uint i = 0; i < countRead; i++)
                           {
                               if (buffer[i] == searchBytes[idxSearch])
                                   idxSearch++;
                               else
                                   idxSearch = NextSearchIndex(searchBytes, searchBytes, idxSearch, buffer[i]);

                               if (idxSearch == searchBytes.Length)
                               {
                                   result = true;
                                   break;
                               }
                           }

                           if (result)
                               return;
                       }
                   }
          );

            return result;
        }

        /// <summary>
        /// After a mismatch at idxSearch, gives the length of the longest pattern prefix that ends
        /// at byte b, so that byte is retried as part of a new match. The bytes matched so far are
        /// taken from the pattern itself.
        /// </summary>
        private static int NextSearchIndex(byte[] patOne, byte[] patTwo, int idxSearch, byte b)
        {
            // Tries overlaps from longest to shortest. For pattern "aab" after "aa" and then a
            // mismatching "a": start 1 gives k 1, pattern[1] equals pattern[0] and "a" equals
            // pattern[1], so the match resumes at 2 and a following "b" completes it.
            for (var start = 1; start < idxSearch; start++)
            {
                var k = idxSearch - start;
                var isPrefix = true;
                for (var j = 0; j < k && isPrefix; j++)
                    isPrefix = (patOne[start + j] == patOne[j] && patTwo[start + j] == patTwo[j]) ||
                               (patOne[start + j] == patTwo[j] && patTwo[start + j] == patOne[j]);
                // The swapped comparison lets a case-insensitive overlap pair the upper-case form
                // with the lower-case one.
                if (isPrefix && (b == patOne[k] || b == patTwo[k]))
                    return k + 1;
            }
            // No overlap fits, so the byte can only start a new match by itself, giving 1, or
            // start none, giving 0.
            return (b == patOne[0] || b == patTwo[0]) ? 1 : 0;
        }

        /// <summary>
        /// Finds the line for a time in ticks by binary search over the index times, then steps
        /// line by line to satisfy align. Returns -1 while the index is being rebuilt or when ticks
        /// is before DtStart, 0 for exactly DtStart, and CountFileLines, one past the last line,
        /// when ticks is after DtEnd. Errors are only logged, and the value returned is whatever
        /// result held then.
        /// </summary>
        public long SearchNumLineByTimeTicks(long ticks, ESearchAlign align)
        {
            if (!_isAllowedUseIndexes)
                return -1L;

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            var result = -1L;
            try
            {
                if (ticks == DtStart.Ticks)
                    result = 0;
                else if (ticks > DtStart.Ticks)
                {
                    if (ticks > DtEnd.Ticks)
                        result = CountFileLines;
                    else
                    {
                        var persent = (double)(ticks - DtStart.Ticks) / (double)(DtEnd.Ticks - DtStart.Ticks);
                        // Binary Searching

                        var computedX = 0L;
                        result = computedX;
                        var first = 0L;
                        // The search keeps first and last as bounds and stops once they are
                        // adjacent; computedX ends at the last midpoint read, not necessarily at a
                        // bound.
                        var last = CountFileLines - 1;
                        var tickFound = 0L;
                        var buffer = new byte[_mapItemSize];
                        // Offset and size 0 view the whole index map.
                        using (var mms = mmfIndexes.CreateViewStream(0L, 0L, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                        {
                            while ((last - first) > 1)
                            {
                                computedX = first + (last - first) / 2;
                                mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                mms.Read(buffer, 0, buffer.Length);
                                // Bytes 8 to 15 of an entry hold the line's ticks.
                                tickFound = BitConverter.ToInt64(buffer, 8);

                                if (tickFound == ticks)
                                    break;
                                else if (tickFound < ticks)
                                    first = computedX;
                                else
                                    last = computedX;
                            }

                            switch (align)
                            {
                                // Last line whose time is below ticks.
                                case ESearchAlign.LessStrictly:
                                    while (tickFound >= ticks && computedX > 0)
                                    {
                                        computedX--;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }
                                    break;
                                // Leftmost line equal to ticks; when none is equal, the last line
                                // before ticks.
                                case ESearchAlign.LessOrLeftEquals:
                                    while (tickFound >= ticks && computedX > 0)
                                    {
                                        computedX--;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    while (tickFound < ticks && computedX < CountFileLines - 1)
                                    {
                                        computedX++;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    if (tickFound > ticks && computedX > 0)
                                        computedX--;
                                    break;
                                // Rightmost line equal to ticks; when none is equal, the last line
                                // before ticks.
                                case ESearchAlign.LessOrRightEquals:
                                    while (tickFound > ticks && computedX > 0)
                                    {
                                        computedX--;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    while (tickFound <= ticks && computedX < CountFileLines - 1)
                                    {
                                        computedX++;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    if (tickFound > ticks && computedX > 0)
                                        computedX--;
                                    break;
                                // Leftmost line equal to ticks; when none is equal, the first line
                                // after ticks.
                                case ESearchAlign.MoreOrLeftEquals:
                                    while (tickFound < ticks && computedX < CountFileLines - 1)
                                    {
                                        computedX++;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    while (tickFound >= ticks && computedX > 0)
                                    {
                                        computedX--;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    if (tickFound < ticks && computedX < CountFileLines - 1)
                                        computedX++;
                                    break;
                                // Rightmost line equal to ticks; when none is equal, the first
                                // line after ticks.
                                case ESearchAlign.MoreOrRightEquals:
                                    while (tickFound <= ticks && computedX < CountFileLines - 1)
                                    {
                                        computedX++;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    while (tickFound > ticks && computedX > 0)
                                    {
                                        computedX--;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }

                                    if (tickFound < ticks && computedX < CountFileLines - 1)
                                        computedX++;
                                    break;
                                // First line whose time is above ticks.
                                case ESearchAlign.MoreStrictly:
                                    while (tickFound <= ticks && computedX < CountFileLines - 1)
                                    {
                                        computedX++;
                                        mms.Seek(computedX * _mapItemSize, System.IO.SeekOrigin.Begin);
                                        mms.Read(buffer, 0, buffer.Length);
                                        tickFound = BitConverter.ToInt64(buffer, 8);
                                    }
                                    break;
                                // An unhandled value throws, and the catch below logs it so
                                // computedX is returned.
                                default:
                                    result = computedX;
                                    throw new Exception("Not released ESearchAlign switch");
                            }

                            result = computedX;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("SearchNumLineByTimeTicks \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return result;
        }

        /// <summary>
        /// Returns the byte offset at which each match of searchText starts, scanning the parsed
        /// data once. isFull goes in as whether to collect at all and comes out false when
        /// MaxSearchSymbols cut the list short; passing false makes the scan stop at the first
        /// match and return nothing.
        /// </summary>
        public long[] GetMapPosSearchText(string searchText, ref bool isFull, bool isRegister = true)
        {
            if (!isRegister)
            {
                return GetMapPosSearchTextNotRegister(searchText, ref isFull);
            }
            else
            {
                return GetMapPosSearchTextRegister(searchText, ref isFull);
            }
        }

        private long[] GetMapPosSearchTextRegister(string searchText, ref bool isFull)
        {
            var posBytes = new List<long>();
            // A local copy is needed because a ref parameter can't be used inside the lambda.
            var isFullTemp = isFull;

            if (!string.IsNullOrEmpty(searchText))
            {
                // The search covers bytes 0 up to RecordEndPos, the parsed part of the file.
                var start = 0L; var end = this.RecordEndPos;
                this.ActionMMFRead(start, end,
                                   mms =>
                                   {
                                       var buffer = new byte[baseCBuffer];
                                       var searchBytes = this.Encoder.GetBytes(searchText);
                                       var countRead = 0;
                                       var idxSearch = 0;
                                       long position = 0;
                                       var isAllRead = false;

                                       while (!isAllRead)
                                       {
                                           countRead = mms.Read(buffer, 0, buffer.Length);
                                           isAllRead = countRead <= 0;

                                           for (uint i = 0; i < countRead; i++)
                                           {
                                               // position counts bytes consumed, so after a match
                                               // it sits one past the match's last byte; for "ab"
                                               // in "xab" it is 3 and the recorded start is 3 - 2 =
                                               // 1.
                                               position++;
                                               if (buffer[i] == searchBytes[idxSearch])
                                                   idxSearch++;
                                               else
                                                   idxSearch = NextSearchIndex(searchBytes, searchBytes, idxSearch, buffer[i]);

                                               if (idxSearch == searchBytes.Length)
                                               {
                                                   // With collecting disabled the first match ends the
                                                   // scan and nothing is added.
                                                   if (!isFullTemp)
                                                       break;

                                                   posBytes.Add(position - idxSearch);
                                                   // Resetting to 0 means matches never overlap: "aa"
                                                   // in "aaa" is found once, at 0.
                                                   idxSearch = 0;

                                                   // Reaching the cap marks the result incomplete and
                                                   // ends the scan.
                                                   if (posBytes.Count >= GlobalSettings.MaxSearchSymbols)
                                                   {
                                                       isFullTemp = false;
                                                       break;
                                                   }
                                               }
                                           }

                                           // Breaking the byte loop only ends one chunk; this
                                           // return ends the whole scan.
                                           if (!isFullTemp)
                                               return;
                                       }
                                   });
            }

            // Copied back so the caller sees the truncation.
            isFull = isFullTemp;
            return posBytes.ToArray();
        }

        /// <summary>
        /// Case-insensitive variant: each byte may equal the upper-case or the lower-case encoding
        /// at its position, and the match length comes from the upper-case form.
        /// </summary>
        private long[] GetMapPosSearchTextNotRegister(string searchText, ref bool isFull)
        {
            var posBytes = new List<long>();
            var isFullTemp = isFull;

            if (!string.IsNullOrEmpty(searchText))
            {
                var start = 0L; var end = this.RecordEndPos;
                this.ActionMMFRead(start, end,
                                   mms =>
                                   {
                                       var buffer = new byte[baseCBuffer];
                                       var searchBytes = this.Encoder.GetBytes(searchText.ToUpperInvariant());
                                       var searchBytes2 = this.Encoder.GetBytes(searchText.ToLowerInvariant());
                                       var countRead = 0;
                                       var idxSearch = 0;
                                       long position = 0;
                                       var isAllRead = false;

                                       while (!isAllRead)
                                       {
                                           countRead = mms.Read(buffer, 0, buffer.Length);
                                           isAllRead = countRead <= 0;

                                           for (uint i = 0; i < countRead; i++)
                                           {
                                               position++;
                                               if (buffer[i] == searchBytes[idxSearch] || buffer[i] == searchBytes2[idxSearch])
                                                   idxSearch++;
                                               else
                                                   idxSearch = NextSearchIndex(searchBytes, searchBytes2, idxSearch, buffer[i]);

                                               if (idxSearch == searchBytes.Length)
                                               {
                                                   if (!isFullTemp)
                                                       break;

                                                   posBytes.Add(position - idxSearch);
                                                   idxSearch = 0;

                                                   if (posBytes.Count >= GlobalSettings.MaxSearchSymbols)
                                                   {
                                                       isFullTemp = false;
                                                       break;
                                                   }
                                               }
                                           }

                                           if (!isFullTemp)
                                               return;
                                       }
                                   });
            }

            isFull = isFullTemp;
            return posBytes.ToArray();
        }

        /// <summary>
        /// Tests every line of the file against regex on separate tasks, optionally only lines
        /// listed in linesFilter, and returns the matching zero-based line numbers in ascending
        /// order. For coded lines the regex sees the header followed by the record as reformatted
        /// by RecordData, not the raw text. isBreak is polled per line to stop reading early; tasks
        /// already created are still awaited.
        /// </summary>
        public long[] GetLinesSearchRegex(System.Text.RegularExpressions.Regex regex, Func<bool> isBreak, IEnumerable<long> linesFilter = null)
        {
            if (isBreak == null)
                isBreak = () => false;

            var lines = new BlockingCollection<long>();
            // Inverts MapCodes so each task can look up its line's code; Add throws if one line
            // were listed under two codes.
            var mapCodesInvert = new Dictionary<long, string>();

            if (MapCodes != null)
            {
                foreach (var keyCode in MapCodes.Keys.ToArray())
                {
                    List<long> mapIdxs = null;
                    if (MapCodes.TryGetValue(keyCode, out mapIdxs))
                    {
                        foreach (var i in mapIdxs)
                            mapCodesInvert.Add(i, keyCode);
                    }
                }
            }

            // Each task gets its line number and text as a Tuple; lines at or past CountFileLines,
            // which the index doesn't cover, are skipped.
            Action<object> searchLine = aParam =>
                {
                    if (isBreak())
                        return;

                    var pair = aParam as Tuple<int, string>;
                    if (pair.Item1 < CountFileLines)
                    {
                        // Contains on a plain sequence scans it, so passing a set keeps this check
                        // cheap for a large filter.
                        if (linesFilter == null || linesFilter != null && linesFilter.Contains(pair.Item1))
                        {
                            string codeStr = null;
                            mapCodesInvert.TryGetValue(pair.Item1, out codeStr);
                            var text = string.Empty;
                            if (!string.IsNullOrWhiteSpace(codeStr))
                            {
                                // The header ends at the first space; the rest is parsed as the
                                // record type for this code, and on a parse error the raw line is
                                // searched instead.
                                var index = pair.Item2.IndexOf(' ');
                                var isError = false;
                                var error = "";
                                var obj = RecordData.ParseCodeObject(talog_record_type.TalogCodes.TypeByCode(codeStr), pair.Item2.Substring(index + 1), ref isError, ref error);
                                if (isError)
                                    text = pair.Item2;
                                else
                                    text = string.Format("{0} {1}", pair.Item2.Substring(0, index), RecordData.ToStringFormat(obj, false, false, true));
                            }
                            else
                            {
                                text = pair.Item2;
                            }
                            if (regex.Match(text).Success)
                            {
                                // BlockingCollection accepts adds from many tasks at once.
                                lines.TryAdd(pair.Item1);
                            }
                        }
                    }
                };

            var tasks = new List<Task>();
            // The reader sees the whole file from offset 0 and numbers lines by its own ReadLine
            // splitting.
            ActionMMFRead(0, 0,
                          mms =>
                          {
                              using (var reader = new StreamReader(mms))
                              {
                                  var count = -1;
                                  // Searching Records 
                                  while (!reader.EndOfStream)
                                  {
                                      // One task per line, started as soon as the line is read.
                                      tasks.Add(new Task(searchLine, new Tuple<int, string>(++count, reader.ReadLine())));
                                      tasks.Last().Start();

                                      if (isBreak())
                                          break;
                                  }
                              }
                          });
            // Every started task is awaited before the collection is read.
            Task.WaitAll(tasks.ToArray());

            return lines.OrderBy(o => o).ToArray();

        }

        /// <summary>
        /// Turns text matches into line numbers: byte offsets of matches, from mapValues or a fresh
        /// GetMapPosSearchText, are walked together with the index entries, both ascending, and
        /// each line holding at least one match is listed once. isFull comes out false when
        /// MaxSearchLines is reached.
        /// </summary>
        public long[] GetLinesSearch(string searchText, bool isRegister, ref bool isFull, long[] mapValues = null)
        {
            if (!_isAllowedUseIndexes)
                return new long[] { };

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            var linesIdx = new List<long>();
            var isAllow = true;
            try
            {
                // Supplied offsets must be ascending, as GetMapPosSearchText produces them.
                if (mapValues == null)
                    mapValues = GetMapPosSearchText(searchText, ref isFull, isRegister);

                if (mapValues.Length > 0)
                {
                    // The view covers exactly CountFileLines entries.
                    using (var mms = mmfIndexes.CreateViewStream(0, CountFileLines * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];
                        long idx = 0;
                        var idxMapVal = 0;
                        long valueFound = -1;
                        long valueBefore = -1;
                        var isLineExists = false;
                        // For entry idx, valueBefore becomes that entry's offset and valueFound
                        // the previous one, so the range from valueFound up to valueBefore is line
                        // idx - 1.
                        while (mms.Read(buffer, 0, buffer.Length) > 0 && idxMapVal < mapValues.Length)
                        {
                            Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);

                            if (valueBefore > -1)
                                valueFound = valueBefore;

                            // Bytes 0 to 7 of an entry hold the line's start offset.
                            valueBefore = BitConverter.ToInt64(buffer2, 0);
                            if (valueFound > -1)
                            {
                                isLineExists = false;
                                for (; idxMapVal < mapValues.Length; idxMapVal++)
                                {
                                    if (mapValues[idxMapVal] > valueBefore)
                                        break;

                                    if (!isLineExists && mapValues[idxMapVal] >= valueFound && mapValues[idxMapVal] < valueBefore)
                                    {
                                        isLineExists = true;
                                        linesIdx.Add(idx - 1);

                                        // Hitting MaxSearchLines ends both loops and marks the
                                        // result incomplete.
                                        if (linesIdx.Count >= this.GlobalSettings.MaxSearchLines)
                                        {
                                            isAllow = false;
                                            isFull = false;
                                            break;
                                        }
                                    }
                                }
                            }

                            idx++;

                            if (!isAllow)
                                break;
                        }

                        // The last line has no next entry, so its range runs from its own offset
                        // to RecordEndPos; idx - 1 is then the last line read.
                        if (valueBefore > -1 && linesIdx.Count < this.GlobalSettings.MaxSearchLines)
                        {
                            valueFound = valueBefore;
                            valueBefore = this.RecordEndPos;
                            isLineExists = false;

                            for (; idxMapVal < mapValues.Length; idxMapVal++)
                            {
                                if (!isLineExists && mapValues[idxMapVal] >= valueFound &&
                                    mapValues[idxMapVal] < valueBefore)
                                {
                                    linesIdx.Add(idx - 1);
                                    break;
                                }
                            }
                        }
                        else if (linesIdx.Count >= this.GlobalSettings.MaxSearchLines)
                        {
                            // When the cap was already reached the last line is not examined and
                            // the result is marked incomplete.
                            isAllow = false;
                            isFull = false;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("GetLinesSearch \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return linesIdx.ToArray();
        }

        /// <summary>
        /// Searches line by line instead of by offsets: each line's bytes are read and scanned on
        /// their own, so a match can't span two lines and there is no cap on results.
        /// </summary>
        public long[] GetLinesSearch2(string searchText, bool isRegister = true)
        {
            if (!isRegister)
            {
                return GetLinesSearchNotRegister(searchText);
            }
            else
            {
                return GetLinesSearchRegister(searchText);
            }
        }

        private long[] GetLinesSearchRegister(string searchText)
        {
            // Nothing is searched while the index is being rebuilt or for null or empty text.
            if (!_isAllowedUseIndexes || string.IsNullOrEmpty(searchText))
                return new long[] { };

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            var values = new List<long>();
            try
            {
                // Two views are open at once: the index map for line boundaries and the log from 0
                // to RecordEndPos for the text.
                using (var mmsIndexes = mmfIndexes.CreateViewStream(0, CountFileLines * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                {
                    var start = 0L; var end = this.RecordEndPos;
                    ActionMMFRead(start, end,
                                  mms =>
                                  {
                                      var buffer = new byte[_mapItemSize];
                                      var buffer2 = new byte[8];
                                      long idx = 0;
                                      long valueFound = -1;
                                      long valueBefore = -1;
                                      var buff = this.Encoder.GetBytes(searchText);

                                      var buffer3 = new byte[baseCBuffer];
                                      var searchBytes = this.Encoder.GetBytes(searchText);
                                      var countRead = 0;
                                      var idxSearch = 0;
                                      var countReadBuffer = baseCBuffer;

                                      while (mmsIndexes.Read(buffer, 0, buffer.Length) > 0)
                                      {
                                          Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);

                                          if (valueBefore > -1)
                                              valueFound = valueBefore;

                                          valueBefore = BitConverter.ToInt64(buffer2, 0);
                                          if (valueFound > -1)
                                          {
                                              // A line's byte length is the gap between
                                              // consecutive entry offsets and is cast to int; the
                                              // buffer grows to the longest line seen.
                                              countReadBuffer = (int)(valueBefore - valueFound);
                                              mms.Seek(valueFound, System.IO.SeekOrigin.Begin);
                                              if (buffer3.Length < countReadBuffer)
                                                  buffer3 = new byte[countReadBuffer];

                                              // Reads the line from its entry offset up to the
                                              // next entry's offset.
                                              countRead = mms.Read(buffer3, 0, countReadBuffer);

                                              // FIND IS TAG
                                              idxSearch = 0;
                                              for (uint i = 0; i < countRead; i++)
                                              {
                                                  if (buffer3[i] == searchBytes[idxSearch])
                                                      idxSearch++;
                                                  else
                                                      idxSearch = NextSearchIndex(searchBytes, searchBytes, idxSearch, buffer3[i]);

                                                  if (idxSearch == searchBytes.Length)
                                                  {
                                                      // A line is listed on its first match; the scan then
                                                      // moves on to the next line.
                                                      values.Add(idx - 1);
                                                      break;
                                                  }
                                              }
                                          }

                                          idx++;
                                      }

                                      // Last Value
                                      // Zero or One Value Stamp
                                      if (valueBefore > -1)
                                      {
                                          // The final line ends at RecordEndPos rather than at a
                                          // next entry.
                                          valueFound = valueBefore;
                                          valueBefore = this.RecordEndPos;

                                          countReadBuffer = (int)(valueBefore - valueFound);


                                          mms.Seek(valueFound, System.IO.SeekOrigin.Begin);
                                          if (buffer3.Length < countReadBuffer)
                                              buffer3 = new byte[countReadBuffer];

                                          countRead = mms.Read(buffer3, 0, countReadBuffer);
                                          // FIND IS TAG
                                          idxSearch = 0;
                                          for (uint i = 0; i < countRead; i++)
                                          {
                                              if (buffer3[i] == searchBytes[idxSearch])
                                                  idxSearch++;
                                              else
                                                  idxSearch = NextSearchIndex(searchBytes, searchBytes, idxSearch, buffer3[i]);

                                              if (idxSearch == searchBytes.Length)
                                              {
                                                  values.Add(idx - 1);
                                                  break;
                                              }
                                          }
                                      }
                                  });

                }
            }
            catch (Exception ex) { Trace.TraceError("GetLinesSearchRegister \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return values.ToArray();
        }

        /// <summary>
        /// Case-insensitive form: the lower-case encoding sets the pattern length, and each byte
        /// may equal either case at its position.
        /// </summary>
        private long[] GetLinesSearchNotRegister(string searchText)
        {
            if (!_isAllowedUseIndexes || string.IsNullOrEmpty(searchText))
                return new long[] { };

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            var values = new List<long>();
            try
            {
                using (var mmsIndexes = mmfIndexes.CreateViewStream(0, CountFileLines * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                {
                    var start = 0L; var end = this.RecordEndPos;
                    ActionMMFRead(start, end,
                                  mms =>
                                  {
                                      var buffer = new byte[_mapItemSize];
                                      var buffer2 = new byte[8];
                                      long idx = 0;
                                      long valueFound = -1;
                                      long valueBefore = -1;
                                      var buff = this.Encoder.GetBytes(searchText);

                                      var buffer3 = new byte[baseCBuffer];
                                      var searchBytes = this.Encoder.GetBytes(searchText.ToLowerInvariant());
                                      var searchBytes2 = this.Encoder.GetBytes(searchText.ToUpperInvariant());
                                      var countRead = 0;
                                      var idxSearch = 0;
                                      var countReadBuffer = baseCBuffer;

                                      while (mmsIndexes.Read(buffer, 0, buffer.Length) > 0)
                                      {
                                          Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);

                                          if (valueBefore > -1)
                                              valueFound = valueBefore;

                                          valueBefore = BitConverter.ToInt64(buffer2, 0);
                                          if (valueFound > -1)
                                          {
                                              countReadBuffer = (int)(valueBefore - valueFound);
                                              mms.Seek(valueFound, System.IO.SeekOrigin.Begin);
                                              if (buffer3.Length < countReadBuffer)
                                                  buffer3 = new byte[countReadBuffer];

                                              countRead = mms.Read(buffer3, 0, countReadBuffer);

                                              // FIND IS TAG
                                              idxSearch = 0;
                                              for (uint i = 0; i < countRead; i++)
                                              {
                                                  if (buffer3[i] == searchBytes[idxSearch] || buffer3[i] == searchBytes2[idxSearch])
                                                      idxSearch++;
                                                  else
                                                      idxSearch = NextSearchIndex(searchBytes, searchBytes2, idxSearch, buffer3[i]);

                                                  if (idxSearch == searchBytes.Length)
                                                  {
                                                      values.Add(idx - 1);
                                                      break;
                                                  }
                                              }
                                          }

                                          idx++;
                                      }

                                      // Last Value
                                      // Zero or One Value Stamp
                                      if (valueBefore > -1)
                                      {
                                          valueFound = valueBefore;
                                          valueBefore = this.RecordEndPos;

                                          countReadBuffer = (int)(valueBefore - valueFound);


                                          mms.Seek(valueFound, System.IO.SeekOrigin.Begin);
                                          if (buffer3.Length < countReadBuffer)
                                              buffer3 = new byte[countReadBuffer];

                                          countRead = mms.Read(buffer3, 0, countReadBuffer);
                                          // FIND IS TAG
                                          idxSearch = 0;
                                          for (uint i = 0; i < countRead; i++)
                                          {
                                              if (buffer3[i] == searchBytes[idxSearch] || buffer3[i] == searchBytes2[idxSearch])
                                                  idxSearch++;
                                              else
                                                  idxSearch = NextSearchIndex(searchBytes, searchBytes2, idxSearch, buffer3[i]);

                                              if (idxSearch == searchBytes.Length)
                                              {
                                                  values.Add(idx - 1);
                                                  break;
                                              }
                                          }
                                      }
                                  });

                }
            }
            catch (Exception ex) { Trace.TraceError("GetLinesSearchNotRegister \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return values.ToArray();
        }

        /// <summary>
        /// Reads count consecutive entries starting at line index and returns either their byte
        /// offsets or their ticks. With 10 lines, index 8 and count 5, count is cut to 2; an index
        /// past the end is pulled back to the last line. Read failures are logged and leave the
        /// rest of the array zero.
        /// </summary>
        public long[] GetMapValues(long index, long count, MapItemType type)
        {
            if (!_isAllowedUseIndexes)
                return new long[] { };

            lock (_syncUsedIndexes) { _UsedIndexes++; }

            if (index >= CountFileLines)
                index = CountFileLines - 1;

            if (index + count > CountFileLines)
                count = CountFileLines - index;

            // Allocated at the clamped count, so the array length tells how many entries exist.
            var results = new long[count];

            try
            {
                // A clamped count of 0 reads nothing and returns an empty array.
                if (count > 0)
                {
                    using (var mms = mmfIndexes.CreateViewStream(index * _mapItemSize, count * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];
                        long x = 0;

                        while (mms.Read(buffer, 0, buffer.Length) > 0)
                        {
                            // Bytes 0 to 7 hold the offset, 8 to 15 the ticks.
                            switch (type)
                            {
                                case MapItemType.Index:
                                    Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                                    break;
                                case MapItemType.Time:
                                    Array.Copy(buffer, 8, buffer2, 0, buffer2.Length);
                                    break;
                            }
                            results[x] = BitConverter.ToInt64(buffer2, 0);
                            x++;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("GetMapValues \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return results;
        }
        /// <summary>
        /// Same clamping as the single-type overload, returning offsets and ticks of each entry
        /// together; FillModule uses it to reload the existing index before an incremental parse.
        /// </summary>
        public void GetMapValues(long index, long count,
                                 out long[] indexes, out long[] times)
        {
            // While the index is being rebuilt both outputs get the same empty array.
            if (!_isAllowedUseIndexes )
            {
                indexes = times = new long[] { };
                return;
            }

            lock (_syncUsedIndexes) { _UsedIndexes++; }

            if (index >= CountFileLines)
                index = CountFileLines - 1;

            if (index + count > CountFileLines)
                count = CountFileLines - index;

            indexes = new long[count];
            times = new long[count];

            try
            {
                if (count > 0)
                {
                    using (var mms = mmfIndexes.CreateViewStream(index * _mapItemSize, count * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];
                        long x = 0;

                        while (mms.Read(buffer, 0, buffer.Length) > 0)
                        {
                            Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                            indexes[x] = BitConverter.ToInt64(buffer2, 0);

                            Array.Copy(buffer, 8, buffer2, 0, buffer2.Length);
                            times[x] = BitConverter.ToInt64(buffer2, 0);

                            x++;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("GetMapValues \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

        }
        /// <summary>
        /// Reads one field for each line number in indexes, keeping the given order and any
        /// duplicates. Null or empty input, or a rebuild in progress, gives an empty array;
        /// out-of-range numbers throw before the reader count is touched.
        /// </summary>
        public long[] GetMapValues(IEnumerable<long> indexes, MapItemType type)
        {
            //Для получения содержимого Файла для заданных Индексов
            //присутствует небольшой объем вычислений.

            //Оценим диапазон чтения.
                //Сделав так one Mapped View
                //мы избавляемся от многократных
                //открываний файла.
            if (!_isAllowedUseIndexes || indexes == null || indexes.Count() == 0)
                return new long[] { };

            // Count, Min, Max and ElementAt each walk a lazy sequence again, so passing an array
            // or list keeps this cheap.
            var minValue = indexes.Min();
            var maxValue = indexes.Max();


            if (indexes == null) throw new Exception("Indexes can not be NULL");
            // Out-of-range lines throw here, outside the try, so the caller gets the exception.
            if (minValue >= CountFileLines || minValue < 0 || maxValue >= CountFileLines || maxValue < 0) throw new Exception
                                                                                                      (string.Format
                                                                                                           ("Indexes not Correct: Index Min = {0}, Index Max = {1}, Count Lines = {2}",
                                                                                                            minValue, maxValue,
                                                                                                            CountFileLines));

            lock (_syncUsedIndexes) { _UsedIndexes++; }


            // The view covers entries minValue to maxValue inclusive; for indexes 5, 9 and 7 it
            // holds five entries and the reads are at 0, 64 and 32.
            var size_n_elements = maxValue - minValue + 1;
            var results = new long[indexes.Count()];

            var buff_offset = 0L;
            var last_seek = 0L;
            try
            {
                if (size_n_elements > 0)
                {
                    using (var mms = mmfIndexes.CreateViewStream(minValue * _mapItemSize, size_n_elements * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];
                        var buffCount = 0L;

                        // Results follow the order of indexes, with one entry read per element.
                        while (buffCount < indexes.Count())
                        {
                            
                            // For indexes 5, 6 and 9 only the read for 9 needs a seek, since 5 and
                            // 6 sit where the stream already stands.
                            buff_offset = (indexes.ElementAt<long>((int)buffCount) - minValue) * _mapItemSize;
                            // The stream starts at entry 0 of the view, so a seek is needed whenever
                            // the wanted entry is not where the stream stands. last_seek tracks where
                            // the stream stands after each read.
                            if (last_seek != buff_offset) 
                            {
                                mms.Seek(buff_offset, System.IO.SeekOrigin.Begin);
                                last_seek = buff_offset;
                            }

                            mms.Read(buffer, 0, buffer.Length); //(индекс 8 байт | время 8 байт)
                            switch (type)
                            {
                                case MapItemType.Index:
                                    Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                                    break;
                                case MapItemType.Time:
                                    Array.Copy(buffer, 8, buffer2, 0, buffer2.Length);
                                    break;
                            }
                            results[buffCount] = BitConverter.ToInt64(buffer2, 0);
                            buffCount++;
                            last_seek += _mapItemSize;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("GetMapValues \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return results;
        }

 

        public void GetMapLinesIndexesInfo(long index, long count, out long startValue, out long length)
        {
            startValue = -1;
            length = -1;

            if (!_isAllowedUseIndexes)
                return ;

            // One entry more than lines is viewed so the following line's offset is there to close
            // the range.
            var countMap = count + 1;

            if (index >= CountFileLines) index = CountFileLines - 1;
            // With 10 lines, index 2 and count 3 view entries 2 to 5 and end at entry 5; index 7
            // and count 3 would need entry 10, so both counts become 3 and the range ends at
            // RecordEndPos.
            if (index + countMap > CountFileLines) count = countMap = CountFileLines - index;

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            try
            {

                if (count > 0)
                {
                    using (var mms = mmfIndexes.CreateViewStream(index * _mapItemSize, countMap * _mapItemSize, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];

                        var readCount = mms.Read(buffer, 0, buffer.Length);
                        Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                        startValue = BitConverter.ToInt64(buffer2, 0);

                        if (index > 0)
                            startValue += 1;

                        if (index + count < CountFileLines)
                        {
                            // The last entry in the view is the one following the range.
                            mms.Seek((countMap - 1) * _mapItemSize, System.IO.SeekOrigin.Begin);
                            readCount = mms.Read(buffer, 0, buffer.Length);
                            Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                            var value = BitConverter.ToInt64(buffer2, 0);

                            length = value - startValue;
                        }
                        else
                        {
                            // The range reaches the last line, which has no following entry.
                            length = RecordEndPos - startValue;
                        }

                        // Negative lengths are reported as 0.
                        if (length < 0)
                            length = 0;
                    }

                }
            }
            catch (Exception ex) { Trace.TraceError("GetMapLinesIndexesInfo \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

        }

        /// <summary>
        /// Returns (start offset, length) for each requested line, in the order given, with the
        /// same start rule as the ranged overload. One view spans from the smallest requested line
        /// to one entry past the largest, or only to the largest when it is the last line, whose
        /// length then runs to RecordEndPos. An empty array makes Min throw; out-of-range lines
        /// throw before the reader count changes.
        /// </summary>
        public KeyValuePair<long, long>[] GetMapLinesIndexesInfo(long[] indexes)
        {
            if (!_isAllowedUseIndexes)
                return new KeyValuePair<long, long>[] { };

            var minValue = indexes.Min();
            var maxValue = indexes.Max();


            if (indexes == null) throw new Exception("Indexes can not be NULL");
            if (minValue >= CountFileLines || minValue < 0 || maxValue >= CountFileLines || maxValue < 0) throw new Exception
                                                                                                      (string.Format
                                                                                                           ("Indexes not Correct: Index Min = {0}, Index Max = {1}, Count Lines = {2}",
                                                                                                            minValue, maxValue,
                                                                                                            CountFileLines));


            var count = maxValue - minValue+1;

            var countMap = count + 1;
            if (minValue + countMap > CountFileLines) 
                countMap--; 

            var results = new KeyValuePair<long, long>[indexes.Length];

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            try
            {

                if (count > 0)
                {
                    var length = countMap * _mapItemSize;
                    using (var mms = mmfIndexes.CreateViewStream(minValue * _mapItemSize, length, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];
                        long startValue = -1;
                        long value = 0;
                        long value2 = 0;
                        long ii = 0;
                        long seekOffset = 0;
                        long last_seek = 0L;
                        while (ii < indexes.Length)
                        {
                            // startValue below 0 means the current line's entry hasn't been read
                            // yet, so it is sought and read here.
                            if (startValue < 0)
                            {
                                seekOffset = (indexes[ii] - minValue)*_mapItemSize;
                                if (last_seek!=seekOffset)
                                {
                                    mms.Seek(seekOffset, System.IO.SeekOrigin.Begin);
                                    last_seek = seekOffset;
                                }

                                mms.Read(buffer, 0, buffer.Length);
                                last_seek += _mapItemSize;
                                Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                                startValue = BitConverter.ToInt64(buffer2, 0);
                                if (indexes[ii] > 0)
                                    startValue += 1;
                            }


                            //Сместимся на следующую позицию массива
                            if (last_seek < length) //В противном случае выходим за пределы массива
                            {
                                // Reading the next entry gives the current line's end and, when
                                // the next requested line is that one, its start as well.
                                mms.Read(buffer, 0, buffer.Length);
                                Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                                value = BitConverter.ToInt64(buffer2, 0);

                                value2 = value - startValue;
                                last_seek += _mapItemSize;
                            }
                            else //Последняя записи, размер не может быть больше содержимого
                            {
                                // No entry follows within the view, so the line runs to
                                // RecordEndPos.
                                value2 = RecordEndPos - startValue;
                            }

                            results[ii] = new KeyValuePair<long, long>(startValue, value2);
                            ii++;
                            if (ii >= indexes.Length)
                                break;


                            //Если Последующее число соответствует позиции в Map-файле
                            //то не нужно заново считывать информацию
                            if ((indexes[ii] - minValue) * _mapItemSize == last_seek - _mapItemSize)
                            {
                                startValue = value + 1;
                            }
                                
                                
                            else
                                startValue = -1;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("GetMapLinesIndexesInfo \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return results;
        }

        /// <summary>
        /// Same walk as the (start, length) overload, adding each line's time from bytes 8 to 15 of
        /// its entry.
        /// </summary>
        public StructHelper<DateTime, long, long>[] GetMapLinesIndexesWithTimeInfo(long[] indexes)
        {
            if (!_isAllowedUseIndexes)
                return new StructHelper<DateTime, long, long>[] { };

            var minValue = indexes.Min();
            var maxValue = indexes.Max();


            if (indexes == null) throw new Exception("Indexes can not be NULL");
            if (minValue >= CountFileLines || minValue < 0 || maxValue >= CountFileLines || maxValue < 0) throw new Exception
                                                                                                      (string.Format
                                                                                                           ("Indexes not Correct: Index Min = {0}, Index Max = {1}, Count Lines = {2}",
                                                                                                            minValue, maxValue,
                                                                                                            CountFileLines));


            var count = maxValue - minValue + 1;

            var countMap = count + 1;
            if (minValue + countMap > CountFileLines)
                countMap--;

            var results = new StructHelper<DateTime, long, long>[indexes.Length];

            lock (_syncUsedIndexes) { _UsedIndexes++; }
            try
            {

                if (count > 0)
                {
                    var length = countMap * _mapItemSize;
                    using (var mms = mmfIndexes.CreateViewStream(minValue * _mapItemSize, length, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    {
                        var buffer = new byte[_mapItemSize];
                        var buffer2 = new byte[8];
                        long startValue = -1;
                        long value = 0;
                        long value2 = 0;
                        long time = 0;
                        long ii = 0;
                        long seekOffset = 0;
                        long last_seek = 0L;
                        while (ii < indexes.Length)
                        {
                            if (startValue < 0)
                            {
                                seekOffset = (indexes[ii] - minValue) * _mapItemSize;
                                if (last_seek != seekOffset)
                                {
                                    mms.Seek(seekOffset, System.IO.SeekOrigin.Begin);
                                    last_seek = seekOffset;
                                }

                                mms.Read(buffer, 0, buffer.Length);
                                last_seek += _mapItemSize;
                                Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                                startValue = BitConverter.ToInt64(buffer2, 0);
                                Array.Copy(buffer, 8, buffer2, 0, buffer2.Length);
                                time = BitConverter.ToInt64(buffer2, 0);
                                if (indexes[ii] > 0)
                                    startValue += 1;
                            }


                            //Сместимся на следующую позицию массива
                            if (last_seek < length) //В противном случае выходим за пределы массива
                            {
                                mms.Read(buffer, 0, buffer.Length);
                                Array.Copy(buffer, 0, buffer2, 0, buffer2.Length);
                                value = BitConverter.ToInt64(buffer2, 0);

                                value2 = value - startValue;
                                last_seek += _mapItemSize;
                            }
                            else//Последняя записи, размер не может быть больше содержимого
                            {
                                value2 = RecordEndPos - startValue;
                            }

                            results[ii] = new StructHelper<DateTime, long, long>(new DateTime(time), startValue, value2);
                            ii++;
                            if (ii >= indexes.Length)
                                break;


                            //Если Последующее число соответствует позиции в Map-файле
                            //то не нужно заново считывать информацию
                            if ((indexes[ii] - minValue) * _mapItemSize == last_seek - _mapItemSize)
                            {
                                startValue = value + 1;
                                // buffer still holds the entry just read for the next line, so its
                                // ticks become that line's time.
                                time = BitConverter.ToInt64(buffer, 8);
                            }


                            else
                                startValue = -1;
                        }
                    }
                }
            }
            catch (Exception ex) { Trace.TraceError("GetMapLinesIndexesInfo \"{0}\": {1}", LogsPath, ex.Message); }
            finally { lock (_syncUsedIndexes) { _UsedIndexes--; } }

            return results;
        }

        /// <summary>
        /// Builds or refreshes everything the lookups rely on: archive modules from zips, the line
        /// offset and time lists, MapCodes and damage checks, then the index map, DtStart, DtEnd
        /// and CountFileLines. A full parse runs when there is no index yet or when the zip count
        /// changed, the file shrank or its creation time changed; otherwise the existing index is
        /// reloaded and only bytes from RecordEndPos on are parsed. readProgress can stop it
        /// between stages, before the index map is replaced.
        /// </summary>
        public void FillModule(Interface.IReadProgress readProgress)
        {
            // Zips found now, compared below with those already handled.
            var zips = GetZipModules();

            // isNeedUnZip decides between a full and an incremental parse, not only whether to
            // unpack.
            var isNeedUnZip = this._zipModules.Count != zips.Count;
            try
            {
                var fi = new FileInfo(this.LogsPath);
                if (!isNeedUnZip)
                    isNeedUnZip = this.LengthFile > fi.Length || _creationTime != fi.CreationTime;

                _creationTime = fi.CreationTime;
                this.LengthFile = fi.Length;
            }
            catch (Exception ex) { Trace.TraceError("Error FillModule: {0}", ex.Message); return; }

            // regex handles old bracketed headers, the other two the new dash-separated headers
            // with and without a code.
            var regex = new Regex(pat);
            var regexWithCode = new Regex(patNewWithCode);
            var regexNotCode = new Regex(patNewNotCode);

            // recordsIndex holds each line's start offset and recordsTime each line's ticks; both
            // are brought to the same length before being written to the index.
            var recordsIndex = new List<long>();
            var recordsTime = new List<long>();
            var dt = DateTime.MinValue;
            // Byte offset in the file of the byte being examined; starts where parsing should
            // begin.
            var positionAll = 0L;
            var isAppend = false;
            var buffer = new byte[baseCBuffer];
            var line = "";

            #region UnZip
            if (zips.Count > 0)
            {
                // _tempPath is created once and reused by later calls.
                if (string.IsNullOrWhiteSpace(_tempPath))
                {
                    //Inicijalizacija temp direktorij;
                    _tempPath = FileHelper.Combine(GlobalSettings.TempPath, Path.GetRandomFileName());
                    System.IO.Directory.CreateDirectory(_tempPath);
                    FileHelper.GrantAccess(_tempPath, true, false, false);
                }

                for (var i = 0; i < zips.Count; i++)
                {
                    var fileName = Path.GetFileNameWithoutExtension(zips[i]);
                    if (!fileName.Contains(Path.GetFileNameWithoutExtension(this.LogsPath)))
                        continue;

                    // Each archive copy is stored as "<zip name>.txt", so copies from different
                    // zips don't collide; zips already turned into modules are skipped.
                    var newFile = FileHelper.Combine(_tempPath, string.Format("{0}.txt", fileName));
                    if (_arhiveModules.Any(m => m.LogsPath.Equals(newFile)))
                        continue;

                    var isExists = File.Exists(newFile);
                    if (!isExists)
                    {
                        if (readProgress != null)
                        {
                            if (readProgress.GetIsBreak()) return;
                            readProgress.FileRead = string.Format("File Unpacking: \"{0}\"", Path.GetFileName(zips[i]));
                        }
                        // Only the entry named like this log is extracted, then renamed to its
                        // per-zip name; a zip without it produces no module.
                        ShellFileZip.Unpack(zips[i], _tempPath, null, new string[] { Path.GetFileName(this.LogsPath) });
                        var sourceFile = FileHelper.Combine(_tempPath, Path.GetFileName(this.LogsPath));
                        isExists = File.Exists(sourceFile);
                        if (isExists) File.Move(sourceFile, newFile);
                    }
                    if (isExists)
                    {
                        // The child gets this module as parent and parses itself in its
                        // constructor; it is dropped if the user broke off meanwhile.
                        var module = new LogsModule(newFile, readProgress, this);
                        if (readProgress == null || readProgress != null && !readProgress.GetIsBreak())
                            _arhiveModules.Add(module);
                        else
                            return;
                    }

                    // Remembered even when no module came from it, so the zip count matches on the
                    // next change check.
                    if (!_zipModules.Contains(zips[i]))
                        _zipModules.Add(zips[i]);
                }
            }
            #endregion
            if (readProgress != null)
            {
                if (readProgress.GetIsBreak())
                    return;

                readProgress.FileRead = string.Format("File Analysis: \"{0}\"", Path.GetFileName(LogsPath));
            }

            // Full parse when no index exists yet or something beyond growth changed; the log
            // client is reset so ZZ checks start over.
            if ((mmfIndexes == null && CountFileLines <= 0) || isNeedUnZip)
            {
                _logClient = null;
                ActionMMFRead(0, 0,
                              mms =>
                              {
                                  using (var sr = new StreamReader(mms))
                                  {
                                      // The first decoded line supplies its first character, or
                                      // '\r' for an empty line, and the reader's detected encoding
                                      // becomes Encoder if none was set.
                                      line = sr.ReadLine();

                                      //Kind of Encoding Selection
                                      var c = '\r';
                                      if (line != null && line.Length > 0)
                                          c = line[0];

                                      if (Encoder == null) Encoder = sr.CurrentEncoding;

                                      sr.DiscardBufferedData();
                                      sr.BaseStream.Seek(0, SeekOrigin.Begin);

                                      // Looks for the first byte equal to that character's first
                                      // encoded byte, so parsing starts past any bytes, such as an
                                      // encoding preamble, before the first character; with an
                                      // empty first line it starts at the first line break.
                                      var cNewLine = Encoder.GetBytes(new char[] { c })[0];
                                      long position = -1, posLastRead = -1;
                                      mms.Position = 0;
                                      while (mms.Read(buffer, 0, buffer.Length) > 0)
                                      {
                                          // Only the first hit matters, so scanning ends with the
                                          // chunk that contains it.
                                          foreach( byte b in buffer )
                                          {
                                              posLastRead++;
                                              if (b != cNewLine)
                                                  continue;

                                              position = posLastRead;
                                              break;
                                          }

                                          if (position > -1)
                                              break;
                                      }

                                      // positionAll is 0 here, so it becomes that offset.
                                      positionAll += position;
                                  }
                              });
            }
            else
            {
                // Get data from mapped file for use them in file for optimization

                long[] indexes = null, times = null;
                // Incremental path: the existing entries are reloaded and parsing resumes at
                // RecordEndPos, so only appended bytes are scanned.
                GetMapValues(0, CountFileLines, out indexes, out times);

                positionAll = RecordEndPos;
                recordsIndex.AddRange(indexes);
                recordsTime.AddRange(times);
            }

            if (readProgress != null)
            {
                if (readProgress.GetIsBreak())
                    return;

                readProgress.FileRead = string.Format("(0%) File Parsing: \"{0}\"", Path.GetFileName(LogsPath));
            }

            // Offset positionAll with size 0 views to the end of the file. Any exception inside,
            // such as a timestamp that doesn't form a valid date, is logged by ActionMMFRead and
            // ends this parse early.
            ActionMMFRead(positionAll, 0,
                          mms =>
                          {
                              // Record-start and line-end characters are encoded once with
                              // Encoder, and only the first byte of '\r' and of '\n' is compared.
                              var byteStartRecords = Encoder.GetBytes(this.cStartRecords);
                              var byteStartRecordsNew = Encoder.GetBytes(this.cStartRecordsNew);
                              var bytesNewLine = Encoder.GetBytes(new char[] { '\r', '\n' });
                              var startNewLine = bytesNewLine[0];
                              var finishNewLine = bytesNewLine[1];
                              // A zero byte marks the end of data.
                              var byteZero = Encoder.GetBytes(new char[] { '\0' })[0];
                              Match match = null;
                              int countReadBytes = 0;
                              // Collects the current line's bytes without '\r' and '\n'; sized at
                              // two chunks so a whole chunk fits after the growth check below.
                              var newLineBytes = new byte[buffer.Length * 2];
                              int newLineBytesLength = 0;
                              var isLast = false;

                              // The first line starts at positionAll; every later entry is added
                              // at a line break.
                              if (recordsIndex.Count == 0)
                                  recordsIndex.Add(positionAll);

                              while (true)
                              {
                                  // isLast is set when the view is exhausted, and then again for
                                  // each byte, true on a zero byte.
                                  isLast = (countReadBytes = mms.Read(buffer, 0, buffer.Length)) < 1;
                                  for (int i = 0; i < countReadBytes; positionAll++, i++)
                                  {
                                      isLast = buffer[i] == byteZero;
                                      // A line ends at the first byte of '\r' or at the
                                      // end-of-data zero; '\n' bytes are dropped.
                                      if (buffer[i] == startNewLine || isLast)
                                      {
                                          // Only lines opening with '[' or '{' are matched against
                                          // the old header, the rest against the new headers.
                                          if (newLineBytesLength > 0)
                                          {
                                              // Find the timestamp only in the record where new lines...
                                              if (byteStartRecords.Contains(newLineBytes[0]))
                                              {
                                                  line = Encoder.GetString(newLineBytes, 0, newLineBytesLength);
                                                  match = regex.Match(line);
                                                  if (match.Success)
                                                  {
                                                      isAppend = true;
                                                      // Groups are day, month, year, so DateTime gets
                                                      // groups 4, 3, 2 for year, month, day, and the
                                                      // fraction goes in as milliseconds.
                                                      dt = new DateTime(
                                                          int.Parse(match.Groups[4].Value), int.Parse(match.Groups[3].Value), int.Parse(match.Groups[2].Value),
                                                          int.Parse(match.Groups[5].Value), int.Parse(match.Groups[6].Value), int.Parse(match.Groups[7].Value), int.Parse(match.Groups[8].Value));
                                                  }
                                              }
                                              else if (newLineBytes.Length > 5)
                                              {
                                                  // The dash sits at byte 2 after a two-character code
                                                  // or at byte 4 after a four-character id; checking
                                                  // bytes 2 to 5 covers both.
                                                  for (var i2 = 2; i2 < 6; i2++)
                                                  {
                                                      if (!byteStartRecordsNew.Contains(newLineBytes[i2]))
                                                          continue;

                                                      line = Encoder.GetString(newLineBytes, 0, newLineBytesLength);

                                                      // A header without a code is tried first; on success
                                                      // nothing else is recorded for the line.
                                                      match = regexNotCode.Match(line);
                                                      if (match.Success)
                                                      {
                                                          isAppend = true;
                                                          dt = new DateTime(
                                                              int.Parse(match.Groups[4].Value), int.Parse(match.Groups[3].Value), int.Parse(match.Groups[2].Value),
                                                              int.Parse(match.Groups[5].Value), int.Parse(match.Groups[6].Value), int.Parse(match.Groups[7].Value), int.Parse(match.Groups[8].Value));
                                                          break;
                                                      }

                                                      // With a code every group shifts by one: year, month
                                                      // and day are groups 5, 4 and 3.
                                                      match = regexWithCode.Match(line);
                                                      if (!match.Success)
                                                          break;

                                                      isAppend = true;
                                                      dt = new DateTime(
                                                          int.Parse(match.Groups[5].Value), int.Parse(match.Groups[4].Value), int.Parse(match.Groups[3].Value),
                                                          int.Parse(match.Groups[6].Value), int.Parse(match.Groups[7].Value), int.Parse(match.Groups[8].Value), int.Parse(match.Groups[9].Value));

                                                      // The first coded line of a parse creates MapCodes
                                                      // and the log client, the latter from the product in
                                                      // readProgress, or the default product name without
                                                      // it, and ModuleName.
                                                      if (_logClient == null)
                                                      {
                                                          MapCodes = new Dictionary<string, List<long>>();
                                                          _logClient = new TALogClient(readProgress != null ? readProgress.ProductLog : ProductPathInfo.ProductPathInfo.ProductName, ModuleName);
                                                      }

                                                      // A ZZ line carries a check value that must equal
                                                      // GetHash after the earlier coded lines went through
                                                      // SetMessages. Only the first mismatch is recorded,
                                                      // and ZZ lines are neither passed to the client nor
                                                      // added to MapCodes.
                                                      if (match.Groups[1].Value == "ZZ")
                                                      {
                                                          if (IsDamage)
                                                              break;
                                                          var s1 = line.Substring(match.Value.Length);
                                                          var s2 = _logClient.GetHash();
                                                          if (s1.Equals(s2))
                                                              break;

                                                          IsDamage = true;
                                                          DamageTime = dt;
                                                          DamageLine = recordsIndex.Count + (1);
                                                          Trace.TraceError("Detect damage history log file: \"{0}\"\r\nDamage Time: {1}\r\n, Damage Line: {2}", LogsPath, dt.ToString(),
                                                                           DamageLine);
                                                          break;
                                                      }

                                                      //Invert Map
                                                      if (!MapCodes.ContainsKey(match.Groups[1].Value))
                                                          MapCodes.Add(match.Groups[1].Value, new List<long>());
                                                      // recordsIndex.Count - 1 is this line's zero-based
                                                      // index, since its entry was added at the previous
                                                      // line break.
                                                      MapCodes[match.Groups[1].Value].Add(recordsIndex.Count - 1);

                                                      var s = line.Substring(match.Value.Length);
                                                      // Every non-ZZ coded line goes to the client, so
                                                      // later ZZ checks cover it.
                                                      _logClient.SetMessages(line);

                                                      // In debug mode the record is also parsed by type,
                                                      // and parse failures are appended to the debug text
                                                      // with the file path and line count.
                                                      if (!GlobalSettings.IsDebug)
                                                          break;

                                                      var isErr = false;
                                                      var errMsg = "";
                                                      var code2 = talog_record_type.TalogCodes.TypeByCode(match.Groups[1].Value);
                                                      RecordData.ParseCodeObject(code2, s, ref isErr, ref errMsg);
                                                      if (!isErr)
                                                          break;
                                                      HBGlobalSettings.Instance.AppendDebugText(string.Format("Parse file data = \"{0}\"\r\nLine = {1}\r\nError = {2}\r\n",
                                                                                                              LogsPath,
                                                                                                              recordsIndex.Count, errMsg));
                                                      break;
                                                  }
                                              }
                                          }

                                          // Add dates to lines not timestamps
                                          if (isAppend)
                                          {
                                              // Lines without a timestamp take the latest time
                                              // seen; lines before the first timestamp are filled
                                              // with that first time once it appears.
                                              while (recordsTime.Count < recordsIndex.Count)
                                              {
                                                  recordsTime.Add(dt.Ticks);
                                              }
                                          }

                                          newLineBytesLength = 0;

                                          if (!isLast)
                                          {
                                              // Progress is reported every 1000 lines as the share
                                              // of bytes parsed: 512000 of 1024000 shows 50%.
                                              if (recordsIndex.Count % 1000 == 0 && readProgress != null)
                                              {
                                                  if (readProgress.GetIsBreak())
                                                      return;

                                                  readProgress.FileRead = string.Format("({0}%) File Parsing: \"{1}\"", Math.Round(((decimal)positionAll / LengthFile) * 100), Path.GetFileName(LogsPath));
                                              }

                                              // The next line's entry is the offset of this line's
                                              // ending '\r' byte, not of the next line's first
                                              // byte; the range lookups add 1 to skip it.
                                              recordsIndex.Add(positionAll);
                                              continue;
                                          }
                                          else
                                          {
                                              // When a zero byte at offset p stops the scan,
                                              // positionAll becomes p - 1 here, so RecordEndPos
                                              // ends up at p, the end of the data.
                                              positionAll--;
                                              break;
                                          }
                                      }
                                      else if (buffer[i] != finishNewLine)
                                      {
                                          // Bytes other than line ends are appended to the current
                                          // line.
                                          newLineBytes[newLineBytesLength] = buffer[i];
                                          newLineBytesLength++;
                                      }
                                  }

                                  // Grows the line buffer by one chunk whenever the next chunk
                                  // might not fit, so a line longer than the buffer is kept whole.
                                  if ((newLineBytesLength + buffer.Length) > newLineBytes.Length)
                                  {
                                      newLineBytes = newLineBytes.Concat(new byte[buffer.Length]).ToArray();
                                  }

                                  if (isLast)
                                      break;
                              }
                              this.RecordEndPos = positionAll + 1;

                              // Add dates to lines not timestamps
                              if (isAppend)
                              {
                                  while (recordsTime.Count < recordsIndex.Count)
                                  {
                                      recordsTime.Add(dt.Ticks);
                                  }
                              }
                              else
                              {
                                  // When this pass found no timestamp, its lines get the file's
                                  // last write time.
                                  dt = new FileInfo(LogsPath).LastWriteTime;
                                  while (recordsTime.Count < recordsIndex.Count)
                                  {
                                      recordsTime.Add(dt.Ticks);
                                  }
                              }
                          });

            if (readProgress != null)
            {
                if (readProgress.GetIsBreak())
                    return;

                readProgress.FileRead = string.Format("File Indexing: \"{0}\"", Path.GetFileName(LogsPath));
            }

            // A fresh name per rebuild, so the new map gets its own name while the old one is
            // being replaced.
            var uniqueName = Guid.NewGuid().ToString() + "_Map";
            // Readers are shut out, and the old map is released only after every reader in
            // progress has finished.
            lock (_syncAllowedIndexes)
            {
                _isAllowedUseIndexes = false;
            }
            while (_UsedIndexes != 0)
                Thread.Sleep(200);

            if (mmfIndexes != null)
            {
                mmfIndexes.Dispose();
                mmfIndexes = null;
            }

            // 16 bytes per line; each entry is the line's start offset followed by its ticks.
            mmfIndexes = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateNew(uniqueName, recordsIndex.Count * _mapItemSize);
            using (var mms = mmfIndexes.CreateViewStream(0, 0, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Write))
            {
                buffer = new byte[_mapItemSize];

                long tempValue = 0;
                for (var i = 0; i < recordsIndex.Count; i++)
                {
                    // Only the first line whose time is earlier than the line before sets
                    // IsBadTime, with BadTimeLine its index plus one.
                    if (!IsBadTime && tempValue > recordsTime[i])
                    {
                        IsBadTime = true;
                        BadTimeLine = (i) + 1;
                        Trace.TraceWarning("Detect bad time history log file: \"{0}\"\r\nLine: {2}", LogsPath, dt.ToString(),
                                           this.BadTimeLine);
                    }

                    tempValue = recordsTime[i];
                    BitConverter.GetBytes(recordsIndex[i]).CopyTo(buffer, 0);
                    BitConverter.GetBytes(tempValue).CopyTo(buffer, 8);

                    mms.Write(buffer, 0, buffer.Length);
                }
            }

            // Lookups are allowed again once the new map is fully written.
            lock (_syncAllowedIndexes)
            {
                _isAllowedUseIndexes = true;
            }

            DtStart = new DateTime(recordsTime.First());
            DtEnd = new DateTime(recordsTime.Last());
            // A log whose times are all equal gets DtEnd one millisecond after DtStart, so the two
            // differ.
            if (DtStart == DtEnd)
                DtEnd = DtEnd.AddMilliseconds(1);
            CountFileLines = recordsIndex.Count;

            // The lists are released; from here on the index map is the only store of offsets and
            // times.
            recordsIndex.Clear();
            recordsIndex = null;

            recordsTime.Clear();
            recordsTime = null;

            // RecordEndPos is not left negative.
            if (this.RecordEndPos < 0)
                this.RecordEndPos = 0;
        }

        /// <summary>
        /// Module name for a path: the file name without extension, cut before the process-id part
        /// when fileProcessId matches.
        /// </summary>
        public static string GetModuleName(string fileName)
        {
            var result = Path.GetFileNameWithoutExtension(fileName);

            var reg = new Regex(fileProcessId);
            var match = reg.Match(fileName);
            if (match.Success)
                result = result.Substring(0, result.IndexOf(match.Value));

            return result;
        }
        /// <summary>
        /// Opens the file read-only while letting others keep writing it, maps it at its current
        /// size, and runs action on a view of it. Every failure, including one thrown by action, is
        /// logged and swallowed, so callers see only what their action managed to fill in; mapping
        /// an empty file fails this way.
        /// </summary>
        public static void ActionMMFRead(string filePath, long offset, long size, Action<MemoryMappedViewStream> action)
        {
            if (action == null)
                return;

            try
            {
                // leaveOpen false ties the file stream to the mapping, so both close when the
                // using block ends.
                using (var mmf = System.IO.MemoryMappedFiles.MemoryMappedFile.CreateFromFile(System.IO.File.Open(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite), null, 0, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read, null, HandleInheritability.None, false))
                    ActionMMFRead(mmf, offset, size, action);
            }
            catch (Exception ex) { Trace.TraceError("Error ActionMMFRead: {0}", ex.Message); }

        }

        /// <summary>
        /// A size of 0 views from offset to the end of the mapping; failures here, including those
        /// from action, are logged and swallowed.
        /// </summary>
        public static void ActionMMFRead(System.IO.MemoryMappedFiles.MemoryMappedFile mmf, long offset, long size, Action<MemoryMappedViewStream> action)
        {
            if (action == null)
                return;

            try
            {
                using (var mms = mmf.CreateViewStream(offset, size, System.IO.MemoryMappedFiles.MemoryMappedFileAccess.Read))
                    action(mms);
            }
            catch (Exception ex) { Trace.TraceError("Error ActionMMFRead: {0}", ex.Message); }

        }

        /// <summary>
        /// Parses hex when the text contains "0x" in any case or style asks for hex, else decimal;
        /// "0x1A" gives 26 and "42" gives 42. Any failure gives 0.
        /// </summary>
        public static long GetNum(string val, System.Globalization.NumberStyles style = System.Globalization.NumberStyles.None)
        {
            long result = 0;

            if (val.ToLowerInvariant().IndexOf("0x") > -1 || style == System.Globalization.NumberStyles.HexNumber)
            {
                try
                {
                    result = Int64.Parse(val.ToLowerInvariant().Replace("0x", ""), System.Globalization.NumberStyles.HexNumber);
                }
                catch (Exception) { }
            }
            else
            {
                // TryParse leaves result 0 on failure; style is not applied on this path.
                Int64.TryParse(val, out result);
            }

            return result;
        }

        /// <summary>
        /// Archive modules are disposed first, then readers are shut out and waited for before the
        /// index map is released, and finally the temporary unpack directory is deleted with errors
        /// ignored.
        /// </summary>
        public override void Dispose()
        {
            foreach (var lm in this._arhiveModules)
                lm.Dispose();

            lock (_syncAllowedIndexes)
            {
                _isAllowedUseIndexes = false;
            }
            // Polls every 200 ms until no index reader is active.
            while (_UsedIndexes != 0)
                Thread.Sleep(200);

            if (mmfIndexes != null)
                mmfIndexes.Dispose();
            mmfIndexes = null;

            if (!string.IsNullOrWhiteSpace(_tempPath) && System.IO.Directory.Exists(_tempPath))
            {
                try { System.IO.Directory.Delete(_tempPath, true); } catch (Exception) { }
            }
        }
    }
}
