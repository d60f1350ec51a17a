/*
 * Detects two daily reversal setups on intraday bars, using the daily ring buffer and sub-array
 * filled by RS_DailyDataArray. It reports the armed state and a trigger price through caller-owned
 * variables and always returns 1. revcriteria 1 looks for a gap beyond yesterday's range after a
 * body in the gap's direction. revcriteria 2 looks for a small body in one half of yesterday's
 * range after a trending day, and revdirection 1 and 2 pick the mirror forms. Today's high and low
 * are read from the buffer on every bar, so the buffer must already include the current bar.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class RS_ReversalPatterns : FunctionSeries<double>
    {
        public RS_ReversalPatterns(CStudyControl ctx) : base(ctx)
        {
        }

        public RS_ReversalPatterns(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        private IArraySeries2D<double> m_dataarray;
        private IArraySeries<double> m_subarray;
        /// <summary>
        /// These VariableObjects keep their values between bars, so yesterday's figures loaded on a
        /// day's first bar stay available for the rest of that day.
        /// </summary>
        private VariableObject<double> prevHigh;
        private VariableObject<double> prevLow;
        private VariableObject<double> prevPrevClose;
        private VariableObject<double> prevTrueRange;
        private VariableObject<double> prevBody;
        private VariableObject<double> prevPrevBody;
        private VariableObject<double> prevBodyTop;
        private VariableObject<double> prevBodyBottom;
        private VariableObject<double> prevMid;
        private VariableObject<double> todayOpen;
        /// <summary>
        /// The pattern's armed state. It changes only when re-evaluated at a new day, or when a
        /// cancel or a fired trigger clears it.
        /// </summary>
        private VariableObject<bool> setup;
        /// <summary>
        /// Nonzero only on a bar where price crossed back to the trigger level, and then it holds
        /// that level.
        /// </summary>
        private VariableObject<double> trigger;
        private VariableObject<double> gapSize;
        private ISeries<int> m_revdirection;
        private int m_revcriteria;
        private double m_gapsizefactor;
        private ISeries<int> m_index;
        private IVar<int> m_osetup;
        private IVar<double> m_otrigger;
        public ISeries<int> revdirection
        {
            get { return m_revdirection; }
            set { m_revdirection = value; }
        }
        public int revcriteria
        {
            get { return m_revcriteria; }
            set { m_revcriteria = value; }
        }
        public double gapsizefactor
        {
            get { return m_gapsizefactor; }
            set { m_gapsizefactor = value; }
        }

        public IArraySeries2D<double> dataarray
        {
            get { return m_dataarray; }
            set { m_dataarray = value; }
        }

        public ISeries<int> index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public IArraySeries<double> subarray
        {
            get { return m_subarray; }
            set { m_subarray = value; }
        }

        public IVar<int> osetup
        {
            get { return m_osetup; }
            set { m_osetup = value; }
        }

        public IVar<double> otrigger
        {
            get { return m_otrigger; }
            set { m_otrigger = value; }
        }

        protected override void Create()
        {
            prevHigh = new VariableObject<double>(this);
            prevLow = new VariableObject<double>(this);
            prevPrevClose = new VariableObject<double>(this);
            prevTrueRange = new VariableObject<double>(this);
            prevBody = new VariableObject<double>(this);
            prevPrevBody = new VariableObject<double>(this);
            prevBodyTop = new VariableObject<double>(this);
            prevBodyBottom = new VariableObject<double>(this);
            prevMid = new VariableObject<double>(this);
            todayOpen = new VariableObject<double>(this);
            setup = new VariableObject<bool>(this);
            trigger = new VariableObject<double>(this);
            gapSize = new VariableObject<double>(this);
        }

        protected override double CalcBar()
        {
            // The first bar counts as a new day, so the day values are loaded before any test.
            bool newDay = Bars.CurrentBar == 1 || Bars.Time[0].Date != Bars.Time[1].Date;
            if (newDay == true)
            {
                int arraySize = dataarray.Length2 + 1;
                // prevSlot is yesterday and prevPrevSlot the day before it, following the buffer's
                // newest-at-index order.
                int prevSlot = (index.Value + 1) % arraySize;
                int prevPrevSlot = (index.Value + 2) % arraySize;
                double prevOpen = m_dataarray[0][1, prevSlot];
                prevHigh.Value = m_dataarray[0][2, prevSlot];
                prevLow.Value = m_dataarray[0][3, prevSlot];
                double prevClose = m_dataarray[0][4, prevSlot];
                prevPrevClose.Value = m_dataarray[0][4, prevPrevSlot];
                prevTrueRange.Value = m_dataarray[0][9, prevSlot];
                prevBody.Value = prevClose - prevOpen;
                prevPrevBody.Value = prevPrevClose.Value - m_dataarray[0][1, prevPrevSlot];
                prevBodyTop.Value = PublicFunctions.Max(prevClose, prevOpen);
                prevBodyBottom.Value = PublicFunctions.Min(prevClose, prevOpen);
                prevMid.Value = (prevHigh.Value + prevLow.Value) * 0.5;
                todayOpen.Value = m_dataarray[0][1, index.Value];
            }
            double todayHigh = m_dataarray[0][2, index.Value];
            double todayLow = m_dataarray[0][3, index.Value];
            // A trigger lasts one bar. On the next bar both setup and trigger are cleared, and the
            // setup can only re-arm at the next new day.
            if (trigger.Value > 0.0)
            {
                setup.Value = false;
                trigger.Value = 0.0;
            }
            if (revcriteria == 1)
            {
                if (revdirection.Value == 1)
                {
                    if (newDay == true)
                    {
                        // Gap above yesterday's high; e.g. high 100, open 103, true range 4 and
                        // factor 0.5 give a gap of 3, which exceeds 2. If yesterday also closed
                        // above its open, the setup arms.
                        gapSize.Value = todayOpen.Value - prevHigh.Value;
                        setup.Value = (prevBody.Value > 0.0 && gapSize.Value > prevTrueRange.Value * gapsizefactor);
                    }
                    if (setup.Value == true)
                    {
                        // The setup is cancelled in two cases. One is that today has already risen
                        // half the gap above the open, 103 + 1.5 = 104.5 in the example. The other
                        // is that this is the partly replayed day and its replayed low already
                        // traded under yesterday's high.
                        if (PublicFunctions.DoubleGreaterEquals(todayHigh - todayOpen.Value, gapSize.Value * 0.5) == true || PublicFunctions.IffLogic<bool>(PublicFunctions.DoubleEquals(m_dataarray[0][12, index.Value], m_subarray[0][3]), PublicFunctions.DoubleLess(m_subarray[0][2], prevHigh.Value), false) == true)
                        {
                            setup.Value = false;
                        }
                    }
                    if (setup.Value == true)
                    {
                        // Fires when a bar's low drops below yesterday's high. The trigger is set
                        // to that high, 100 in the example, and otherwise it stays 0.
                        trigger.Value = PublicFunctions.Iff<double>(PublicFunctions.DoubleLess(Bars.Low[0], prevHigh.Value), prevHigh.Value, 0.0);
                    }
                }
                else if (revdirection.Value == 2)
                {
                    if (newDay == true)
                    {
                        // Mirror form: a gap below yesterday's low after a down day. It is
                        // cancelled by a drop of half the gap from the open, and fires when a bar
                        // trades above yesterday's low.
                        gapSize.Value = prevLow.Value - todayOpen.Value;
                        setup.Value = (PublicFunctions.DoubleLess(prevBody.Value, 0.0) == true && PublicFunctions.DoubleGreater(gapSize.Value, prevTrueRange.Value * gapsizefactor) == true);
                    }
                    if (setup.Value == true)
                    {
                        if (PublicFunctions.DoubleGreaterEquals(todayOpen.Value - todayLow, gapSize.Value * 0.5) == true || PublicFunctions.IffLogic<bool>(PublicFunctions.DoubleEquals(m_dataarray[0][12, index.Value], m_subarray[0][3]), PublicFunctions.DoubleGreater(m_subarray[0][1], prevLow.Value), false) == true)
                        {
                            setup.Value = false;
                        }
                    }
                    if (setup.Value == true)
                    {
                        trigger.Value = PublicFunctions.Iff<double>(PublicFunctions.DoubleGreater(Bars.High[0], prevLow.Value), prevLow.Value, 0.0);
                    }
                }
            }
            else
            {
                if (revcriteria == 2)
                {
                    if (revdirection.Value == 1)
                    {
                        if (newDay == true)
                        {
                            // Arms when the day before yesterday closed up, and yesterday's body
                            // sits wholly in the lower half of its range but at or above that
                            // earlier close. E.g. a range of 100 to 110 has a midpoint of 105, so
                            // a body from 103 to 104 over an earlier close of 102 qualifies.
                            setup.Value = (PublicFunctions.DoubleGreater(prevPrevBody.Value, 0.0) && PublicFunctions.DoubleLessEquals(prevBodyTop.Value, prevMid.Value) && PublicFunctions.DoubleGreaterEquals(prevBodyBottom.Value, prevPrevClose.Value));
                        }
                        // On the partly replayed day, a replayed low already below yesterday's low
                        // cancels the setup.
                        if (setup.Value == true && PublicFunctions.IffLogic<bool>(PublicFunctions.DoubleEquals(m_dataarray[0][12, index.Value], m_subarray[0][3]), PublicFunctions.DoubleLess(m_subarray[0][2], prevLow.Value), false) == true)
                        {
                            setup.Value = false;
                        }
                        if (setup.Value == true)
                        {
                            // Fires at yesterday's low when a bar trades below it.
                            trigger.Value = PublicFunctions.Iff<double>(PublicFunctions.DoubleLess(Bars.Low[0], prevLow.Value), prevLow.Value, 0.0);
                        }
                    }
                    else if (revdirection.Value == 2)
                    {
                        if (newDay == true)
                        {
                            // Mirror form: after a down day, yesterday's body sits wholly in the
                            // upper half of its range and at or below the earlier close. It fires
                            // at yesterday's high when a bar trades above it.
                            setup.Value = (PublicFunctions.DoubleLess(prevPrevBody.Value, 0.0) && PublicFunctions.DoubleGreaterEquals(prevBodyBottom.Value, prevMid.Value) && PublicFunctions.DoubleLessEquals(prevBodyTop.Value, prevPrevClose.Value));
                        }
                        if (setup.Value == true && PublicFunctions.IffLogic<bool>(PublicFunctions.DoubleEquals(m_dataarray[0][12, index.Value], m_subarray[0][3]), PublicFunctions.DoubleGreater(m_subarray[0][1], prevHigh.Value), false) == true)
                        {
                            setup.Value = false;
                        }
                        if (setup.Value == true)
                        {
                            trigger.Value = PublicFunctions.Iff<double>(PublicFunctions.DoubleGreater(Bars.High[0], prevHigh.Value), prevHigh.Value, 0.0);
                        }
                    }
                }
            }
            // Any revcriteria or revdirection other than 1 or 2 skips every test, so setup keeps
            // its previous value.
            osetup.Value = PublicFunctions.Iff<int>(setup.Value, 1, 0);
            otrigger.Value = trigger.Value;
            return 1.0;
        }
    }
}
