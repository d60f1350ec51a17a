/*
 * Runs study functions through a StudyRunner over hand-made bars and checks their readings against
 * values worked out by hand. Each test builds a Study whose OnCreate creates the functions and
 * whose OnStart sets their inputs; Run then collects one reading per calculated bar. In these
 * tests, N bars with maxBarsBack M give N - M readings. Closes makes flat bars whose open, high,
 * low and close are equal, so a close also serves as the high.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PowerLanguage;
using PowerLanguage.Function;
using StudyEngine;
using Xunit;

namespace StudyFunctions.Tests
{
    /// <summary>A study of the test: creates its functions in Create and sets them up in StartCalc.</summary>
    internal sealed class Study : CStudyControl
    {
        /// <summary>
        /// Default no-op delegates let a test set only the hook it needs, as the CCI test sets
        /// neither.
        /// </summary>
        public Action<Study> OnCreate = s => { };
        public Action OnStart = () => { };
        protected override void Create() { OnCreate(this); }
        protected override void StartCalc() { OnStart(); }
    }

    /// <summary>A series function that counts its calculations, and the bars in a variable of its own.</summary>
    internal sealed class Counter : FunctionSeries<int>
    {
        public int Calls;
        private VariableObject<int> m_bars;
        public Counter(CStudyControl master) : base(master) { }
        /// <summary>
        /// m_bars is created here with this function as its owner; the counter test relies on its
        /// value going back to the bar's starting state whenever the bar is calculated again.
        /// </summary>
        protected override void Create() { m_bars = new VariableObject<int>(this); }
        /// <summary>
        /// Calls counts every calculation, including repeats on one bar, while the result is the
        /// variable after its increment.
        /// </summary>
        protected override int CalcBar() { Calls++; return ++m_bars.Value; }
    }

    public class FunctionsTests
    {
        private static Bar[] Bars(params double[][] ohlc)
        {
            DateTime t = new DateTime(2024, 1, 2, 10, 0, 0);
            // Bars are one minute apart from a fixed start, matching the one-minute resolution Run
            // gives the runner; index i is the bar's position, oldest first.
            return ohlc.Select((v, i) => new Bar { Time = t.AddMinutes(i), Open = v[0], High = v[1], Low = v[2], Close = v[3], TotalVolume = 1 }).ToArray();
        }

        private static Bar[] Closes(params double[] closes)
        {
            return Bars(closes.Select(c => new[] { c, c, c, c }).ToArray());
        }

        private static List<T> Run<T>(Bar[] bars, int maxBarsBack, Study study, Func<T> read)
        {
            var values = new List<T>();
            new StudyRunner(maxBarsBack, new Resolution(EResolution.Minute, 1), bars).Run(study, () => values.Add(read()));
            return values;
        }

        [Fact]
        public void XAverage_smooths_the_price_from_the_first_bar()
        {
            XAverage avg = null;
            var study = new Study();
            study.OnCreate = s => avg = new XAverage(s);
            study.OnStart = () => { avg.Price = study.Bars.Close; avg.Length = 3; };

            // The expected values follow a factor of 2 / (3 + 1) = 0.5: the first bar gives 10,
            // then 10 + 0.5 * (12 - 10) = 11, 11 + 0.5 * (11 - 11) = 11 and 11 + 0.5 * (15 - 11) =
            // 13.
            var values = Run(Closes(10, 12, 11, 15), 0, study, () => avg[0]);

            Assert.Equal(new[] { 10.0, 11, 11, 13 }, values);
        }

        [Fact]
        public void CCI_measures_the_price_against_the_mean_of_its_window()
        {
            // Window 5, 4, 3: mean 4, mean deviation 2/3, so (5 - 4) / (0.015 * 2/3) = 100.
            var study = new Study();
            // With maxBarsBack 2 the last reading comes from the fifth bar.
            var values = Run(Closes(1, 2, 3, 4, 5), 2, study, () => study.Bars.CCI(3));

            // Compared to six decimal places, since 0.015 and 2/3 are not exact in floating point.
            Assert.Equal(100, values.Last(), 6);
        }

        [Fact]
        public void ADX_seeds_from_a_Length_bar_window_and_averages_the_first_Length_DX_as_Wilder()
        {
            // High, low, close. With length 3 the first bar calculated is the fourth: the seed
            // window's +DM 1, 1, 0, -DM 0, 0, 1, true range 2, 3, 3 average to 2/3, 1/3, 8/3,
            // so +DI 25, -DI 12.5 and DX 100/3. Then +DM, -DM, TR: 2, 0, 4 give 10/9, 2/9, 28/9
            // and DX 200/3; 0, 3, 5 give 20/27, 31/27, 101/27 and DX 1100/51. ADX is the mean of
            // the DX so far (100/3, 50), then of the first three, 6200/153; the next bar (0, 0, 4)
            // gives DX 1100/51 again, smoothed into ADX 6200/153 + (1100/51 - 6200/153) / 3 = 15700/459.
            var bars = Bars(new double[] { 9, 10, 8, 9 }, new double[] { 10, 11, 9, 10 }, new double[] { 11, 12, 9, 11 },
                new double[] { 9, 11, 8, 9 }, new double[] { 12, 13, 10, 12 }, new double[] { 8, 12, 7, 8 }, new double[] { 11, 12, 9, 11 });
            ADX adx = null;
            var study = new Study();
            study.OnCreate = s => adx = new ADX(s);
            study.OnStart = () => adx.Length = 3;

            // Seven bars with maxBarsBack 3 give four readings.
            var values = Run(bars, 3, study, () => adx[0]);

            // Both sides are rounded to nine decimals, as these fractions cannot be compared
            // exactly as doubles.
            Assert.Equal(new[] { 100.0 / 3, 50, 6200.0 / 153, 15700.0 / 459 }.Select(v => Math.Round(v, 9)), values.Select(v => Math.Round(v, 9)));
        }

        [Fact]
        public void Hammer_and_hanging_man_are_told_apart_by_the_trend()
        {
            // Small body at the top of a long lower shadow, after big bodies falling or rising.
            Func<double, double[]> shape = b => new[] { b, b + 0.4, b - 1.5, b + 0.3 };
            // Each trend bar has a body of 2 and closes 2 beyond the last one, against the pattern
            // bar's body of 0.3 and lower shadow of 1.5, five times its body and so above factor
            // 2.
            Func<int, double[]> fallingBar = i => new double[] { 30 - 2 * i, 30.2 - 2 * i, 27.8 - 2 * i, 28 - 2 * i };
            Func<int, double[]> risingBar = i => new double[] { 10 + 2 * i, 12.2 + 2 * i, 9.8 + 2 * i, 12 + 2 * i };
            // The last falling bar closes at 20 and is followed by the pattern at 19; the last
            // rising bar also closes at 20 and is followed by it at 21.
            var afterFall = Bars(Enumerable.Range(0, 5).Select(fallingBar).Concat(new[] { shape(19) }).ToArray());
            var afterRise = Bars(Enumerable.Range(0, 5).Select(risingBar).Concat(new[] { shape(21) }).ToArray());

            // Each string is the hammer flag and then the hanging man flag; only the sixth bar is
            // flagged, and the trend before it decides which flag is set.
            Assert.Equal(new[] { "00", "00", "00", "00", "00", "10" }, Detect(afterFall));
            Assert.Equal(new[] { "00", "00", "00", "00", "00", "01" }, Detect(afterRise));
        }

        private static List<string> Detect(Bar[] bars)
        {
            C_Hammer_HangingMan pattern = null;
            VariableObject<int> hammer = null, hangingMan = null;
            var study = new Study();
            study.OnCreate = s =>
            {
                pattern = new C_Hammer_HangingMan(s);
                hammer = new VariableObject<int>(s);
                hangingMan = new VariableObject<int>(s);
            };
            study.OnStart = () =>
            {
                pattern.length = 5;
                pattern.factor = 2;
                // The pattern writes its results into these variables, which are read after each
                // Call.
                pattern.ohammer = hammer;
                pattern.ohangingman = hangingMan;
            };
            return Run(bars, 0, study, () => { pattern.Call(); return "" + hammer.Value + hangingMan.Value; });
        }

        [Fact]
        public void Swing_high_finds_the_instance_within_length_or_reports_none()
        {
            // Highs, oldest first; with strength 1 the swing highs are 4 (1 bar ago) and 5 (4 ago).
            var bars = Closes(1, 2, 5, 3, 2, 4, 3);
            var found = new Dictionary<int, Tuple<double, int>>();
            // A fresh study is built for each instance, as the inputs are set only once, in
            // OnStart.
            foreach (int instance in new[] { 1, 2, 3 })
            {
                SwingHigh high = null;
                SwingHighBar bar = null;
                var study = new Study();
                study.OnCreate = s => { high = new SwingHigh(s); bar = new SwingHighBar(s); };
                study.OnStart = () =>
                {
                    // Chained assignments give both functions the same inputs, so the price and
                    // its bar offset describe the same swing high.
                    high.price = bar.price = study.Bars.High;
                    high.strength = bar.strength = 1;
                    high.length = bar.length = 6;
                    high.instance = bar.instance = instance;
                };
                // maxBarsBack 6 leaves only the seventh bar calculated, so Single takes its one
                // reading.
                found[instance] = Run(bars, 6, study, () => Tuple.Create(high[0], bar[0])).Single();
            }

            Assert.Equal(Tuple.Create(4.0, 1), found[1]);
            Assert.Equal(Tuple.Create(5.0, 4), found[2]);
            // There is no third swing high within 6 bars, and both the price and the offset come
            // back as -1.
            Assert.Equal(Tuple.Create(-1.0, -1), found[3]);
        }

        [Fact]
        public void FunctionSeries_calculates_again_on_a_second_read_of_a_bar_from_the_state_the_bar_found()
        {
            Counter counter = null;
            var study = new Study();
            study.OnCreate = s => counter = new Counter(s);
            // Counts the runner's callbacks, so even counts are the second and fourth bars.
            int bar = 0;

            // Read three times on even bars, not at all on odd ones.
            var values = Run(Closes(1, 2, 3, 4), 0, study, () => ++bar % 2 == 0 ? Enumerable.Range(0, 3).Sum(i => counter[0]) : 0);

            // Eight calls: the unread first and third bars are calculated once each, and each of
            // the three reads on the second and fourth bars calculates again.
            Assert.Equal(8, counter.Calls);
            // Each read starts from the count the bar found: 1 + 1 = 2 three times makes 6 on the
            // second bar, and 3 + 1 = 4 three times makes 12 on the fourth.
            Assert.Equal(new[] { 0, 6, 0, 12 }, values);
            // The third bar's value, 3, is unchanged by the reads on the fourth bar.
            Assert.Equal(3, counter[1]);
        }
    }
}
