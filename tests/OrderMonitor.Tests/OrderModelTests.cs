/*
 * Builds order-monitor models from JSON shaped as a platform process sends it and checks how they
 * change from one poll to the next. StrategyFromJson deserializes the single strategy in
 * Strategies, copies its fields into an MCStrategy and hangs it under an MCWorkspace. Order and
 * Orders build the order arrays that the Append methods take as one poll's snapshot. Later tests
 * call FTOVM's non-public static export helpers by reflection through Export, and save and reread
 * ExportTable and TableInfo column lists. One test changes the global FTOGlobalSettings view and
 * restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using FTOProxy.EnumsType;
using FTOProxy.Model;
using FTOProxy.Model.MCData;
using FTOProxy.Model.Settings;
using FTOProxy.ViewModel;
using StrategyOrdersMonitor.Interop;
using Xunit;

// The order-monitor models filled from a platform process's JSON, as FTOManager's polling pass
// does it (GetStrategies, GetStrategyInfo, GetStrategyOrders), and the export's columns.
// FTOManager itself holds WPF fields, which Mono cannot load.
public class OrderModelTests
{
    /// <summary>
    /// xUnit builds a new instance per test, so this runs before each test and gives the test's
    /// thread a current SynchronizationContext before any model exists.
    /// </summary>
    public OrderModelTests() => System.Threading.SynchronizationContext.SetSynchronizationContext(new System.Threading.SynchronizationContext());

    const string Strategies = @"[{""strategyID"":12,""info"":{""startTime"":100,""wsp"":""Main"",""instrument"":""ESZ6"",
        ""exchange"":""CME"",""datafeed"":""Feed"",""resolution"":""5 min"",""priceScaleCode"":101,""strategy"":""Breakout"",
        ""profile"":""P"",""inputs"":""Len(10)"",""performance"":{""calcMode"":1,""marketPosition"":-2,""avgPositionPrice"":4012.5,
        ""netProfit"":250.0,""equity"":300.0,""openPL"":50.0,""currency"":""USD"",""IsOn"":true}}}]";

    /// <summary>
    /// extra is pasted inside the braces after quantity, so it must begin with a comma; a key it
    /// repeats, such as quantity or type, then appears twice, and the tests expect the second value
    /// to count.
    /// </summary>
    static string Order(string name, int state, int action, string extra = "") =>
        $@"{{""generatedTime"":46000.5,""name"":""{name}"",""state"":{state},""action"":{action},""type"":0,""category"":1,""quantity"":2{extra}}}";

    /// <summary>
    /// Joins the orders into one JSON array; with no arguments it gives an empty array, which the
    /// tests use as an empty snapshot.
    /// </summary>
    static JS_Order[] Orders(params string[] orders) =>
        JSStructsConverter.DeserializeObject<JS_Order[]>("[" + string.Join(",", orders) + "]");

    static MCStrategy StrategyFromJson(out JS_Strategy info)
    {
        info = JSStructsConverter.DeserializeObject<JS_Strategy[]>(Strategies).Single();
        // Only these fields are copied; MarketPosition -2 is what later yields PositionDirection
        // "Short" and PositionSize 2.
        var s = new MCStrategy(info.StrategyId) { Name = info.Info.Strategy, Instrument = info.Info.Instrument,
            Inputs = info.Info.Inputs, PriceScaleCode = info.Info.PriceScaleCode,
            MarketPosition = info.Info.Performance.MarketPosition, NetProfit = info.Info.Performance.NetProfit };
        // The workspace parent is what the export's Workspace column later reads back as "Main".
        new MCWorkspace(info.Info.Wsp).AddChild(s);
        return s;
    }

    [Fact]
    public void ProcessJsonBecomesStrategyAndOrderModels()
    {
        var strategy = StrategyFromJson(out var info);
        Assert.Equal(12, info.StrategyId);
        Assert.Equal(FTO_StrategyCalcMode.FT_SCM_FWT, info.Info.Performance.CalcMode);
        Assert.True(info.Info.Performance.IsOn);

        strategy.AppendGeneratedOrders(Orders(Order("LE1", 0, 1, @",""stopPrice"":4010.25")));
        strategy.AppendActiveOrders(Orders(Order("SX1", 1, -1)));
        strategy.AppendFinalizedOrders(Orders(Order("LX1", 3, 1, @",""fillPrice"":4001.5")));

        var generated = strategy.GeneratedOrders.Single();
        Assert.Equal("LE1", generated.Name);
        // Prices come back as strings: 4010.25 stays "4010.25", and the fill 4001.5 below becomes
        // "4001.50".
        Assert.Equal("4010.25", generated.StopPrice);
        Assert.Equal(FTO_OrderStatus.FTOS_Working, strategy.ActiveOrders.Single().StateType);
        Assert.Equal("4001.50", strategy.FinalizedOrders.Single().FillPrice);
        Assert.Equal("Short", strategy.PositionDirection);
        Assert.Equal(2, strategy.PositionSize);
        Assert.Equal("Breakout Len(10)", strategy.AggregatedNameAndInputs);
    }

    [Fact]
    public void OrderMovesFromActiveToFinalizedBetweenPolls()
    {
        var strategy = StrategyFromJson(out _);
        strategy.AppendActiveOrders(Orders(Order("SX1", 1, -1)));
        Assert.Single(strategy.ActiveOrders);
        Assert.Equal(0u, strategy.CountFinalizedOrders);

        // Next pass: the order is no longer active and comes back among the finalized ones.
        strategy.AppendActiveOrders(Orders());
        strategy.AppendFinalizedOrders(Orders(Order("SX1", 3, -1)));
        Assert.Empty(strategy.ActiveOrders);
        // CountFinalizedOrders is unsigned, hence 1u.
        Assert.Equal(1u, strategy.CountFinalizedOrders);
        // With the view setting left as it is, Orders here holds the one finalized order, now in
        // the filled state.
        Assert.Equal(FTO_OrderStatus.FTOS_Filled, strategy.Orders.Single().StateType);

        // The pass after asks only for finalized orders from index 1 on; a new one goes before the older.
        strategy.AppendFinalizedOrders(Orders(Order("LE2", 4, 1)));
        // LE2 arrives in a later call and is listed before SX1.
        Assert.Equal(new[] { "LE2", "SX1" }, strategy.Orders.Select(o => o.Name));
    }

    [Fact]
    public void GeneratedOrdersFollowEachSnapshot()
    {
        var strategy = StrategyFromJson(out _);
        strategy.AppendGeneratedOrders(Orders(Order("A", 0, 1), Order("B", 0, 1)));
        var kept = strategy.GeneratedOrders[0];

        // The snapshot replaces B by C: A stays the same model, B goes.
        strategy.AppendGeneratedOrders(Orders(Order("A", 0, 1), Order("C", 0, -1)));
        Assert.Equal(new[] { "A", "C" }, strategy.GeneratedOrders.Select(o => o.Name));
        // Assert.Same checks identity: the order named A keeps its model object across snapshots,
        // while B is dropped.
        Assert.Same(kept, strategy.GeneratedOrders[0]);

        // A null snapshot is taken as no generated orders and empties the list.
        strategy.AppendGeneratedOrders(null);
        Assert.Empty(strategy.GeneratedOrders);
    }

    [Fact]
    public void TheGeneratedAndActiveViewListsActiveOrdersAfterTheGeneratedOnes()
    {
        // FTOGlobalSettings.Instance is shared by every test in the process, so the view is saved
        // first and put back in finally.
        var settings = FTOGlobalSettings.Instance;
        var before = settings.TypeOrdersView;
        settings.TypeOrdersView = ETypeOrdersView.GeneratedActivedFilled;
        try
        {
            var strategy = StrategyFromJson(out _);
            strategy.AppendGeneratedOrders(Orders(Order("LE1", 0, 1)));
            strategy.AppendActiveOrders(Orders(Order("SX1", 1, -1)));
            Assert.Equal(new[] { "LE1", "SX1" }, strategy.Orders.Select(o => o.Name));

            // An empty active snapshot removes SX1 from this view, while the generated LE1 stays.
            strategy.AppendActiveOrders(Orders());
            Assert.Equal(new[] { "LE1" }, strategy.Orders.Select(o => o.Name));
        }
        finally
        {
            settings.TypeOrdersView = before;
        }
    }

    [Fact]
    public void AStoredColumnNamedInOtherCaseIsKeptUnderTheColumnsName()
    {
        var table = new TableInfo();
        table.Columns.Add(new ColumnInfo { Name = "inputs", RealIndex = 0, IsChecked = false });
        // The stored "inputs" differs only in case from the offered "Inputs"; CheckColumns is
        // expected to keep it under the offered name with its unchecked state and to append
        // "Mode", which had no stored entry.
        table.CheckColumns(new[] { "Inputs", "Mode" });
        Assert.Equal("Inputs Mode", string.Join(" ", table.Columns.Select(c => c.Name)));
        Assert.False(table.Columns[0].IsChecked);
    }

    /// <summary>
    /// Calls a non-public static method of FTOVM by name; if none matches, GetMethod returns null
    /// and the call fails with NullReferenceException.
    /// </summary>
    static object Export(string method, params object[] args) =>
        typeof(FTOVM).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, args);

    [Fact]
    public void ExportColumnsTakeOrderValuesAndSortLastColumnFirst()
    {
        var strategy = StrategyFromJson(out _);
        // B's extra repeats quantity as 5, while A keeps the default 2, and only A gets a stop
        // price.
        strategy.AppendActiveOrders(Orders(Order("B", 1, 1, @",""quantity"":5"), Order("A", 1, 1, @",""stopPrice"":1.5")));
        var a = strategy.ActiveOrders.Single(o => o.Name == "A");

        // B has no stop price, and the value comes back as the double 0.0, not as a string.
        Assert.Equal(0.0, Export("GetOrderValue", new ExportColumn(ETypeExport.StopPrice, ETypeSorting.None), strategy.ActiveOrders.Single(o => o.Name == "B"), false));
        Assert.Equal("Main", Export("GetOrderValue", new ExportColumn(ETypeExport.Workspace, ETypeSorting.None), a, false));
        Assert.Equal("ESZ6", Export("GetOrderValue", new ExportColumn(ETypeExport.Symbol, ETypeSorting.None), a, false));

        var table = new ExportTable(ETypeTableExport.ActiveOrders);
        table.Columns.Clear();
        table.Columns.Add(new ExportColumn(ETypeExport.Name, ETypeSorting.Ascending));
        table.Columns.Add(new ExportColumn(ETypeExport.Qty, ETypeSorting.Descending));
        // Name ascending alone would give A, B; the expected B, A shows the last column, Qty
        // descending with 5 over 2, ranking first.
        var sorted = (IEnumerable<MCOrder>)Export("GetOrderedOrders", table, strategy.ActiveOrders.ToArray());
        Assert.Equal(new[] { "B", "A" }, sorted.Select(o => o.Name));
    }

    [Fact]
    public void TheActionTypeColumnNamesTheSideAndTheDirection()
    {
        var strategy = StrategyFromJson(out _);
        // Action 1 with the default type 0 reads "Enter Long"; action -1 with type 1 reads "Exit
        // Short".
        strategy.AppendActiveOrders(Orders(Order("LE1", 1, 1), Order("SX1", 1, -1, @",""type"":1")));
        var column = new ExportColumn(ETypeExport.ActionType, ETypeSorting.None);
        Assert.Equal("Enter Long", Export("GetOrderValue", column, strategy.ActiveOrders.Single(o => o.Name == "LE1"), false));
        Assert.Equal("Exit Short", Export("GetOrderValue", column, strategy.ActiveOrders.Single(o => o.Name == "SX1"), false));
    }

    [Fact]
    public void ExportTableKeepsStoredColumnsOrFallsBackToDefaults()
    {
        var table = new ExportTable(ETypeTableExport.FilledOrders);
        table.Columns.Clear();
        table.Columns.Add(new ExportColumn(ETypeExport.Name, ETypeSorting.Descending));
        table.Columns.Add(new ExportColumn(ETypeExport.Empty, ETypeSorting.None));
        // Save(0, true) stores the columns where a new ExportTable of the same kind reads them
        // back.
        table.Save(0, true);
        var read = new ExportTable(ETypeTableExport.FilledOrders);
        Assert.Equal("Name Empty", string.Join(" ", read.Columns.Select(c => c.TypeExport)));
        Assert.Equal(ETypeSorting.Descending, read.Columns[0].TypeSorting);

        // A column that the table does not offer drops the whole stored list.
        table.Columns.Add(new ExportColumn(ETypeExport.PositionSize, ETypeSorting.None));
        table.Save(0, true);
        read = new ExportTable(ETypeTableExport.FilledOrders);
        // The stored list now includes PositionSize, so the reread table holds the default
        // FilledOrders columns from Utils instead.
        Assert.Equal(string.Join(" ", FTOProxy.Helper.Utils.GetTypeExportDefaultColumns(ETypeTableExport.FilledOrders)), string.Join(" ", read.Columns.Select(c => c.TypeExport)));
    }
}
