using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using BrineLia;
using DormeMex;
using DormeMex.commands;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using PMAdapterInterface.portfolio;
using PowerLanguage;
using Xunit;
using Instrument = PMAdapterInterface.Instrument;
using IPortfolioStrategy = PMAdapterInterface.portfolio.IPortfolioStrategy;

namespace Portfolio.Tests
{
    public class PortfolioTests
    {
        private static Instrument Symbol(string _name, EResolution _res, uint _size)
        {
            return new Instrument(_name, "CQG", "CME", ESymbolCategory.Future, new Resolution(_res, _size), "", "", DateTime.MinValue,
                RequestTimeZone.Default, RequestQuoteField.Default, "", double.NaN, OptionType.NotAnOption, BuildVolumeOn.Hide,
                double.NaN, double.NaN, double.NaN, double.NaN, false, true, 0, "", "");
        }

        /// <summary>Runs a clipboard test on one STA thread, as the program's UI thread is.</summary>
        private static void OnSta(Action _test)
        {
            Exception error = null;
            System.Threading.Thread t = new System.Threading.Thread(() => { try { _test(); } catch (Exception x) { error = x; } });
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>The X server takes the clipboard's new owner a moment after it is set.</summary>
        private static void SettleClipboard()
        {
            for (int i = 0; i < 10; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static void AddStrategy(MainForm _form)
        {
            _form.Commands.GetCommand(UICommandID.AddStrategy).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
        }

        [Fact]
        public void Workspace_SavedAndOpenedAgain_KeepsItsStrategies()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pws");
            try
            {
                using (MainForm empty = new MainForm())
                using (FileStream f = File.Create(path))
                    new BinaryFormatter().Serialize(f, empty.MakeWSPData());

                using (MainForm form = new MainForm(path))
                {
                    AddStrategy(form);
                    AddStrategy(form);
                    form.PortfolioManager.Strategies[1].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                    ICommand save = form.Commands.GetCommand(UICommandID.SavePortfolio);
                    Assert.True(save.Enabled);
                    save.DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
                    Assert.False(save.Enabled);
                }

                using (MainForm reopened = new MainForm(path))
                {
                    IPortfolioStrategies s = reopened.PortfolioManager.Strategies;
                    Assert.Equal(new[] { "Strategy1", "Strategy2" }, Enumerable.Range(0, s.Count).Select(i => s[i].Name));
                    Assert.Equal("ESZ6", s[1].Grid.Symbols[0, 0].Name);
                    Assert.Equal(Path.GetFileNameWithoutExtension(path), reopened.Environment.WspName);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void Instruments_CopiedAsTabSeparatedText_PasteIntoANewWorkspace()
        {
            OnSta(() =>
            {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                ISymbolsGrid grid = form.PortfolioManager.Strategies[0].Grid;
                grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                grid.Symbols[0, 1] = Symbol("NQZ6", EResolution.Hour, 1);
                form.Environment.EventsGenerators.GetGenerator(EventsID.GridContentChange).Generate(null);
                form.TreeWindow.Tree.SelectedNode = form.TreeWindow.Tree.Root.Children[0];

                form.Commands.GetCommand(UICommandID.CopyCSVInstruments).Do();
                SettleClipboard();

                string[] rows = ClipboardUtils.GetText().Replace("\r", "").Split('\n');
                Assert.Equal(2, rows.Length);
                Assert.StartsWith("Strategy Name\tData Source\tInstrument\tExchange", rows[0]);
                Assert.Contains("\tESZ6\t", rows[1]);
                Assert.Contains("\tNQZ6\t", rows[1]);

                form.CreateWorkspace(1, WspCreateType.New);
                Assert.Equal(0, form.PortfolioManager.Strategies.Count);
                form.Commands.GetCommand(UICommandID.PasteAllCSV).Do();

                IPortfolioStrategy pasted = form.PortfolioManager.Strategies[0];
                Assert.Equal("Strategy1", pasted.Name);
                Assert.Equal("ESZ6", pasted.Grid.Symbols[0, 0].Name);
                Assert.Equal(new Resolution(EResolution.Hour, 1), pasted.Grid.Symbols[0, 1].Resolution);
            }
            });
        }

        [Fact]
        public void Signals_CopiedAsTabSeparatedText_WithTheirInputs()
        {
            OnSta(() =>
            {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                PortfolioEngine.SignalData signal = new PortfolioEngine.SignalData { Name = "MovAvg Cross" };
                signal.InputNames.AddRange(new[] { "Fast", "Slow" });
                signal.InputValues.AddRange(new[] { "9", "18" });
                ((PortfolioEngine.StrategyData)form.PortfolioManager.Strategies[0]).SignalList.Add(signal);
                form.Environment.EventsGenerators.GetGenerator(EventsID.SignalsCollectionChange).Generate(null);
                form.TreeWindow.Tree.SelectedNode = form.TreeWindow.Tree.Root.Children[0];

                form.Commands.GetCommand(UICommandID.CopyCSVSignals).Do();
                SettleClipboard();

                Assert.Equal("Strategy Name\tSignal\tInput Name\tInput Value\tInput Name\tInput Value\r\nStrategy1\tMovAvg Cross\tFast\t9\tSlow\t18",
                    ClipboardUtils.GetText());
            }
            });
        }

        [Fact]
        public void GridCellEdit_SetsTheInstrument_ButNotInRealTimeMode()
        {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                IPortfolioStrategy strategy = form.PortfolioManager.Strategies[0];

                // Row 0: column headers, row 1: the strategy's name, row 2: its first grid row.
                form.GridWindow.Grid.EditCell(new SourceGrid.Position(2, 0), "ESZ6");
                Assert.Equal("ESZ6", strategy.Grid.Symbols[0, 0].Name);
                Assert.Equal("ESZ6", form.TreeWindow.Tree.Root.Children[0].Children[1].Children[0].ToString());

                form.Environment.CurrentMode = Mode.RT;
                form.GridWindow.Grid.EditCell(new SourceGrid.Position(2, 0), "NQZ6");
                Assert.Equal("ESZ6", strategy.Grid.Symbols[0, 0].Name);
            }
        }

        [Fact]
        public void Backtest_PassesThroughTheUICommandToThePortfolioManagersCommand()
        {
            using (MainForm form = new MainForm())
            {
                List<object> seen = new List<object>();
                form.Environment.ChangesNotifier.Subscribe(ChangesCategory.CalculationExecutionChange, seen.Add);

                form.Commands.GetCommand(UICommandID.BackTest).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());

                // RunBackTestBegin, the engine's StartTest and StopTest, then RunBackTestEnd.
                Assert.Equal(new object[] { null, CommandID.BackTest, CommandID.BackTest, null }, seen);
            }
        }

        [Fact]
        public void PortfolioEditingCommands_AreDisabledOutsideTheOriginalMode()
        {
            using (MainForm form = new MainForm())
            {
                PMAdapterInterface.commands.ICommandsCollection engine = form.PortfolioManager.Commands;
                Assert.True(engine.GetCommand(CommandID.AddStrategy).Enabled);

                form.Environment.CurrentMode = Mode.RT;

                Assert.False(engine.GetCommand(CommandID.AddStrategy).Enabled);
                Assert.False(form.Commands.GetCommand(UICommandID.AddStrategy).Enabled);
                Assert.True(engine.GetCommand(CommandID.BackTest).Enabled);
            }
        }

        [Fact]
        public void SelectionChange_IsAnnouncedOnlyWhenTheSelectionDiffers()
        {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                AddStrategy(form);
                int changes = 0;
                form.Environment.ChangesNotifier.Subscribe(ChangesCategory.CurrentSelectionChange, d => changes++);

                form.Environment.DataMediator.SelectStrategy(1);
                form.Environment.DataMediator.SelectStrategy(1);
                form.Environment.DataMediator.SelectStrategy(0);

                Assert.Equal(2, changes);
                Assert.Equal(0, form.Environment.CurrentStrategies[0]);
            }
        }

        [Fact]
        public void WindowLayout_IsSavedOnCloseAndRestoredOnStart()
        {
            System.Drawing.Rectangle bounds = new System.Drawing.Rectangle(40, 30, 700, 500);
            using (MainForm form = new MainForm())
            {
                form.Show();
                form.Bounds = bounds;
                form.Close();
            }

            using (MainForm again = new MainForm())
                Assert.Equal(bounds, again.Bounds);
        }

        /// <summary>A workspace with one strategy trading two symbols, in real-time backtest.</summary>
        private static PortfolioCommon.dialogs.GridControls StartRT(MainForm _form)
        {
            AddStrategy(_form);
            _form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
            _form.PortfolioManager.Strategies[0].Grid.Symbols[1, 0] = Symbol("NQZ6", EResolution.Minute, 5);
            _form.Commands.GetCommand(UICommandID.RTBackTest).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
            return (PortfolioCommon.dialogs.GridControls)_form.RTPorogressWindow.Progress.Controls[0];
        }

        private static System.Windows.Forms.ToolStripItem MenuItem(PortfolioCommon.dialogs.GridControls _grid, string _text)
        {
            _grid.ContextMenuStrip.Show(_grid, System.Drawing.Point.Empty);
            _grid.ContextMenuStrip.Close();
            return _grid.ContextMenuStrip.Items.Cast<System.Windows.Forms.ToolStripItem>().First(i => i.Text == _text);
        }

        [Fact]
        public void RealTimeBacktest_ListsItsSymbolsInTheProgressGrid_WherePauseAllPausesThem()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);

                // The column headers, the strategy's header, then a row per symbol.
                Assert.Equal(4, grid.RowsCount);
                Assert.Equal("Strategy1", grid[1, 0].Value);
                Assert.Equal(new object[] { "ESZ6", "NQZ6" }, new[] { grid[2, 0].Value, grid[3, 0].Value });

                MenuItem(grid, "Pause All").PerformClick();

                Assert.All(form.PortfolioManager.ATRT[0].Strategies, s => Assert.True(s.Control.Pause));
                Assert.Equal("Paused", grid[3, 1].ToString());
                Assert.False(MenuItem(grid, "Pause All").Enabled);
                Assert.True(MenuItem(grid, "Resume All").Enabled);

                form.Commands.GetCommand(UICommandID.FinishRT).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
                Assert.Null(form.RTPorogressWindow.Progress);
            }
        }

        [Fact]
        public void ProgressGrid_CloseAll_IsOfferedOnlyWhileAPositionIsOpen()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);
                Assert.False(MenuItem(grid, "Close All Positions").Enabled);

                ((PortfolioEngine.SymbolAT)form.PortfolioManager.ATRT[0].Strategies[1]).BackTestPerformance.Position = 2;
                // The grid reads new values on its 50 ms timer.
                for (int i = 0; i < 50 && grid[3, 6].ToString() == ""; i++)
                {
                    System.Threading.Thread.Sleep(20);
                    System.Windows.Forms.Application.DoEvents();
                }
                Assert.Equal("Close", grid[3, 6].ToString());
                Assert.True(MenuItem(grid, "Close All Positions").Enabled);

                MenuItem(grid, "Close All Positions").PerformClick();
                Assert.Equal(0, form.PortfolioManager.ATRT[0].Strategies[1].BackTestPerformance.Position);
                Assert.Equal("", grid[3, 6].ToString());
            }
        }

        [Fact]
        public void ProgressGrid_ColumnWidths_AreKeptForTheNextGridOfTheMode()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);
                form.RTPorogressWindow.Show();
                grid.Columns[0].Width = 123;
                form.RTPorogressWindow.Progress.Hide();
                form.Commands.GetCommand(UICommandID.FinishRT).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());

                form.Commands.GetCommand(UICommandID.RTBackTest).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
                Assert.Equal(123, ((PortfolioCommon.dialogs.GridControls)form.RTPorogressWindow.Progress.Controls[0]).Columns[0].Width);
            }
        }

        [Fact]
        public void ProgressGrid_ColumnColourChange_ReachesTheOpenGridAndIsSaved()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);
                SimplesNET.GridUISettings.GridColumnSettingsRegistry colours = PortfolioCommon.dialogs.RTProgress.Colors(
                    PortfolioCommon.GlobalSettings.Instance.RTPerfomance_Grid, PortfolioCommon.dialogs.RTProgress.ePerformanceDataType.ePosition);
                int before = colours.Background;
                try
                {
                    colours.Background = 0x00FF00;
                    Assert.Equal(System.Drawing.Color.FromArgb(0, 255, 0).ToArgb(), grid[2, 2].View.BackColor.ToArgb());

                    PortfolioCommon.GlobalSettings.Instance.Save();
                    PortfolioCommon.GlobalSettings saved = PortfolioCommon.RegistryUtils.LoadParam<PortfolioCommon.GlobalSettings>("GlobalSettings", null);
                    Assert.Equal(0x00FF00, saved.RTPerfomance_Grid.Columns.Single(c => c.Name == "Position").Background);
                }
                finally
                {
                    colours.Background = before;
                    PortfolioCommon.GlobalSettings.Instance.Save();
                }
            }
        }

        [Fact]
        public void RecentList_KeepsNewestFirstWithoutRepeats()
        {
            RecentPortfolioList list = new RecentPortfolioList();
            string a = Path.Combine(Path.GetTempPath(), "a.pws"), b = Path.Combine(Path.GetTempPath(), "b.pws");

            list.OnWspOpertion(a);
            list.OnWspOpertion(b);
            list.OnWspOpertion(a);

            Assert.Equal(new[] { a, b }, list.Items.Take(2));
            Assert.Equal(1, list.Items.Count(p => p == a));
            Assert.Equal(list.Items, new RecentPortfolioList().Items);
        }
    }
}
