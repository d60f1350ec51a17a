/*
 * Builds a ring buffer of daily values from intraday bars, in a 2D array and an index variable
 * that both belong to the caller. On its first bar it replays a lookback of past bars from oldest
 * to newest. After that, each bar gets the same step: a date change completes the previous day's
 * slot and opens a new one, and any other bar widens today's high and low and adds its ticks. The
 * newest day sits at the index, with older days at index+1, index+2 and so on. The RS_ readers
 * rely on that order, and results flow only through the shared arrays.
 */
using System;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class RS_DailyDataArray : FunctionSeries<double>
    {
        /// <summary>
        /// Supplies the bars-per-day estimate that sizes the history lookback.
        /// </summary>
        private RS_BarsPerDay barsPerDay;
        /// <summary>
        /// Counts the date changes seen so far. It stays at zero until the first boundary, so bars
        /// of a partial first day are never accumulated.
        /// </summary>
        private VariableObject<double> dayCount;
        /// <summary>
        /// Close of the most recently completed day, used to extend the next completed day's high
        /// and low.
        /// </summary>
        private VariableObject<double> prevClose;
        private bool historyLoaded;
        private int m_numdays;
        private IArraySeries2D<double> m_dataarray;
        private IVar<int> m_index;
        private IArraySeries<double> m_subarray;
        public RS_DailyDataArray(CStudyControl ctx) : base(ctx)
        {
        }

        public RS_DailyDataArray(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        public int numdays
        {
            get { return m_numdays; }
            set { m_numdays = value; }
        }

        public IArraySeries2D<double> odataarray
        {
            get { return m_dataarray; }
            set { m_dataarray = value; }
        }

        public IVar<int> oindex
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public IArraySeries<double> osubarray
        {
            get { return m_subarray; }
            set { m_subarray = value; }
        }

        protected override void Create()
        {
            barsPerDay = new RS_BarsPerDay(this);
            dayCount = new VariableObject<double>(this);
            prevClose = new VariableObject<double>(this);
        }

        protected override void StartCalc()
        {
            // Cleared so the history replays again whenever a calculation run restarts.
            historyLoaded = false;
        }
        private void LoadHistory()
        {
            if (historyLoaded == true)
            {
                return;
            }
            historyLoaded = true;
            // The lookback covers five days more than requested; e.g. numdays 10 with 80 bars per
            // day reaches 15 * 80 = 1200 bars back. Bars.Time is also read one bar further back
            // than that.
            int lookback = (numdays + 5) * barsPerDay[0];
            for (int barsAgo = lookback; barsAgo >= 1; barsAgo--)
            {
                System.DateTime barTime = Bars.Time[barsAgo];
                // A date change between this bar and the bar before it starts a new day.
                if (barTime.Date != Bars.Time[barsAgo + 1].Date)
                {
                    dayCount.Value = (dayCount.Value + 1.0);
                    // Completes the old slot before moving on. Row 4 takes the last close of that
                    // day, rows 7 and 8 stretch its high and low to the prior day's close, and row
                    // 9 is their spread.
                    odataarray[0][4, oindex.Value] = Bars.Close[barsAgo + 1];
                    odataarray[0][6, oindex.Value] = (odataarray[0][2, oindex.Value] + odataarray[0][3, oindex.Value]) * 0.5;
                    odataarray[0][7, oindex.Value] = PublicFunctions.Max(odataarray[0][2, oindex.Value], prevClose.Value);
                    odataarray[0][8, oindex.Value] = PublicFunctions.Min(odataarray[0][3, oindex.Value], prevClose.Value);
                    odataarray[0][9, oindex.Value] = odataarray[0][7, oindex.Value] - odataarray[0][8, oindex.Value];
                    prevClose.Value = Bars.Close[barsAgo + 1];
                    // Stepping down makes the new day the newest slot. At -1 the index wraps to
                    // Length2, so the ring holds Length2 + 1 days.
                    oindex.Value--;
                    if (oindex.Value == -1)
                    {
                        oindex.Value = odataarray.Length2;
                    }
                    odataarray[0][1, oindex.Value] = Bars.Open[barsAgo];
                    odataarray[0][2, oindex.Value] = Bars.High[barsAgo];
                    odataarray[0][3, oindex.Value] = Bars.Low[barsAgo];
                    odataarray[0][5, oindex.Value] = Bars.Ticks[barsAgo];
                    // During replay, the bar where the high or low was set is stored as 1 -
                    // barsAgo; e.g. barsAgo 3 gives -2.
                    odataarray[0][10, oindex.Value] = 1 - barsAgo;
                    odataarray[0][11, oindex.Value] = 1 - barsAgo;
                    odataarray[0][12, oindex.Value] = dayCount.Value;
                }
                else
                {
                    // Accumulation starts only after a day boundary has opened a slot.
                    if (PublicFunctions.DoubleGreater(dayCount.Value, 0.0) == true)
                    {
                        if (PublicFunctions.DoubleGreater(Bars.High[barsAgo], odataarray[0][2, oindex.Value]) == true)
                        {
                            odataarray[0][2, oindex.Value] = Bars.High[barsAgo];
                            odataarray[0][10, oindex.Value] = 1 - barsAgo;
                        }
                        if (PublicFunctions.DoubleLess(Bars.Low[barsAgo], odataarray[0][3, oindex.Value]) == true)
                        {
                            odataarray[0][3, oindex.Value] = Bars.Low[barsAgo];
                            odataarray[0][11, oindex.Value] = 1 - barsAgo;
                        }
                        odataarray[0][5, oindex.Value] = odataarray[0][5, oindex.Value] + Bars.Ticks[barsAgo];
                    }
                }
                // After the last replayed bar, copies today's high, low and day count into the
                // sub-array. Readers compare that day count with row 12 to tell when the newest
                // slot is the day that was partly replayed.
                if (barsAgo == 1)
                {
                    osubarray[0][1] = odataarray[0][2, oindex.Value];
                    osubarray[0][2] = odataarray[0][3, oindex.Value];
                    osubarray[0][3] = odataarray[0][12, oindex.Value];
                }
            }
        }

        protected override double CalcBar()
        {
            // Runs only once per calculation run, and before the checks below.
            LoadHistory();
            // Day-based resolutions raise a runtime error, because day boundaries are found from
            // intraday bar dates.
            if (PublicFunctions.IsDayBased(Bars.Info.Resolution.Type) == true)
            {
                PublicFunctions.RaiseRunTimeError(global::c.au(1289617090));
            }
            // numdays must lie between 1 and Length2.
            if (numdays < 1 || numdays > odataarray.Length2)
            {
                PublicFunctions.RaiseRunTimeError(global::c.au(1289617085));
            }
            int currentBar = Bars.CurrentBar;
            System.DateTime barTime = Bars.Time[0];
            // Same day-boundary step as in LoadHistory, applied to the current bar. Bars.Close[1]
            // is the finished day's last close, and CurrentBar is stored as the bar number.
            if (barTime.Date != Bars.Time[1].Date)
            {
                dayCount.Value = (dayCount.Value + 1.0);
                odataarray[0][4, oindex.Value] = Bars.Close[1];
                odataarray[0][6, oindex.Value] = (odataarray[0][2, oindex.Value] + odataarray[0][3, oindex.Value]) * 0.5;
                odataarray[0][7, oindex.Value] = PublicFunctions.Max(odataarray[0][2, oindex.Value], prevClose.Value);
                odataarray[0][8, oindex.Value] = PublicFunctions.Min(odataarray[0][3, oindex.Value], prevClose.Value);
                odataarray[0][9, oindex.Value] = odataarray[0][7, oindex.Value] - odataarray[0][8, oindex.Value];
                prevClose.Value = Bars.Close[1];
                oindex.Value = oindex.Value - 1;
                if (oindex.Value == -1)
                {
                    oindex.Value = odataarray.Length2;
                }
                odataarray[0][1, oindex.Value] = Bars.Open[0];
                odataarray[0][2, oindex.Value] = Bars.High[0];
                odataarray[0][3, oindex.Value] = Bars.Low[0];
                odataarray[0][5, oindex.Value] = Bars.Ticks[0];
                odataarray[0][10, oindex.Value] = currentBar;
                odataarray[0][11, oindex.Value] = currentBar;
                odataarray[0][12, oindex.Value] = dayCount.Value;
            }
            else
            {
                if (PublicFunctions.DoubleGreater(dayCount.Value, 0.0) == true)
                {
                    if (PublicFunctions.DoubleGreater(Bars.High[0], odataarray[0][2, oindex.Value]) == true)
                    {
                        odataarray[0][2, oindex.Value] = Bars.High[0];
                        odataarray[0][10, oindex.Value] = currentBar;
                    }
                    if (PublicFunctions.DoubleLess(Bars.Low[0], odataarray[0][3, oindex.Value]) == true)
                    {
                        odataarray[0][3, oindex.Value] = Bars.Low[0];
                        odataarray[0][11, oindex.Value] = currentBar;
                    }
                    odataarray[0][5, oindex.Value] = odataarray[0][5, oindex.Value] + Bars.Ticks[0];
                }
            }
            return 1.0;
        }
    }
}
