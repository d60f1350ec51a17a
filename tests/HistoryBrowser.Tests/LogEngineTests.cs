/*
 * The history browser's log engine is checked against trace files written into a temp folder,
 * either by hand in the old and coded line formats or through the logging client's listener.
 * LogsDirectory indexes a file into a LogsModule: its time span, its process and module name, a
 * map from each code to line indexes, archives beside it, and damage marks. LogsViewCombinator
 * then reads chosen codes back as typed messages, filtered by time, and also serves broker orders,
 * settings at a time and code lookups. Each test gets its own folder, which Dispose removes.
 */
extern alias client046;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using HistoryBrowserProxy.Interface;
using HistoryBrowserProxy.Model.Logs;
using HistoryBrowserProxy.Model.HistoryOrder;
using Writer = client046::BugSlayerClientNET.TextWriterTraceListenerExt;
using TALog = client046::BugSlayerClientNET.TALogObject;
using Xunit;

namespace HistoryBrowser.Tests
{
    /// <summary>The log engine: a folder of trace logs is indexed and its coded lines read back as messages.</summary>
    public class LogEngineTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh folder.
        /// </summary>
        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "hb-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The first part of the name, "Main", becomes the module's ModuleName.
        /// </summary>
        private const string LogName = "Main_ABCD_1234_Trace";

        /// <summary>
        /// Indexing always runs to the end, and no product is detected.
        /// </summary>
        private sealed class Progress : IReadProgress
        {
            public string FileRead { get; set; }
            public bool GetIsBreak() { return false; }
            public string ProductLog { get { return "Test"; } }
            public bool IsDetectedProduct { get { return false; } }
        }

        public LogEngineTests()
        {
            Directory.CreateDirectory(m_dir);
        }

        public void Dispose()
        {
            // A cleanup failure is swallowed so that it cannot fail a test that passed.
            try { Directory.Delete(m_dir, true); } catch (Exception) { }
        }

        private static string Coded(string code, DateTime t, string data)
        {
            // A coded line is the code, a fixed four-hex-digit part, the date, then the time with
            // milliseconds, then the data. For example, ("M0", T0, "1") gives
            // "M0-0a1b-13.12.2026/10:00:00.100 1".
            return string.Format("{0}-0a1b-{1:dd.MM.yyyy}/{1:HH:mm:ss}.{2:000} {3}", code, t, t.Millisecond, data);
        }

        private static string Old(DateTime t, string text)
        {
            // An uncoded line in the older form, with the timestamp in parentheses and the text
            // after a colon.
            return string.Format("[0x424]({0:dd.MM.yyyy HH:mm:ss}.{1:000})  : {2}", t, t.Millisecond, text);
        }

        /// <summary>
        /// The 100 ms part makes every test depend on milliseconds being parsed.
        /// </summary>
        private static readonly DateTime T0 = new DateTime(2026, 12, 13, 10, 0, 0, 100);

        private string WriteLog(string folder, string name, params string[] lines)
        {
            var path = Path.Combine(folder, name + ".txt");
            // Lines end in CRLF, and the last one has a line break too.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
            return path;
        }

        private LogsModule Index(string path)
        {
            // The directory is the file's own folder, so archives lying beside the log are found.
            var dir = new LogsDirectory(Path.GetDirectoryName(path));
            return dir.AddModule(path, new Progress());
        }

        [Fact]
        public void FolderOfOldAndNewLinesIsIndexedAndCodedLinesComeBackAsMessages()
        {
            var path = WriteLog(m_dir, LogName,
                Old(T0, "Cache - 1D: close set 110 [id:2668]"),
                Coded("M0", T0.AddSeconds(1), "7;1234;TestProduct"),
                Old(T0.AddSeconds(2), "plain text line"),
                Coded("TF", T0.AddSeconds(3), "9;5;Demo;Plugin;2;40"));

            var module = Index(path);

            // The module's span runs from the first line, which is an old-format one, to the last
            // coded line.
            Assert.Equal(1234, module.ProcessId);
            Assert.Equal("Main", module.ModuleName);
            Assert.Equal(T0, module.DtStart);
            Assert.Equal(T0.AddSeconds(3), module.DtEnd);
            // Line indexes are zero-based: M0 is on the second line, so the index is 1.
            Assert.Equal(new long[] { 1 }, module.MapCodes["M0"].ToArray());

            // The null arguments mean no time or other filter; the codes to read come last.
            var records = LogsViewCombinator.GetRecords(new ILogsModuleExt[] { module }, null, null, null, null, null, "M0", "TF")
                .OrderBy(r => r.RecTime).ToArray();

            Assert.Equal(2, records.Length);
            // The M0 data "7;1234;TestProduct" fills cmdID, processID and productName in that
            // order.
            var container = Assert.IsType<eltavio.CMCCreateCmd>(records[0].Data);
            Assert.Equal(7, container.cmdID);
            Assert.Equal(1234u, container.processID);
            Assert.Equal("TestProduct", container.productName);
            Assert.Equal(T0.AddSeconds(1), records[0].RecTime);
            // In the TF data "9;5;Demo;Plugin;2;40", the profile id is the second field, the name
            // the third and the mapping count the last.
            var profile = Assert.IsType<eltavio.InitializeProfileEvent>(records[1].Data);
            Assert.Equal(5, profile.profileID);
            Assert.Equal("Demo", profile.profileName);
            Assert.Equal(40u, profile.mappingRecodrsCount);
        }

        [Fact]
        public void ZippedArchiveBesideTheLogIsUnpackedAndReadAsPartOfIt()
        {
            var path = WriteLog(m_dir, LogName, Coded("M0", T0.AddHours(1), "8;1234;Now"));
            var old = Path.Combine(m_dir, "old");
            Directory.CreateDirectory(old);
            WriteLog(old, LogName, Coded("M0", T0, "3;1234;Before"));
            // The archive takes the log's name plus "_1", and the loose copy is deleted, so the
            // older line exists only inside the zip.
            ZipFile.CreateFromDirectory(old, Path.Combine(m_dir, LogName + "_1.zip"));
            Directory.Delete(old, true);

            var module = Index(path);

            // AllModules holds the live log and the one unpacked from the archive.
            Assert.Equal(2, module.AllModules.Length);
            var records = LogsViewCombinator.GetRecords(module.AllModules, null, null, null, null, null, "M0")
                .OrderBy(r => r.RecTime).ToArray();
            // Ordered by time, the archived line (T0) comes before the live one (T0 plus one
            // hour).
            Assert.Equal(new[] { "Before", "Now" }, records.Select(r => ((eltavio.CMCCreateCmd)r.Data).productName).ToArray());
        }

        [Fact]
        public void ArchiveFoldersAreListedOnlyInsideTheFolderAsked()
        {
            var src = Path.Combine(m_dir, "src");
            // Each folder gets a log file, so the zip holds entries under it.
            foreach (var dir in new[] { "logs/a/b", "logs/c", "other/d" })
                WriteLog(Directory.CreateDirectory(Path.Combine(src, dir)).FullName, LogName);
            var zip = Path.Combine(m_dir, "logs.zip");
            ZipFile.CreateFromDirectory(src, zip);

            var dirs = BrineLia.ShellFileZip.GetDirectoriesRecurcive(zip, "logs");

            Assert.Equal(new[] { @"\logs\a", @"\logs\a\b", @"\logs\c" }, dirs.OrderBy(d => d).ToArray());
        }

        [Fact]
        public void LineWithACodeTheTableDoesNotKnowIsIndexedButGivesNoMessage()
        {
            var path = WriteLog(m_dir, LogName, Coded("Qq", T0, "1;2;3"), Coded("M0", T0.AddSeconds(1), "7;1234;P"));

            var module = Index(path);

            Assert.True(module.MapCodes.ContainsKey("Qq"));
            // The code has no message type, so reading "Qq" alone gives nothing, and reading it
            // with M0 gives only M0's record.
            Assert.Null(talog_record_type.TalogCodes.TypeByCode("Qq"));
            Assert.Empty(LogsViewCombinator.GetRecords(new ILogsModuleExt[] { module }, null, null, null, null, null, "Qq"));
            Assert.Single(LogsViewCombinator.GetRecords(new ILogsModuleExt[] { module }, null, null, null, null, null, "M0", "Qq"));
        }

        [Fact]
        public void TimeFilterKeepsOnlyTheRecordsInsideTheRange()
        {
            var path = WriteLog(m_dir, LogName,
                Coded("M0", T0, "1;1234;A"),
                Coded("M0", T0.AddMinutes(1), "2;1234;B"),
                Coded("M0", T0.AddMinutes(2), "3;1234;C"));

            var module = Index(path);

            // The window runs from 30 s to 90 s after T0, so only the record at 60 s, with cmdID
            // 2, is kept.
            var records = LogsViewCombinator.GetRecords(new ILogsModuleExt[] { module }, T0.AddSeconds(30), T0.AddSeconds(90), null, null, null, "M0");
            Assert.Equal(new[] { 2 }, records.Select(r => ((eltavio.CMCCreateCmd)r.Data).cmdID).ToArray());
        }

        [Fact]
        public void CodesModeLoadsTheLogsOfTheProcessesThatWriteCodesAndNoOthers()
        {
            // The settings-at-a-time dialog loads only the modules in TalogCodes.Modules (the check of
            // HBLogEnviroment.GetIsAddModule); module names come from the file names the processes write.
            var server = Index(WriteLog(m_dir, "tsServer_5F1A2B3C_2040_Trace", Coded("S0", T0, "1;2040")));
            var other = Index(WriteLog(m_dir, "QuoteManager_5F1A2B3C_2041_Trace", Old(T0, "text")));

            // The module name is the file name's first part, so "tsServer" counts as a process
            // that writes codes and "QuoteManager" does not.
            Assert.Contains(server.ModuleName, talog_record_type.TalogCodes.Modules);
            Assert.DoesNotContain(other.ModuleName, talog_record_type.TalogCodes.Modules);
        }

        [Fact]
        public void StampThatDoesNotMatchTheLinesBeforeItMarksTheLogDamagedThere()
        {
            var path = WriteLog(m_dir, LogName,
                Coded("M0", T0, "1;1234;A"),
                Coded("ZZ", T0.AddSeconds(5), "not-the-hash"),
                Coded("M0", T0.AddSeconds(6), "2;1234;B"));

            var module = Index(path);

            // The damage time is that of the mismatched line, and its code is left out of the map.
            Assert.True(module.IsDamage);
            Assert.Equal(T0.AddSeconds(5), module.DamageTime);
            Assert.False(module.MapCodes.ContainsKey("ZZ"));
        }

        /// <summary>A log as 046's logging client writes it (the listener BSClientNET.Activate creates, TA log on).</summary>
        private string WriteThroughClient(string name, Action<Writer> write)
        {
            var path = Path.Combine(m_dir, name + ".txt");
            // Disposing the listener before the file is indexed ensures its writes have reached
            // the file.
            using (var listener = new Writer(path, true))
            {
                listener.EnableTALog();
                write(listener);
            }
            return path;
        }

        [Fact]
        public void LogWrittenByTheLoggingClientIsReadBackLineByLineWithItsCommandLinks()
        {
            var path = WriteThroughClient("BraraVex_5F1A2B3C_4321_Trace", w =>
            {
                w.TraceEvent(null, "test", TraceEventType.Information, 0, "plain trace line");
                w.TraceTradingActivity("M0", new TALog(new client046::eltavio.CMCCreateCmd(7, 4321u, "TestProduct")));
                w.TraceTradingActivity(client046::BugSlayerClientNET.BSClientNET.CommandGenerateCommandCode,
                    new TALog(new client046::eltavio.CommandGenerateCommand(7, 8)));
            });

            var module = Index(path);

            Assert.Equal(new long[] { 1 }, module.MapCodes["M0"].ToArray());
            // CommandGenerateCommandCode writes under the code "CG".
            Assert.Equal(new long[] { 2 }, module.MapCodes["CG"].ToArray());
            var records = LogsViewCombinator.GetRecords(new ILogsModuleExt[] { module }, null, null, null, null, null, "M0", "CG")
                .OrderBy(r => r.IndexFromModule).ToArray();
            Assert.Equal(2, records.Length);
            Assert.Equal("TestProduct", Assert.IsType<eltavio.CMCCreateCmd>(records[0].Data).productName);
            var link = Assert.IsType<eltavio.CommandGenerateCommand>(records[1].Data);
            // The link keeps the source command id first and the new one second.
            Assert.Equal(new[] { 7, 8 }, new[] { link.SrcCmdID, link.NewCmdID });
            // The readers of command chains ask for the codes of the link's interface.
            Assert.Contains("CG", LogsViewCombinator.GetCodesByInterfase(typeof(eltavio.ICommandGenCommandLink)));
        }

        [Fact]
        public void BrokerOrderOfAnOrderStatusIsFoundForItsSession()
        {
            var path = WriteThroughClient("BraraVex_5F1A2B3C_4321_Trace", w =>
                w.TraceTradingActivity("T1", new TALog(new client046::eltavio.ATPOrderStatus(1, 55, 12, "BRK-9", null,
                    client046::CSGeneratorEnums.MTPA_OrdrsStatus.eMTPA_OS_Filled, "ES", "Acc", "", 1.0, 10.0, 10.0, 3))));
            var dir = new LogsDirectory(m_dir);
            // The session starts at T0 and is made on the directory before the module is added.
            // The order found must point to this same session object.
            var session = new LogsSession(null, ESessionType.Active, dir, T0);
            dir.AddModule(path, new Progress());

            var orders = LogsViewCombinator.GetAllBrokerOrders(dir.Children.OfType<ILogsModuleExt>().ToArray());

            var order = Assert.Single(orders);
            Assert.Same(session, order.Session);
            Assert.Equal(12, order.MCOrderId);
            Assert.Equal("BRK-9", Assert.Single(order.BrokersId).Item1);
        }

        [Fact]
        public void AdjacentRecordsEachCarryTheirOwnTime()
        {
            var path = WriteLog(m_dir, LogName,
                Coded("TF", T0, "9;5;Demo;Plugin;2;40"),
                Coded("TF", T0.AddSeconds(1), "9;6;Demo2;Plugin;2;40"),
                Coded("TF", T0.AddSeconds(1.5), "9;7;Demo3;Plugin;2;40"));

            var module = Index(path);

            var records = LogsViewCombinator.GetRecords(new ILogsModuleExt[] { module }, null, null, null, null, null, "TF")
                .OrderBy(r => r.IndexFromModule).ToArray();
            // Records half a second apart still keep their own times, so the 500 ms fraction must
            // survive.
            Assert.Equal(new[] { T0, T0.AddSeconds(1), T0.AddSeconds(1.5) }, records.Select(r => r.RecTime).ToArray());
        }

        [Fact]
        public void TextSearchFindsEveryLineThatHoldsTheText()
        {
            // "xxy" holds "xy" after a partial match, and the last line, which has no line break
            // after it, follows a line with a match.
            var path = Path.Combine(m_dir, LogName + ".txt");
            File.WriteAllText(path, string.Join("\r\n", Old(T0, "one xxy"), Old(T0.AddSeconds(1), "two xy"), Old(T0.AddSeconds(2), "three xy")));
            var module = Index(path);
            bool isFull = true;

            // The search returns the zero-based indexes of the matching lines. isFull is passed by
            // ref for the method to set.
            Assert.Equal(new long[] { 0, 1, 2 }, module.GetLinesSearch("xy", false, ref isFull));
        }

        [Fact]
        public void LineLongerThanTheReadBufferDoesNotCutOffTheRestOfTheLog()
        {
            var path = WriteLog(m_dir, LogName,
                Coded("M0", T0, "1;1234;A"),
                Old(T0.AddSeconds(1), new string('x', 10000)),
                Coded("M0", T0.AddSeconds(2), "2;1234;B"));

            var module = Index(path);

            // A line of 10000 characters between two coded lines must not hide the second one,
            // which stays at index 2.
            Assert.Equal(new long[] { 0, 2 }, module.MapCodes["M0"].ToArray());
        }

        /// <summary>A record's fields: the first ones given, the others empty (their defaults).</summary>
        private static string FirstFields(string[] properties, params string[] values)
        {
            // The values are padded with empty strings up to the property count. For example, five
            // properties and ("3", "77") give "3;77;;;". More values than properties make
            // Enumerable.Repeat throw.
            return string.Join(";", values.Concat(Enumerable.Repeat("", properties.Length - values.Length)));
        }

        [Fact]
        public void SettingsAtATimeFindTheAutoTradingOfAProcessThatClosedLater()
        {
            // The process starts at T0, starts auto trading at 1 s and 2 s, and closes at 10 s,
            // after the 5 s asked for.
            var path = WriteLog(m_dir, LogName,
                Coded("S0", T0, "1;1234"),
                Coded("M0", T0, "2;1234;P"),
                Coded("A0", T0.AddSeconds(1), FirstFields(eltavio.StartAutoTradingEvent.properties, "3", "77")),
                Coded("aB", T0.AddSeconds(2), FirstFields(eltavio.StartAutoTradingCmd.properties, "4", "77")),
                Coded("M1", T0.AddSeconds(10), "5;1234"));
            var module = Index(path);
            DateTime? time = T0.AddSeconds(5);

            var records = LogsViewCombinator.GetSettingsForTimeData(new ILogsModuleExt[] { module }, ref time);

            // Reading settings at 5 s records the later close, at 10 s, as the process close time.
            Assert.Equal(T0.AddSeconds(10), module.ProcessCloseTimeTemp);
            Assert.Equal(77, Assert.Single(records.Select(r => r.Data).OfType<eltavio.StartAutoTradingCmd>()).m_controller_id);
        }
    }
}
