/*
 * Exercises HlTaskSettingsManager's persistence: a task from NewTask is added, saved to the
 * machine's tasks file, and read back by a fresh manager. Another test checks the text report that
 * Save writes under the logs path. Two more write a task dictionary with BinaryFormatter to a
 * temporary file, then call Load(path, ...) to see when it merges and when it refuses. Every test
 * works on the one shared tasks file, so the class joins the "tasks" collection and restores the
 * machine through MachineState on Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ASCIIExportSchedulerLib;
using HistoryLoaderDialogs;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using TaskSchedulerLib.EnumTypes;
using TsBaseEnums;
using Xunit;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// The tasks file and the scheduler stand-in are one per machine and process: the tests that
    /// use them run one at a time and put back what they change (MachineState).
    /// </summary>
    [CollectionDefinition("tasks")]
    public class TasksCollection
    {
    }

    [Collection("tasks")]
    public class TaskStoreTests : IDisposable
    {
        /// <summary>
        /// Builds a weekly Monday and Friday task with one instrument whose interval runs from five
        /// days ago to today; it is internal static, so other test classes in this assembly can
        /// reuse it.
        /// </summary>
        internal static HlTaskSettings NewTask(string name)
        {
            var task = new HlTaskSettings(name)
            {
                PeriodType = TaskPeriodTypes.Weekly,
                DaysOfWeek = new HashSet<eDaysOfWeek> { eDaysOfWeek.Monday, eDaysOfWeek.Friday },
                FirstRun = new DateTime(2030, 1, 7, 18, 30, 0),
                IntervalType = HlIntervalType.AUTO,
                TimesBack = HlTimesBack.tbWeeks,
                CountTimes = 2
            };
            task.Instruments.Add(new InstrumentForLoad("ES", "Feed", "CME", TagTsCategories.Futures,
                (long)TagHistoryFields.exportTradeMinute, new Interval(DateTime.Today.AddDays(-5), DateTime.Today), false, false));
            return task;
        }

        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own MachineState,
        /// disposed after it.
        /// </summary>
        private readonly MachineState m_machine = new MachineState();

        public void Dispose()
        {
            m_machine.Dispose();
        }

        [Fact]
        public void SavedTaskIsReadBackByAnotherManager()
        {
            var store = new HlTaskSettingsManager();
            // Load reads the shared tasks file into this manager before the task is added and Save
            // writes everything back.
            store.Load();
            store.AddTask(NewTask("Store test"));
            store.Save();

            var reader = new HlTaskSettingsManager();
            reader.Load();
            var task = reader.GetTask("Store test");
            Assert.Equal("Store test", task.TaskName);
            // The reloaded task is expected to report TimesBack and WeeksBack, although NewTask
            // set AUTO and tbWeeks.
            Assert.Equal(HlIntervalType.TimesBack, task.IntervalType);
            Assert.Equal(HlTimesBack.WeeksBack, task.TimesBack);
            Assert.Equal(new[] { eDaysOfWeek.Monday, eDaysOfWeek.Friday }, task.DaysOfWeek.OrderBy(d => d).ToArray());
            Assert.Equal("ES", task.Instruments.Single().Name);
            // The manager keys tasks by name with the space removed: "Store test" is found under
            // "Storetest".
            Assert.True(reader.Contains("Storetest"));
        }

        [Fact]
        public void SaveWritesTheReportThatListsEachTaskWithItsInstruments()
        {
            var store = new HlTaskSettingsManager();
            store.Load();
            store.AddTask(NewTask("Report test"));
            store.Save();

            // The report is ScheduledTasks.txt in the logs folder; each instrument is expected as
            // its name, feed, exchange and category separated by spaces.
            string report = File.ReadAllText(HLUtils.GetLogsPath() + "\\ScheduledTasks.txt");
            Assert.Contains("Report test", report);
            Assert.Contains("ES Feed CME Futures", report);
        }

        [Fact]
        public void LoadFromAFileMergesOnlyAsAsked()
        {
            var path = Path.Combine(Path.GetTempPath(), "hl-tasks-" + Guid.NewGuid().ToString("N") + ".bin");
            string error;
            var store = new HlTaskSettingsManager();
            // A path that does not exist makes Load return false with the message "File not
            // exists".
            Assert.False(store.Load(path, out error));
            Assert.Equal("File not exists", error);

            var other = new HlTaskSettingsManager();
            // other is never loaded, so its CurrentTasks holds only this task, keyed "Storetest";
            // CountTimes is raised to 5 to tell the file's copy from the store's 2.
            other.AddTask(NewTask("Store test"));
            other.CurrentTasks["Storetest"].CountTimes = 5;
            using (var stream = File.Create(path))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, other.CurrentTasks);
            try
            {
                store.AddTask(NewTask("Store test"));
                // With the last argument false, the task already in the store keeps CountTimes 2;
                // with it true, the file's 5 replaces it.
                Assert.True(store.Load(path, out error, false, false));
                Assert.Equal(2, store.GetTask("Store test").CountTimes);
                Assert.True(store.Load(path, out error, false, true));
                Assert.Equal(5, store.GetTask("Store test").CountTimes);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void AFileHoldingATypeThatNoSaveWritesIsNotLoaded()
        {
            var path = Path.Combine(Path.GetTempPath(), "hl-tasks-" + Guid.NewGuid().ToString("N") + ".bin");
            // A plain Dictionary with a case-insensitive comparer, built here rather than taken
            // from a manager, is the type the test name says no save writes.
            var tasks = new Dictionary<string, HlTaskSettings>(StringComparer.OrdinalIgnoreCase) { { "Storetest", NewTask("Store test") } };
            using (var stream = File.Create(path))
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, tasks);
            try
            {
                string error;
                var store = new HlTaskSettingsManager();
                // Load is expected to reject the file and add nothing from it.
                Assert.False(store.Load(path, out error));
                Assert.False(store.Contains("Store test"));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
