/*
 * Drives the renko plug-in the way a charting host does. The test supplies a dictionary-backed
 * parameter store, an instrument with a 0.01 point, and a fake bar that keeps the last OHLC and
 * trend it received and logs each close as "open-close direction". Start always seeds a 10-point
 * box in points before applying overrides, then calls Init with the options and the store. Feed
 * sends each price as a one-tick bar, and the bricks are checked through the bar's Closed log in
 * order. The last two tests build the settings panel instead and inspect what it wrote or shows.
 */
using System;
using System.Collections.Generic;
using CustomResolutionsTypes;
using FlexRenko;
using Renko;
using Xunit;

namespace DataFeeds.Tests
{
    public class FlexRenkoTests
    {
        // The host's side: its parameter store, instrument options and the bar it draws.
        class Params : IParams
        {
            public readonly Dictionary<int, object> Values = new Dictionary<int, object>();
            /// <summary>
            /// An id that was never set leaves value null, because TryGetValue sets its out
            /// argument to the default.
            /// </summary>
            public void GetValue(int id, out object value) { Values.TryGetValue(id, out value); }
            public void SetValue(int id, object value) { Values[id] = value; }
        }

        class Options : IBaseOptions, IPriceScale
        {
            /// <summary>
            /// With a 0.01 point, a 10-point box spans 0.10 in price.
            /// </summary>
            public double PointValue => 0.01;
            public long MinMovement => 1;
        }

        class Bar : ICustomBar
        {
            public double Open, High, Low, Close;
            public ECustomBarTrendType Trend;
            public readonly List<string> Closed = new List<string>();
            public void UpdateBar(long t, int id, double open, double high, double low, double close, long volume, long upVolume, long downVolume, ECustomBarTrendType trend, bool isRealTick, bool replaceOHLC)
            { Open = open; High = high; Low = low; Close = close; Trend = trend; }
            /// <summary>
            /// Only closes are logged, with two decimals and "up" or "down". The brick still being
            /// built never appears in Closed.
            /// </summary>
            public void CloseBar() { Closed.Add($"{Open:0.00}-{Close:0.00} {(Trend == ECustomBarTrendType.Trend_UP ? "up" : "down")}"); }
        }

        static Plugin Start(params (EParamType, object)[] settings)
        {
            var p = new Params();
            p.SetValue((int)EParamType.BoxSize, 10.0);
            p.SetValue((int)EParamType.BoxSizeType, EBoxSizeType.Points);
            // Overrides are applied after the defaults, so a setting given here replaces the
            // seeded box size or type.
            foreach (var (id, value) in settings) p.SetValue((int)id, value);
            var plugin = new Plugin();
            plugin.Init(new Options(), p);
            return plugin;
        }

        static Bar Feed(Plugin plugin, params double[] closes)
        {
            var bar = new Bar();
            long t = 0;
            // Each tick has open = high = low = close = c and volume 1, and its time is one
            // greater than the last, starting at 1.
            foreach (double c in closes) plugin.OnData(bar, ++t, 0, c, c, c, c, 1, 0, 0, ECustomBarTrendType.Trend_UP, true);
            return bar;
        }

        [Fact]
        public void BuildsBricksOfTheBoxSizeAndReversesOneBoxBeyondTheBrick()
        {
            // 10 points of 0.01 make a 0.10 box: 1.00 -> 1.25 closes two up bricks, 0.95 one down brick.
            var bar = Feed(Start(), 1.00, 1.05, 1.10, 1.25, 0.95);
            // 1.10 completes 1.00-1.10. 1.25 passes 1.20 and completes 1.10-1.20. 0.95 reverses:
            // the down brick starts at 1.10, the bottom of the last up brick, and spans one box to
            // 1.00.
            Assert.Equal(new[] { "1.00-1.10 up", "1.10-1.20 up", "1.10-1.00 down" }, bar.Closed);
        }

        [Fact]
        public void WithoutPhantomBarsAJumpDrawsOneBrickButMovesTheLevel()
        {
            var bar = Feed(Start((EParamType.ShowPhantomBars, false)), 1.00, 1.35, 1.45);
            // 1.35 closes one drawn brick and lifts the brick to 1.30; 1.45 passes 1.40.
            Assert.Equal(new[] { "1.00-1.10 up", "1.30-1.40 up" }, bar.Closed);
        }

        [Fact]
        public void ReversalOffsetShortensTheReversalAfterTheFirstBrick()
        {
            // Reversal offset 5 of box 10: after the first brick a reversal needs half a box less.
            var bar = Feed(Start((EParamType.ReversalOffset, 5.0)), 1.00, 1.10, 0.95);
            // Box 0.10 and offset 0.05: the down brick after 1.00-1.10 starts 0.05 below its top,
            // at 1.05, and runs to 0.95.
            Assert.Equal(new[] { "1.00-1.10 up", "1.05-0.95 down" }, bar.Closed);
        }

        [Fact]
        public void PercentBoxFollowsThePrice()
        {
            // The box is 10 percent of the brick's start: 10% of 2.00 is 0.20, so 2.20 closes the
            // first brick; 10% of 2.20 is 0.22, so 2.42 closes the second.
            var bar = Feed(Start((EParamType.BoxSize, 10.0), (EParamType.BoxSizeType, EBoxSizeType.Percent)), 2.00, 2.20, 2.42);
            Assert.Equal(new[] { "2.00-2.20 up", "2.20-2.42 up" }, bar.Closed);
        }

        [Fact]
        public void FormatParamsSummarisesTheSettings()
        {
            var p = new Params();
            p.SetValue((int)EParamType.BoxSize, 10.0);
            p.SetValue((int)EParamType.BoxSizeType, EBoxSizeType.Percent);
            p.SetValue((int)EParamType.TrendOffset, 2.0);
            new Plugin().FormatParams(p, new Options(), out string text);
            // The expected text is built with the same culture formatting as the plug-in's output.
            // It shows box size 10 and trend offset 2, an unset third value as 0, and "%" for the
            // percent type.
            Assert.Equal($"FlexRenko {10.0}-{2.0}-{0.0} %", text);
        }

        [Fact]
        public void SettingsPanelRejectsABoxSizeBelowItsTypesMinimum()
        {
            var p = new Params();
            p.SetValue((int)EParamType.BoxSize, 0.5); // points start at 1
            var plugin = new Plugin();
            // A zero parent handle still yields a real window handle for the panel.
            plugin.CreatePanel(IntPtr.Zero, out IntPtr hwnd, p, new Options());
            Assert.NotEqual(IntPtr.Zero, hwnd);
            // A box of 0.5 is below the points minimum of 1, so validation fails. The panel has
            // still written the box type, which the test never set, into the store as an int equal
            // to Points.
            Assert.False(plugin.ValidatePanel());
            Assert.Equal(EBoxSizeType.Points, (EBoxSizeType)(int)p.Values[(int)EParamType.BoxSizeType]);
        }

        [Fact]
        public void SettingsPanelListsEachBoxTypeOnce()
        {
            var plugin = new Plugin();
            plugin.CreatePanel(IntPtr.Zero, out IntPtr hwnd, new Params(), new Options());
            // The combo box is found by its control name anywhere in the panel's control tree. The
            // items must list each type once, in this order.
            var combo = (System.Windows.Forms.ComboBox)System.Windows.Forms.Control.FromHandle(hwnd).Controls.Find("BoxSizeTypeCombo", true)[0];
            Assert.Equal(new[] { "Points", "Percent", "Fixed Price" }, System.Linq.Enumerable.Cast<string>(combo.Items));
        }
    }
}
