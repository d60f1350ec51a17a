/*
 * Drives the portfolio program's MainForm through its commands, grids, tree and menus, then checks
 * what reaches the PortfolioManager's strategies, the clipboard, saved workspace files and
 * settings. Most tests build a form, add strategies with AddStrategy and write instruments
 * straight into a strategy's Symbols grid. They then run a UICommand and read the model and the
 * views back. Clipboard tests run on an STA thread through OnSta and wait with SettleClipboard
 * after each copy or set. Real-time tests start through StartRT and read the progress grid,
 * fetching its context menu items with MenuItem; key presses and right clicks reach controls
 * through their non-public WinForms handlers by reflection.
 */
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
    /// <summary>
    /// Each test builds and disposes its own MainForm; tests that change the shared GlobalSettings
    /// restore them in finally.
    /// </summary>
    public class PortfolioTests
    {
        private static Instrument Symbol(string _name, EResolution _res, uint _size)
        {
            // A future on the given resolution with fixed data source and exchange; unset prices
            // are NaN and the date is DateTime.MinValue.
            return new Instrument(_name, "CQG", "CME", ESymbolCategory.Future, new Resolution(_res, _size), "", "", DateTime.MinValue,
                RequestTimeZone.Default, RequestQuoteField.Default, "", double.NaN, OptionType.NotAnOption, BuildVolumeOn.Hide,
                double.NaN, double.NaN, double.NaN, double.NaN, false, true, 0, "", "");
        }

        /// <summary>Runs a clipboard test on one STA thread, as the program's UI thread is.</summary>
        private static void OnSta(Action _test)
        {
            // A failure inside the worker thread is caught and rethrown here with the original as
            // inner exception, so it fails the test instead of going unhandled on the worker
            // thread.
            Exception error = null;
            System.Threading.Thread t = new System.Threading.Thread(() => { try { _test(); } catch (Exception x) { error = x; } });
            // The apartment state has to be set before Start; it cannot change once the thread
            // runs.
            t.SetApartmentState(System.Threading.ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                throw new Exception(error.Message, error);
        }

        /// <summary>The X server takes the clipboard's new owner a moment after it is set.</summary>
        private static void SettleClipboard()
        {
            // Ten rounds of pumping messages and sleeping 20 ms give the clipboard about 200 ms to
            // settle.
            for (int i = 0; i < 10; i++)
            {
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        private static void AddStrategy(MainForm _form)
        {
            // Each run takes a fresh id from nextCmdID; the strategies it adds are expected as
            // Strategy1, Strategy2 and so on.
            _form.Commands.GetCommand(UICommandID.AddStrategy).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
        }

        [Fact]
        public void Workspace_SavedAndOpenedAgain_KeepsItsStrategies()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pws");
            try
            {
                // An empty form's MakeWSPData is written with BinaryFormatter, so MainForm(path)
                // opens a real workspace file that the later save writes back to.
                using (MainForm empty = new MainForm())
                using (FileStream f = File.Create(path))
                    new BinaryFormatter().Serialize(f, empty.MakeWSPData());

                using (MainForm form = new MainForm(path))
                {
                    AddStrategy(form);
                    AddStrategy(form);
                    // Symbols is indexed as [row, column]: row 0, column 0 of the second strategy.
                    form.PortfolioManager.Strategies[1].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                    ICommand save = form.Commands.GetCommand(UICommandID.SavePortfolio);
                    // Save is expected enabled after the edits and disabled once it has run.
                    Assert.True(save.Enabled);
                    save.DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
                    Assert.False(save.Enabled);
                }

                using (MainForm reopened = new MainForm(path))
                {
                    IPortfolioStrategies s = reopened.PortfolioManager.Strategies;
                    Assert.Equal(new[] { "Strategy1", "Strategy2" }, Enumerable.Range(0, s.Count).Select(i => s[i].Name));
                    Assert.Equal("ESZ6", s[1].Grid.Symbols[0, 0].Name);
                    // The workspace name is the file name without its .pws extension.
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
                // The instruments were written to Symbols directly, so the test raises
                // GridContentChange itself before the views and the copy read the grid.
                form.Environment.EventsGenerators.GetGenerator(EventsID.GridContentChange).Generate(null);
                // The copy acts on the selected tree node, here the first strategy.
                form.TreeWindow.Tree.SelectedNode = form.TreeWindow.Tree.Root.Children[0];

                form.Commands.GetCommand(UICommandID.CopyCSVInstruments).Do();
                SettleClipboard();

                // Carriage returns are dropped before splitting: a header line and one data line,
                // which carries both instruments of grid row 0 in its columns.
                string[] rows = ClipboardUtils.GetText().Replace("\r", "").Split('\n');
                Assert.Equal(2, rows.Length);
                Assert.StartsWith("Strategy Name\tData Source\tInstrument\tExchange", rows[0]);
                Assert.Contains("\tESZ6\t", rows[1]);
                Assert.Contains("\tNQZ6\t", rows[1]);

                // CreateWorkspace(1, WspCreateType.New) leaves no strategies, so PasteAllCSV must
                // create Strategy1 from the text, keeping each instrument's resolution.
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
        public void Instruments_PastedRowLongerThanTheHeader_StillPaste()
        {
            OnSta(() =>
            {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                form.Environment.EventsGenerators.GetGenerator(EventsID.GridContentChange).Generate(null);
                form.TreeWindow.Tree.SelectedNode = form.TreeWindow.Tree.Root.Children[0];
                form.Commands.GetCommand(UICommandID.CopyCSVInstruments).Do();
                SettleClipboard();

                // The data row ends in a tab: one cell more than the header.
                string[] rows = ClipboardUtils.GetText().Replace("\r", "").Split('\n');
                // The clipboard is rewritten as the header, CRLF, and the data row with a trailing
                // tab.
                ClipboardUtils.SetTextToClipboard(rows[0] + "\r\n" + rows[1] + "\t");
                SettleClipboard();
                form.CreateWorkspace(1, WspCreateType.New);
                form.Commands.GetCommand(UICommandID.PasteAllCSV).Do();

                Assert.Equal("ESZ6", form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0].Name);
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
                // The signal goes straight into the engine's StrategyData, after which
                // SignalsCollectionChange is raised by hand.
                PortfolioEngine.SignalData signal = new PortfolioEngine.SignalData { Name = "MovAvg Cross" };
                signal.InputNames.AddRange(new[] { "Fast", "Slow" });
                signal.InputValues.AddRange(new[] { "9", "18" });
                ((PortfolioEngine.StrategyData)form.PortfolioManager.Strategies[0]).SignalList.Add(signal);
                form.Environment.EventsGenerators.GetGenerator(EventsID.SignalsCollectionChange).Generate(null);
                form.TreeWindow.Tree.SelectedNode = form.TreeWindow.Tree.Root.Children[0];

                form.Commands.GetCommand(UICommandID.CopyCSVSignals).Do();
                SettleClipboard();

                // The header repeats Input Name and Input Value once per input, two pairs here;
                // rows are joined by CRLF with no line end after the last.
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
                // In the tree, the strategy node's second child holds its instruments, and the new
                // one shows as its first child.
                Assert.Equal("ESZ6", form.TreeWindow.Tree.Root.Children[0].Children[1].Children[0].ToString());

                // In RT mode the same edit is expected to be ignored, leaving ESZ6.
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
                // seen.Add records each notification's payload in order.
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
                // The engine's own command collection, reached through the PortfolioManager, as
                // against the form's UI commands.
                PMAdapterInterface.commands.ICommandsCollection engine = form.PortfolioManager.Commands;
                Assert.True(engine.GetCommand(CommandID.AddStrategy).Enabled);

                // Switching to RT disables adding strategies at both levels, while BackTest stays
                // enabled.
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

                // Selecting 1 twice announces once, and selecting 0 announces again: 2 changes in
                // all.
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
                // The form is shown, resized and closed; the next MainForm is expected to open
                // with the same bounds.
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
            // Symbols [0,0] and [1,0] put the two instruments in separate grid rows of the one
            // strategy.
            _form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
            _form.PortfolioManager.Strategies[0].Grid.Symbols[1, 0] = Symbol("NQZ6", EResolution.Minute, 5);
            _form.Commands.GetCommand(UICommandID.RTBackTest).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
            // The progress window's first control is taken as its grid.
            return (PortfolioCommon.dialogs.GridControls)_form.RTPorogressWindow.Progress.Controls[0];
        }

        private static System.Windows.Forms.ToolStripItem MenuItem(PortfolioCommon.dialogs.GridControls _grid, string _text)
        {
            // Showing and closing the menu lets it go through its opening before an item's state
            // is read; First throws if no item has the text.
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
                // Each symbol takes its own row under the strategy's header row.
                Assert.Equal(new object[] { "ESZ6", "NQZ6" }, new[] { grid[2, 0].Value, grid[3, 0].Value });

                MenuItem(grid, "Pause All").PerformClick();

                // ATRT[0].Strategies holds one entry per symbol in grid row order: index 0 is row
                // 2, index 1 is row 3.
                Assert.All(form.PortfolioManager.ATRT[0].Strategies, s => Assert.True(s.Control.Pause));
                // Column 1 of a symbol row shows its run state.
                Assert.Equal("Paused", grid[3, 1].ToString());
                Assert.False(MenuItem(grid, "Pause All").Enabled);
                Assert.True(MenuItem(grid, "Resume All").Enabled);

                form.Commands.GetCommand(UICommandID.FinishRT).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
                // Finishing real time sets Progress to null.
                Assert.Null(form.RTPorogressWindow.Progress);
            }
        }

        [Fact]
        public void ProgressGrid_CloseAll_IsOfferedOnlyWhileAPositionIsOpen()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);
                // With no open position the item is disabled.
                Assert.False(MenuItem(grid, "Close All Positions").Enabled);

                ((PortfolioEngine.SymbolAT)form.PortfolioManager.ATRT[0].Strategies[1]).BackTestPerformance.Position = 2;
                // The grid reads new values on its 50 ms timer.
                for (int i = 0; i < 50 && grid[3, 6].ToString() == ""; i++)
                {
                    // Each round sleeps 20 ms and pumps messages so the grid's timer can run; 50
                    // rounds allow about a second for column 6 of row 3 to show the new position.
                    System.Threading.Thread.Sleep(20);
                    System.Windows.Forms.Application.DoEvents();
                }
                Assert.Equal("Close", grid[3, 6].ToString());
                Assert.True(MenuItem(grid, "Close All Positions").Enabled);

                MenuItem(grid, "Close All Positions").PerformClick();
                // Close All Positions sets the position to 0 and clears the cell at once, without
                // waiting for the timer.
                Assert.Equal(0, form.PortfolioManager.ATRT[0].Strategies[1].BackTestPerformance.Position);
                Assert.Equal("", grid[3, 6].ToString());
            }
        }

        [Fact]
        public void ProgressGrid_PauseSelected_PausesOnlyTheClickedSymbol()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);
                // Grid row 2 is the first symbol, ATRT[0].Strategies[0].
                grid.Selection.SelectCell(new SourceGrid.Position(2, 0), true);

                MenuItem(grid, "Pause Selected").PerformClick();

                Assert.True(form.PortfolioManager.ATRT[0].Strategies[0].Control.Pause);
                Assert.False(form.PortfolioManager.ATRT[0].Strategies[1].Control.Pause);
            }
        }

        [Fact]
        public void ProgressGrid_FontChange_AfterRealTimeEnds_LeavesTheClosedGridAlone()
        {
            using (MainForm form = new MainForm())
            {
                StartRT(form);
                form.Commands.GetCommand(UICommandID.FinishRT).DoCmdID(BugSlayerClientNET.IDSGeneratorNet.nextCmdID());
                BrineLia.GridUISettings.GridSettingsRegistry settings = PortfolioCommon.GlobalSettings.Instance.RTPerfomance_Grid;
                float before = settings.FontSizeData;
                try
                {
                    // The font size changes after FinishRT; the test passes if this raises
                    // nothing, and the old size is put back either way.
                    settings.FontSizeData = before + 1;
                }
                finally
                {
                    settings.FontSizeData = before;
                }
            }
        }

        [Fact]
        public void ProgressGrid_ColumnWidths_AreKeptForTheNextGridOfTheMode()
        {
            using (MainForm form = new MainForm())
            {
                PortfolioCommon.dialogs.GridControls grid = StartRT(form);
                form.RTPorogressWindow.Show();
                // The width set on the open grid is expected again on the grid of the next
                // RTBackTest run.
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
                    // The colour is expected at once in row 2, column 2, the cell the ePosition
                    // colours govern, with green 255 and red and blue 0.
                    colours.Background = 0x00FF00;
                    Assert.Equal(System.Drawing.Color.FromArgb(0, 255, 0).ToArgb(), grid[2, 2].View.BackColor.ToArgb());

                    // Save writes GlobalSettings, and LoadParam reads a separate copy under the
                    // same name, whose column named Position must hold the new colour.
                    PortfolioCommon.GlobalSettings.Instance.Save();
                    PortfolioCommon.GlobalSettings saved = PortfolioCommon.RegistryUtils.LoadParam<PortfolioCommon.GlobalSettings>("GlobalSettings", null);
                    Assert.Equal(0x00FF00, saved.RTPerfomance_Grid.Columns.Single(c => c.Name == "Position").Background);
                }
                finally
                {
                    // The old colour is restored and saved again, so later runs start from it.
                    colours.Background = before;
                    PortfolioCommon.GlobalSettings.Instance.Save();
                }
            }
        }

        private static System.Windows.Forms.ToolStripMenuItem MainMenuItem(MainForm _form, string _menu, string _item)
        {
            // Menu texts include the & mnemonic marker; Single throws unless exactly one item
            // matches.
            System.Windows.Forms.ToolStripMenuItem menu = _form.MainMenuStrip.Items.OfType<System.Windows.Forms.ToolStripMenuItem>().Single(m => m.Text == _menu);
            return menu.DropDownItems.OfType<System.Windows.Forms.ToolStripMenuItem>().Single(i => i.Text == _item);
        }

        [Fact]
        public void RealTimeMode_EnablesTheMenuItemsOfRunningAndDisablesThoseOfEditing()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                StartRT(form);

                // While RT runs, items for running and Exit are enabled, and items for editing are
                // disabled.
                Assert.True(MainMenuItem(form, "&View", "RT Progress").Enabled);
                Assert.True(MainMenuItem(form, "&Run", "&Finish").Enabled);
                Assert.True(MainMenuItem(form, "&File", "E&xit").Enabled);
                Assert.False(MainMenuItem(form, "&Run", "&Backtest").Enabled);
                Assert.False(MainMenuItem(form, "&File", "&New").Enabled);

                MainMenuItem(form, "&View", "RT Progress").PerformClick();
                Assert.True(form.RTPorogressWindow.Visible);

                // Finishing through the menu reverses that.
                MainMenuItem(form, "&Run", "&Finish").PerformClick();
                Assert.False(MainMenuItem(form, "&Run", "&Finish").Enabled);
                Assert.True(MainMenuItem(form, "&Run", "&Backtest").Enabled);
            }
        }

        /// <summary>A user's key press in the focused control: the key goes the way WinForms takes a command key.</summary>
        private static void PressKeys(System.Windows.Forms.Control _focus, System.Windows.Forms.Keys _keys)
        {
            _focus.Focus();
            // The message carries only the key code, with modifiers masked out, while
            // ProcessCmdKey also receives the full keys including Control; reading Handle creates
            // the control's handle if it has none.
            System.Windows.Forms.Message msg = System.Windows.Forms.Message.Create(_focus.Handle, 0x0100, (IntPtr)(int)(_keys & System.Windows.Forms.Keys.KeyCode), IntPtr.Zero);
            object[] args = { msg, _keys };
            // ProcessCmdKey is protected, so it is found with NonPublic and called by reflection;
            // the clipboard is then given time to settle.
            typeof(System.Windows.Forms.Control).GetMethod("ProcessCmdKey", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(_focus, args);
            SettleClipboard();
        }

        [Fact]
        public void InstrumentList_GridFillsItsWindow_AndCtrlCCopiesTheSelectedRow()
        {
            OnSta(() =>
            {
            using (MainForm form = new MainForm())
            {
                form.Show();
                AddStrategy(form);
                form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                DormeMex.viewmodels.grid.GridPortfolio grid = form.GridWindow.Grid;
                Assert.Equal(form.GridWindow.ClientSize, grid.Size);
                Assert.Equal("ESZ6", grid[2, 0]);

                // The clipboard is preset, so a copy that does nothing leaves "before" and fails
                // the check.
                ClipboardUtils.SetTextToClipboard("before");
                grid.Selection.SelectCell(new SourceGrid.Position(2, 0), true);
                PressKeys(grid, System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C);

                // The copied row is tab separated and starts with the instrument's symbol.
                Assert.Equal("ESZ6", ClipboardUtils.GetText().Split('\t')[0]);
            }
            });
        }

        [Fact]
        public void InstrumentList_DeleteKey_ClearsTheSelectedInstrument()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                AddStrategy(form);
                form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                DormeMex.viewmodels.grid.GridPortfolio grid = form.GridWindow.Grid;
                grid.Selection.SelectCell(new SourceGrid.Position(2, 0), true);

                PressKeys(grid, System.Windows.Forms.Keys.Delete);

                Assert.True(form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0].Empty);
            }
        }

        /// <summary>A press of the right mouse button on the tree's node, which selects it as the real control does.</summary>
        private static Aga.Controls.Tree.TreeNodeAdv RightButtonDown(MainForm _form, Aga.Controls.Tree.TreeNodeAdv _node)
        {
            System.Windows.Forms.TreeView view = _form.TreeWindow.Tree.Controls.OfType<System.Windows.Forms.TreeView>().Single();
            // view.Nodes is indexed by the tree node's Index, which only matches for top-level
            // nodes such as strategies.
            System.Drawing.Rectangle at = view.Nodes[_node.Index].Bounds;
            // OnMouseDown is protected and invoked by reflection with the right button 2 px inside
            // the node's bounds; the node is returned so the call can feed a command's Do.
            typeof(System.Windows.Forms.Control).GetMethod("OnMouseDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(view, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Right, 1, at.X + 2, at.Y + 2, 0) });
            return _node;
        }

        [Fact]
        public void ContextMenuPaste_OnTheSecondStrategy_LandsInIt()
        {
            OnSta(() =>
            {
            using (MainForm form = new MainForm())
            {
                form.Show();
                AddStrategy(form);
                AddStrategy(form);
                Aga.Controls.Tree.TreeViewAdv tree = form.TreeWindow.Tree;
                tree.SelectedNode = tree.Root.Children[0];
                // The pasted text has no Strategy Name column, so the target strategy comes from
                // the node passed to the command.
                ClipboardUtils.SetTextToClipboard("Data Source\tInstrument\tExchange\tCategory\tChart Type\tResolution Name\tResolution Size\r\nCQG\tNQZ6\tCME\tFuture\tRegular\tMinute\t5");
                SettleClipboard();

                // The context menu's item runs its command with the node the menu was opened on.
                form.Commands.GetCommand(UICommandID.PasteCSV).Do(RightButtonDown(form, tree.Root.Children[1]));

                Assert.Equal("NQZ6", form.PortfolioManager.Strategies[1].Grid.Symbols[0, 0].Name);
                Assert.True(form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0].Empty);
                // Grid row 4: headers in row 0, Strategy1's name in 1, its empty row in 2,
                // Strategy2's name in 3, then its first row.
                Assert.Equal("NQZ6", form.GridWindow.Grid[4, 0]);
            }
            });
        }

        [Fact]
        public void StrategyRename_FromTheContextMenu_IsKept()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                AddStrategy(form);
                AddStrategy(form);
                Aga.Controls.Tree.TreeViewAdv tree = form.TreeWindow.Tree;
                form.Commands.GetCommand(UICommandID.BeginRenameStrategy).Do(RightButtonDown(form, tree.Root.Children[1]));
                System.Windows.Forms.TreeView view = tree.Controls.OfType<System.Windows.Forms.TreeView>().Single();
                // The edit box is the visible TextBox inside the tree view.
                System.Windows.Forms.TextBox editor = view.Controls.OfType<System.Windows.Forms.TextBox>().Single(t => t.Visible);

                editor.Text = "Reversal";
                // EndEdit(false) commits the edit rather than cancelling it.
                view.SelectedNode.EndEdit(false);

                Assert.Equal("Reversal", form.PortfolioManager.Strategies[1].Name);
                Assert.Equal("Reversal", tree.Root.Children[1].ToString());
                // Row 3 is the second strategy's name row, after Strategy1's name row and its one
                // grid row.
                Assert.Equal("Reversal", form.GridWindow.Grid[3, 0]);
            }
        }

        [Fact]
        public void InsertedInstrument_AppearsInTheGrid_AndEnablesSave()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".wsp");
            try
            {
                using (MainForm empty = new MainForm())
                {
                    AddStrategy(empty);
                    using (FileStream f = File.Create(path))
                        new BinaryFormatter().Serialize(f, empty.MakeWSPData());
                }
                using (MainForm form = new MainForm(path))
                {
                    form.Show();
                    ICommand save = form.Commands.GetCommand(UICommandID.SavePortfolio);
                    // A workspace just opened from its file has nothing to save.
                    Assert.False(save.Enabled);
                    Aga.Controls.Tree.TreeViewAdv tree = form.TreeWindow.Tree;
                    tree.Root.Children[0].Expand();
                    Aga.Controls.Tree.TreeNodeAdv instruments = tree.Root.Children[0].Children[1];
                    tree.SelectedNode = instruments;

                    // The engine asks for the instrument; the user types its symbol and presses OK.
                    System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 50 };
                    // Do is expected to wait on the dialog, so a timer ticking on the UI thread
                    // plays the user: every 50 ms it looks for an EditDialog among the open forms.
                    user.Tick += (s, e) =>
                    {
                        PortfolioEngine.EditDialog dialog = System.Windows.Forms.Application.OpenForms.OfType<PortfolioEngine.EditDialog>().FirstOrDefault();
                        if (dialog == null)
                            return;
                        // Stopping first keeps a later tick from filling a second dialog.
                        user.Stop();
                        dialog.Controls[0].Controls.OfType<System.Windows.Forms.TextBox>().First().Text = "ESZ6";
                        ((System.Windows.Forms.Button)dialog.AcceptButton).PerformClick();
                    };
                    user.Start();
                    form.Commands.GetCommand(UICommandID.InsertTradeableSymbol).Do(instruments);
                    // The timer is disposed once Do returns.
                    user.Dispose();

                    Assert.Equal("ESZ6", form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0].Name);
                    Assert.Equal("ESZ6", form.GridWindow.Grid[2, 0]);
                    Assert.True(save.Enabled);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void StrategyCloneAndPaste_PutCopiesAfterTheSelection_UnderFreeNames()
        {
            OnSta(() =>
            {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                AddStrategy(form);
                form.PortfolioManager.Strategies[0].Grid.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                Aga.Controls.Tree.TreeViewAdv tree = form.TreeWindow.Tree;
                tree.SelectedNode = tree.Root.Children[0];

                // Clone inserts "Strategy1 2" right after Strategy1; Copy then puts Strategy1 on
                // the clipboard.
                form.Commands.GetCommand(UICommandID.CloneStrategy).Do(tree.SelectedNode);
                form.Commands.GetCommand(UICommandID.CopyStrategy).Do(tree.SelectedNode);
                SettleClipboard();
                // Children[2] is now Strategy2, so the paste lands after it as "Strategy1 3", the
                // next free suffix, with the copied instrument.
                tree.SelectedNode = tree.Root.Children[2];
                Assert.True(form.Commands.GetCommand(UICommandID.PasteStrategy).Enabled);
                form.Commands.GetCommand(UICommandID.PasteStrategy).Do(tree.SelectedNode);

                IPortfolioStrategies s = form.PortfolioManager.Strategies;
                Assert.Equal(new[] { "Strategy1", "Strategy1 2", "Strategy2", "Strategy1 3" }, Enumerable.Range(0, s.Count).Select(i => s[i].Name));
                Assert.Equal("ESZ6", s[3].Grid.Symbols[0, 0].Name);
                Assert.Equal(4, tree.Root.Children.Count);
            }
            });
        }

        [Fact]
        public void GridRowMenu_MovesAndDeletesRows_ButNeverTheKeptEmptyLastRow()
        {
            using (MainForm form = new MainForm())
            {
                AddStrategy(form);
                ISymbolsGrid symbols = form.PortfolioManager.Strategies[0].Grid;
                symbols.Symbols[0, 0] = Symbol("ESZ6", EResolution.Minute, 5);
                symbols.Symbols[1, 0] = Symbol("NQZ6", EResolution.Minute, 5);
                DormeMex.viewmodels.grid.GridPortfolio grid = form.GridWindow.Grid;
                // DoCmdID is given plain ids 1, 2 and 3 in this test.
                UICommandsFactory commands = (UICommandsFactory)form.Commands;

                // Row 3 holds NQZ6; moving it up swaps it with ESZ6 in row 2.
                grid.Selection.SelectCell(new SourceGrid.Position(3, 0), true);
                commands.GetCommand(UICommandID.MoveTradeableSymbolUp).DoCmdID(1);
                Assert.Equal(new object[] { "NQZ6", "ESZ6" }, new[] { grid[2, 0], grid[3, 0] });

                // Move down is expected to leave ESZ6 in row 3 and the count at 3: the two
                // instruments plus the empty last row.
                commands.GetCommand(UICommandID.MoveTradeableSymbolDown).DoCmdID(2);
                Assert.Equal("ESZ6", grid[3, 0]);
                Assert.Equal(3, symbols.RowCount);

                grid.Selection.ResetSelection(false);
                // The range covers grid rows 2 to 4, the empty row included; afterwards one row
                // remains and it is empty.
                grid.Selection.SelectRange(new SourceGrid.Range(2, 0, 4, 0), true);
                commands.GetCommand(UICommandID.DeleteRow).DoCmdID(3);
                Assert.Equal(1, symbols.RowCount);
                Assert.True(symbols.Symbols[0, 0].Empty);
            }
        }

        [Fact]
        public void RecentList_KeepsNewestFirstWithoutRepeats()
        {
            RecentPortfolioList list = new RecentPortfolioList();
            string a = Path.Combine(Path.GetTempPath(), "a.pws"), b = Path.Combine(Path.GetTempPath(), "b.pws");

            // a, b, a: the repeat of a moves it back to the front instead of adding it again.
            list.OnWspOpertion(a);
            list.OnWspOpertion(b);
            list.OnWspOpertion(a);

            Assert.Equal(new[] { a, b }, list.Items.Take(2));
            Assert.Equal(1, list.Items.Count(p => p == a));
            // A new list reads the same items, so each operation is stored where the next instance
            // finds it.
            Assert.Equal(list.Items, new RecentPortfolioList().Items);
        }

        /// <summary>A group command that follows the mode, as the portfolio's commands subscribe to their categories.</summary>
        private sealed class ModeGroupCommand : PortfolioCommon.AggCommand
        {
            public int Updates;
            /// <summary>
            /// Counts each UpdateState call; AddChangeCategory subscribes the command to mode
            /// changes through the environment given to the base.
            /// </summary>
            public ModeGroupCommand(PMAdapterInterface.environment.IEnvironment _environment) : base(_environment) { AddChangeCategory(ChangesCategory.CurrentModeChanged); }
            public override bool UpdateState() { Updates++; return false; }
        }

        [Fact]
        public void GroupCommand_OnceDisposed_NoLongerHearsItsCategories()
        {
            // The environment is built with IntPtr.Zero, without a window.
            using (PortfolioCommon.Environment env = new PortfolioCommon.Environment(IntPtr.Zero))
            {
                ModeGroupCommand cmd = new ModeGroupCommand(env);
                // One mode change gives one update; after Dispose, the change back to Original
                // gives none.
                env.CurrentMode = Mode.RT;
                Assert.Equal(1, cmd.Updates);

                cmd.Dispose();
                env.CurrentMode = Mode.Original;
                Assert.Equal(1, cmd.Updates);
            }
        }
    }
}
