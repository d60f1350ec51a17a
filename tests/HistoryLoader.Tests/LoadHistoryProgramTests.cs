/*
 * The qmLoadHistory program is run for one saved task, either in this process through its entry
 * point or in a separate mono process, and its outcome is judged from the trace it writes. The
 * constructor saves a task in the task store and hooks a recorder into Trace, and Dispose unhooks
 * it and disposes the MachineState. The "tasks" collection keeps these tests from running
 * alongside other tests that share the store.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using HistoryLoaderDialogs.Helpers;
using HistoryLoaderShedulerLib;
using Xunit;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// 033 run on one task, as the Task Scheduler starts it. What it tells the user goes to the
    /// Message Center stand-in, which writes it to the trace.
    /// </summary>
    [Collection("tasks")]
    public class LoadHistoryProgramTests : IDisposable
    {
        private class Recorder : TraceListener
        {
            public readonly StringBuilder Text = new StringBuilder();
            /// <summary>
            /// The lock is there because trace output can arrive from more than one thread.
            /// </summary>
            public override void Write(string message) { lock (Text) Text.Append(message); }
            public override void WriteLine(string message) { lock (Text) Text.AppendLine(message); }
        }

        private readonly Recorder m_trace = new Recorder();
        private readonly MachineState m_machine = new MachineState();

        public LoadHistoryProgramTests()
        {
            var store = new HlTaskSettingsManager();
            store.Load();
            store.AddTask(TaskStoreTests.NewTask("Program ES"));
            store.Save();
            Trace.Listeners.Add(m_trace);
        }

        public void Dispose()
        {
            Trace.Listeners.Remove(m_trace);
            m_machine.Dispose();
        }

        private string Run(string task)
        {
            // The task name is passed as Main's single string array argument. The result is all
            // trace text recorded so far, so a test that runs twice clears it in between.
            System.Reflection.Assembly.Load("qmLoadHistory").EntryPoint.Invoke(null, new object[] { new[] { task } });
            return m_trace.Text.ToString();
        }

        /// <summary>
        /// Runs 033 from bin/ in a process of its own, as some Mono builds abort the whole process
        /// where the loader creates its server by CLSID, and returns the trace file 046 writes for it.
        /// </summary>
        private static string RunApart(string task)
        {
            // The exe is looked up in the bin folder three levels above the test's base directory.
            var exe = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "bin", "qmLoadHistory.exe");
            using (var process = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + task) { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true }))
            {
                // Standard output is drained asynchronously while standard error is read to its
                // end, so neither pipe can fill and stall the child before WaitForExit.
                process.StandardOutput.ReadToEndAsync();
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                // The trace file is found by the child's process id in its name; indexing [0]
                // throws if no such file was written.
                var file = System.IO.Directory.GetFiles(ProductPathInfo.ProductPathInfo.ProductLogPath, "*_" + process.Id + "_Trace.txt")[0];
                string trace = System.IO.File.ReadAllText(file);
                System.IO.File.Delete(file);
                return trace;
            }
        }

        [Fact]
        public void SavedTaskRunsUpToTheLoaderWhoseServerMonoCannotCreate()
        {
            string trace = RunApart("ProgramES");
            // The task is found and the loader is entered, but its exit marker never appears and
            // nothing reaches the Message Center.
            Assert.Contains("[DEBUG INFO] Task found", trace);
            Assert.Contains("HistoryLoader() <--", trace);
            Assert.DoesNotContain("Message Center", trace);
            Assert.DoesNotContain("HistoryLoader() -->", trace);
        }

        [Fact]
        public void TaskMissingFromTheStoreIsRefused()
        {
            string trace = Run("NoSuchTask");
            // The task's name must appear in the error text, after the error marker.
            Assert.Contains("NoSuchTask", trace.Substring(trace.IndexOf("Message Center [Error]")));
            Assert.DoesNotContain("Task found", trace);
        }

        [Fact]
        public void TaskIsRefusedWhenTheServerIsNotInOnlineModeOrABackupRuns()
        {
            // The Mode value is changed for this run and put back in finally, so a failed assert
            // does not leave it set for later tests.
            BrineLia.RegHelpers.SaveRegistryDWORD("", "Mode", 0x20000000);
            try
            {
                string trace = Run("ProgramES");
                Assert.Contains("Message Center [Error]", trace);
                Assert.DoesNotContain("Create history loader", trace);
            }
            finally
            {
                BrineLia.RegHelpers.SaveRegistryDWORD("", "Mode", 0x10000000);
            }

            m_trace.Text.Clear();
            // While this named global event exists, the program sees a backup as running;
            // disposing the handle ends that.
            using (new EventWaitHandle(false, EventResetMode.ManualReset, "Global\\" + GuidsDefinitionsHelper.CLSID_Backup))
            {
                string trace = Run("ProgramES");
                Assert.Contains("Backup launched", trace);
                Assert.Contains("Message Center [Error]", trace);
                Assert.DoesNotContain("Create history loader", trace);
            }
        }
    }
}
