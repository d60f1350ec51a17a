/*
 * Tests the report table model and its grid. A CSV file is loaded into a table whose headers and
 * rows become a data view. The test sets a query filter on the model, rebinds the grid when View
 * changes, and checks which rows the grid shows. The table saves the grid's visible rows and
 * columns as CSV, in their shown order. Further tests cover the hollow-data counter under parallel
 * calls and the sort and filter settings stored in the registry, including how loading stops at an
 * incomplete filter.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ORV.Controls;
using ORV.Controls.TableHelper;
using Xunit;

namespace OptimizationReports.Tests
{
    public class TableTests
    {
        /// <summary>A table made by the test: two functions and one input, four rows.</summary>
        private static TableViewDataContext NewTable(out string file)
        {
            // The header row names the columns, and the rows below give four sets of numeric
            // values.
            file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "Net Profit,Total Trades,Length",
                "100,10,5",
                "-50.5,12,10",
                "250,8,15",
                "100,20,20",
            });
            return TableViewDataContext.FromFile(file, null);
        }

        [Fact]
        public void TheTableHoldsFunctionsThenInputsAndNumbersTheRows()
        {
            using (var table = NewTable(out string file))
            {
                // The file is deleted right after loading, so the checks below rely only on the
                // data held in the table.
                File.Delete(file);
                Assert.Equal(new[] { "Net Profit", "Total Trades", "Length" }, table.Headers);
                var view = table.View;
                Assert.Equal(4, view.Count);
                // Values are read as doubles, so the third row's Length compares equal to 15d.
                Assert.Equal(15d, view[2]["Length"]);
                Assert.Equal(-50.5, view[1]["Net Profit"]);
                // The row-id column numbers the rows from 1 in file order.
                Assert.Equal(new[] { 1, 2, 3, 4 }, view.Cast<DataRowView>().Select(r => (int)r[TableViewDataContext.sRowID]).ToArray());
            }
        }

        [Fact]
        public void TheModelsFilterChangesTheRowsTheTablesGridShows()
        {
            using (var table = NewTable(out string file))
            using (var form = new Form())
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                File.Delete(file);
                form.Controls.Add(grid);
                // Creating the form's controls gives the grid a binding context, which it needs
                // before it builds rows from a DataSource.
                form.CreateControl();
                // The report window's grid shows the model's View: TableControl.xaml binds its DataSource
                // to it, and the binding reads it again when the model announces a change of View.
                grid.DataSource = table.View;
                table.PropertyChanged += (s, e) => { if (e.PropertyName == "View") grid.DataSource = table.View; };
                // Four, not five, because AllowUserToAddRows is off and no blank new row is added.
                Assert.Equal(4, grid.Rows.Count);

                // Setting the filter must raise PropertyChanged for View, or the grid keeps
                // showing all four rows. Rows with at least 10 trades have Lengths 5, 10 and 20,
                // and the descending sort gives 20, 10, 5.
                table.QueryFilter = t => new DataView(t, "[Total Trades] >= 10", "[Length] DESC", DataViewRowState.CurrentRows);

                Assert.Equal(new[] { 20d, 10d, 5d }, grid.Rows.Cast<DataGridViewRow>().Select(r => (double)r.Cells["Length"].Value).ToArray());
            }
        }

        [Fact]
        public void TheCsvHoldsTheShownRowsInTheirOrderAndTheShownColumns()
        {
            using (var table = NewTable(out string file))
            using (var form = new Form())
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                // The rows the table shows: a filter and a sort on the view.
                table.QueryFilter = t => new DataView(t, "[Net Profit] > 0", "[Net Profit] DESC, [Length] ASC", DataViewRowState.CurrentRows);
                form.Controls.Add(grid);
                form.CreateControl();
                grid.DataSource = table.View;
                // Hidden columns are left out of the CSV, which leaves Net Profit and Length.
                grid.Columns[TableViewDataContext.sRowID].Visible = false;
                grid.Columns["Total Trades"].Visible = false;

                try
                {
                    table.SaveAsCSV(file, grid);
                    // The separator follows the current culture, so lines are split with it rather
                    // than a fixed comma.
                    string sep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                    var lines = File.ReadAllLines(file);
                    Assert.Equal(string.Join(sep, "Net Profit", "Length"), lines[0]);
                    Assert.Equal(new[] { "250", "100", "100" }, lines.Skip(1).Select(l => l.Split(new[] { sep }, StringSplitOptions.None)[0]).ToArray());
                    Assert.Equal(new[] { "15", "5", "20" }, lines.Skip(1).Select(l => l.Split(new[] { sep }, StringSplitOptions.None)[1]).ToArray());
                }
                finally
                {
                    // The table's source file is reused as the output and deleted here whether or
                    // not the assertions pass.
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void ACsvThatCannotBeWrittenIsReportedToTheCaller()
        {
            using (var table = NewTable(out string file))
            using (var form = new Form())
            using (var grid = new DataGridView { AllowUserToAddRows = false })
            {
                File.Delete(file);
                form.Controls.Add(grid);
                form.CreateControl();
                grid.DataSource = table.View;
                // The GUID folder is never created, so the write cannot open the file.
                string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "report.csv");

                // ThrowsAny also accepts subclasses, such as the DirectoryNotFoundException this
                // path gives.
                Assert.ThrowsAny<IOException>(() => table.SaveAsCSV(missing, grid));
            }
        }

        [Fact]
        public void TheHollowDataCountIsRightUnderParallelCalls()
        {
            // Fifty rounds of 20000 parallel adds give a lost or doubled update many chances to
            // show up.
            for (int round = 0; round < 50; round++)
            {
                var hollow = new ORV.Controls.Chart3D_LightningChart.DetectInputHollow(false, false);
                // Each of the 500 values 0 to 499 is added 40 times, and the count must stay 500.
                System.Threading.Tasks.Parallel.For(0, 20000, i => hollow.AddVal(i % 500));
                Assert.Equal(500, hollow.CountVals);
                Assert.False(hollow.CheckIsDataContainsHollow());
            }
        }

        /// <summary>
        /// A new relative registry path for each test, so saved settings never mix between tests.
        /// </summary>
        private static string NewPath() => "ORV.Tests\\" + Guid.NewGuid().ToString("N");

        [Fact]
        public void SortAndFilterSettingsComeBackFromTheRegistryInTheirOrder()
        {
            string path = NewPath();
            var info = new TableInfo();
            info.ShowColumns.Add(new ItemSelector { Name = "Net Profit", IsChecked = true });
            info.ShowColumns.Add(new ItemSelector { Name = "Length", IsChecked = false });
            info.SortHeaders.Add(new SortHeader { Name = "Net Profit", Direction = ListSortDirection.Descending });
            info.Filters.Add(new ItemFilter { Name = "Total Trades", Index = 1, Operation = EFilterOperation.MoreEqually, Value = 10, Logic = EFilterLogic.And });
            info.Filters.Add(new ItemFilter { Name = "Net Profit", Index = 0, Operation = EFilterOperation.More, Value = 0, Logic = EFilterLogic.Or });
            info.SaveFromRegistry(path, true, true, true);

            var back = TableInfo.LoadFromRegistry(path);

            // Key names are compared without case (Mono's registry keeps them in lower case).
            Func<string, string, bool> same = (a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
            Assert.Equal(new[] { true, false }, new[] { "Net Profit", "Length" }.Select(n => back.ShowColumns.Single(c => same(c.Name, n)).IsChecked));
            var sort = Assert.Single(back.SortHeaders);
            Assert.True(same("Net Profit", sort.Name));
            Assert.Equal(ListSortDirection.Descending, sort.Direction);
            // Filters come back by their index: the Or filter first.
            Assert.Equal(new[] { "Net Profit", "Total Trades" }, back.Filters.Select(f => f.Name).ToArray());
            Assert.Equal(new[] { EFilterLogic.Or, EFilterLogic.And }, back.Filters.Select(f => f.Logic).ToArray());
            Assert.Equal(EFilterOperation.MoreEqually, back.Filters[1].Operation);
            Assert.Equal(10d, back.Filters[1].Value);
        }

        [Fact]
        public void AFilterWithAMissingValueEndsTheLoading()
        {
            string path = NewPath();
            // The filters are stored one subkey per index under the table path, as the loader
            // reads them.
            string filters = string.Format("{0}\\{1}", path, ORV.Properties.Settings.Default.RegFilterTable);
            // Filter 0 has a name only; filter 1 is complete.
            BrineLia.RegHelpers.SaveRegistryString(filters + "\\0", "Name", "Net Profit");
            string one = filters + "\\1";
            BrineLia.RegHelpers.SaveRegistryString(one, "Name", "Total Trades");
            BrineLia.RegHelpers.SaveRegistryDouble(one, "Value", 2);
            BrineLia.RegHelpers.SaveRegistryDWORD(one, "Logic", (int)EFilterLogic.And);
            BrineLia.RegHelpers.SaveRegistryDWORD(one, "Operation", (int)EFilterOperation.Less);

            // Filter 0 has no value, logic or operation, so loading ends there and returns none,
            // even though filter 1 is complete.
            Assert.Empty(ItemFilter.LoadFromRegistry(path));
        }
    }
}
