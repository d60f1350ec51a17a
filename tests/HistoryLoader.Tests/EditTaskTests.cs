/*
 * Drives HlEditTaskModelView the way the scheduler window does and checks what HlTaskManager then
 * saves and registers with TaskService. Table hands rows to CSymbolList.FillList through ItsTable,
 * matching each field id to a row value by its position in Columns. The class is in the "tasks"
 * collection, so xUnit runs it one at a time with any other class of that collection. Tests that
 * add tasks remove them by name in finally, so a failed assertion does not leave a task behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using fbStorage.interop;
using HistoryLoaderDialogs;
using HistoryLoaderLib;
using HistoryLoaderShedulerLib;
using TaskSchedulerLib;
using TaskSchedulerLib.EnumTypes;
using Xunit;
using Resources = HistoryLoaderDialogs.Properties.Resources;

namespace HistoryLoader.Tests
{
    /// <summary>
    /// 011's edit-task model as the scheduler window drives it: instruments added from the storage's
    /// list (004's CSymbolList, read here from a table like the one the storage fills), the name
    /// checks, and the accepted task saved and registered through the task manager.
    /// </summary>
    [Collection("tasks")]
    public class EditTaskTests : IDisposable
    {
        /// <summary>
        /// The storage's result table: rows of field id and value.
        /// </summary>
        private sealed class Table : ItsTable
        {
            /// <summary>
            /// Each read converts the stored object: AsLong through Convert.ToInt32 and AsString
            /// through Convert.ToString.
            /// </summary>
            private sealed class Field : ItsTableField
            {
                public object Value;
                public int AsLong { get { return Convert.ToInt32(Value); } }
                public string AsString { get { return Convert.ToString(Value); } }
            }

            private readonly object[][] m_rows;
            /// <summary>
            /// Cursor over m_rows; it starts at 0, and Eof reads 1 once it has passed the last row.
            /// </summary>
            private int m_row;

            public Table(params object[][] rows) { m_rows = rows; }
            public int RecordCount { get { return m_rows.Length; } }
            public int Eof { get { return m_row >= m_rows.Length ? 1 : 0; } }
            public void First() { m_row = 0; }
            public void Next() { m_row++; }

            public ItsTableField this[object FieldID]
            {
                // The id's position in Columns picks the value: 31 is at index 1, so it reads the
                // second value of the current row, "ES" on the first row.
                get { return new Field { Value = m_rows[m_row][Array.IndexOf(Columns, (int)FieldID)] }; }
            }

            private static readonly int[] Columns = { 1016, 31, 207, 208, 1013, 190 };
        }

        /// <summary>
        /// xUnit makes a new instance for every test, so each test gets its own MachineState,
        /// disposed in Dispose.
        /// </summary>
        private readonly MachineState m_machine = new MachineState();

        public EditTaskTests()
        {
            // Each test's thread gets a plain SynchronizationContext before any model is built.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
        }

        public void Dispose()
        {
            m_machine.Dispose();
        }

        private static CSymbolList StorageSymbols()
        {
            var symbols = new CSymbolList();
            // Two rows are on feed "Feed" and one on "FX", which the add path below splits.
            symbols.FillList(new Table(new object[] { 1, "ES", 7, "Feed", "CME", 0 }, new object[] { 2, "NQ", 7, "Feed", "CME", 0 },
                new object[] { 3, "EURUSD", 8, "FX", "FOREX", 12 }));
            return symbols;
        }

        private static void CheckFields(HlEditTaskModelView model, string symbol, params TagHistoryFields[] fields)
        {
            // The symbol is selected first; the fields ticked after that end up on its instrument,
            // as the saved Fields values show.
            model.SymbolsSelected = model.Symbols.Where(s => s.SymbolName == symbol).ToList();
            foreach (var field in fields)
                model.FieldItems.Single(f => f.Field == field).IsSelect = true;
        }

        [Fact]
        public void NewTaskGetsInstrumentsThroughTheAddPathAndIsSavedAndRegistered()
        {
            var manager = new HlTaskManager();
            var model = new HlEditTaskModelView(0) { SymbolList = new Lazy<CSymbolList>(StorageSymbols), MVTaskName = "Daily ES NQ" };
            // The names in use are handed over before any validation, so the name check can see
            // them.
            model.NamesInUse(manager.CurrentTasks.Keys.ToArray());
            // Validate returns the first problem's message; with no instruments yet that is the
            // empty symbol list.
            Assert.Equal(Resources.EditTaskModelView_ApplyCommand_SymbolList_Empty_, model.Validate());

            // Adding the two "Feed" symbols takes them out of AvailableSymbols, leaving EURUSD,
            // and DataFeeds now lists only that feed.
            model.AddSymbols(model.AvailableSymbols.Where(s => s.DataFeedName == "Feed"));
            Assert.Equal(new[] { "EURUSD" }, model.AvailableSymbols.Select(s => s.SymbolName));
            Assert.Equal(new[] { "Feed" }, model.DataFeeds.Select(f => f.DataFeedName));
            // With instruments but no ticked fields the next message is about quotes.
            Assert.Equal(Resources.EditTaskModelView_ApplyCommand_No_Quotes_, model.Validate());
            CheckFields(model, "ES", TagHistoryFields.exportTradeMinute, TagHistoryFields.exportTradeDay);
            CheckFields(model, "NQ", TagHistoryFields.exportTradeTick);
            model.TypeScheduler = TypeScheduler.Daily;
            model.CountRecur = 2;
            model.StartTime = new DateTime(2030, 1, 7, 18, 30, 0);
            model.IsTimesBack = true;
            model.CountTimes = 3;
            // Apply returns null when the task is accepted.
            Assert.Null(model.Apply());

            manager.AddTask(model.Task);
            try
            {
                // The task is read from the scheduler by its name; its arguments are the name
                // without spaces, "Daily ES NQ" giving "DailyESNQ".
                var registered = new TaskService(string.Empty).GetTask("Daily ES NQ", () => new TaskSchedulerLib.Model.Task());
                Assert.Equal(TypeScheduler.Daily, registered.TypeScheduler);
                Assert.Equal("DailyESNQ", registered.ExecutionArguments);
                // A new manager reads what was saved, not the first manager's copy.
                var saved = new HlTaskManager().GetTask("Daily ES NQ");
                Assert.Equal(new[] { "ES CME Futures 1536", "NQ CME Futures 256" },
                    saved.Instruments.Select(i => string.Join(" ", i.Name, i.ExchangeName, i.Category, i.Fields)));
                Assert.Equal(2, saved.RecurEvery);
            }
            finally
            {
                manager.RemoveTask("Daily ES NQ");
            }
        }

        [Fact]
        public void TaskWhoseNameHasASpaceIsSavedUnderItsOwnNameButNotUnderAnother()
        {
            var manager = new HlTaskManager();
            manager.AddTask(TaskStoreTests.NewTask("Daily ES NQ"));
            manager.AddTask(TaskStoreTests.NewTask("Monthly EUR"));
            try
            {
                // The existing task is opened for editing, and the model keeps its old name in
                // PrevTaskName for EditTask.
                var model = new HlEditTaskModelView(0, null, manager.GetTask("Daily ES NQ"), true);
                model.NamesInUse(manager.CurrentTasks.Keys.ToArray());
                model.CountTimes = 3;
                // Apply passes although "Daily ES NQ" is in the names in use, so the task's own
                // name is not counted against it.
                Assert.Null(model.Apply());
                manager.EditTask(model.PrevTaskName, model.Task);
                Assert.Equal(3, new HlTaskManager().GetTask("Daily ES NQ").CountTimes);

                model.MVTaskName = "Monthly EUR";
                // Taking the name of the other saved task is refused.
                Assert.Equal(Resources.EditTaskModelView_ApplyCommand_Name_Used_, model.Validate());
            }
            finally
            {
                manager.RemoveTask("Daily ES NQ");
                manager.RemoveTask("Monthly EUR");
            }
        }

        [Fact]
        public void EmptyNameIsRefusedWithItsOwnMessage()
        {
            // A single space counts as an empty name.
            var model = new HlEditTaskModelView(0) { MVTaskName = " " };
            Assert.Equal(Resources.EditTaskModelView_ApplyCommand_Name_Empty_, model.Validate());
        }
    }
}
