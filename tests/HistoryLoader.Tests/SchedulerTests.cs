/*
 * Checks the task manager against the scheduler and the saved task store. Each test starts from an
 * empty store and restores the machine in Dispose. Adding a task registers it to run
 * qmLoadHistory.exe with the task's key. Removing it deletes the registration and drops it from
 * the manager's list. A default task name skips names already in use, and a task saved as active
 * but never registered is read back as inactive. The "tasks" collection keeps these tests from
 * running in parallel with other tests of that collection.
 */
using System;
using System.IO;
using System.Linq;
using HistoryLoaderDialogs;
using HistoryLoaderShedulerLib;
using TaskSchedulerLib;
using TaskSchedulerLib.EnumTypes;
using Xunit;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// 011's task manager registers each task with the Task Scheduler (here its stand-in) to run
    /// qmLoadHistory.exe with the task's key; 038's TaskService reads the registration back.
    /// </summary>
    [Collection("tasks")]
    public class SchedulerTests : IDisposable
    {
        /// <summary>
        /// xUnit creates one instance per test, so every test snapshots and clears the tasks file
        /// before its body runs.
        /// </summary>
        private readonly MachineState m_machine = new MachineState();

        public void Dispose()
        {
            m_machine.Dispose();
        }

        [Fact]
        public void AddedTaskIsRegisteredToRunTheLoaderWithItsKeyAndRemovedAgain()
        {
            var manager = new HlTaskManager();
            var task = TaskStoreTests.NewTask("Weekly ES");
            manager.AddTask(task);
            try
            {
                // A second, separate TaskService reads the registration, so the assertions see
                // what the scheduler holds and not the manager's own objects.
                var registered = new TaskService(string.Empty).GetTask("Weekly ES", () => new TaskSchedulerLib.Model.Task());
                Assert.Equal(TypeScheduler.Weekly, registered.TypeScheduler);
                Assert.Equal(new DateTime(2030, 1, 7, 18, 30, 0), registered.StartTime);
                Assert.Equal(new[] { TypeDays.Monday, TypeDays.Friday },
                    registered.DaysSelect.Where(d => d.IsSelect).Select(d => d.TypeDays).OrderBy(d => d).ToArray());
                Assert.Equal("qmLoadHistory.exe", Path.GetFileName(registered.ExecutionPath.Replace('\\', '/')));
                // The key passed as the argument is the task name without its space.
                Assert.Equal("WeeklyES", registered.ExecutionArguments);
                Assert.True(task.Active);
                // The manager marks the task active and copies the registered start time into
                // NextRun.
                Assert.Equal(new DateTime(2030, 1, 7, 18, 30, 0), task.NextRun);
            }
            finally
            {
                // Runs even when an assertion fails, so no registration outlives the test.
                manager.RemoveTask("Weekly ES");
            }
            Assert.Null(new TaskService(string.Empty).GetTask("Weekly ES", () => new TaskSchedulerLib.Model.Task()));
            // A fresh manager reloads the store, which shows that removal also updated the saved
            // tasks.
            Assert.False(new HlTaskManager().CurrentTasks.ContainsKey("WeeklyES"));
        }

        [Fact]
        public void DefaultNameOfANewTaskSkipsTheNamesOfTasksThatExist()
        {
            var manager = new HlTaskManager();
            string format = HistoryLoaderDialogs.Properties.Resources.SchedulerModelView__DefTaskName;
            // The name the manager would give next, formed from the current task count plus one,
            // is taken on purpose by adding a task with it.
            string taken = string.Format(format, manager.CurrentTasks.Count + 1);
            manager.AddTask(TaskStoreTests.NewTask(taken));
            try
            {
                // Runs on another thread with a 10 s limit, so a search that never finds a free
                // name fails the test instead of hanging it.
                var name = System.Threading.Tasks.Task.Run(() => manager.FreeDefaultTaskName());
                Assert.True(name.Wait(10000));
                // After the add the count has grown by one, so the expected name is the next
                // number after the taken one.
                Assert.Equal(string.Format(format, manager.CurrentTasks.Count + 1), name.Result);
            }
            finally
            {
                manager.RemoveTask(taken);
            }
        }

        [Fact]
        public void TaskSavedActiveButNotRegisteredIsShownInactive()
        {
            // The store is written directly and the scheduler is bypassed, so the task exists in
            // the file with no registration.
            var store = new HlTaskSettingsManager();
            store.Load();
            var task = TaskStoreTests.NewTask("Lost ES");
            task.Active = true;
            store.AddTask(task);
            store.Save();
            Assert.False(new HlTaskManager().CurrentTasks["LostES"].Active);
        }
    }
}
