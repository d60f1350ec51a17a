/*
 * Signals a move out of a consolidation, returning 1 for up, 2 for down and 0 otherwise. It
 * combines the true-range highest, lowest and average, read as input series, with values from the
 * daily ring buffer: yesterday's true range, yesterday's close and the open from numdays back.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class RS_PriceExtension : FunctionSimple<int>
    {
        public RS_PriceExtension(CStudyControl ctx) : base(ctx)
        {
        }

        public RS_PriceExtension(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        private int m_numdays;
        private double m_minconsolindex;
        private double m_finalrangefactor;
        private ISeries<double> m_prevtrhighest;
        private ISeries<double> m_prevtrlowest;
        private ISeries<double> m_prevatr;
        private IArraySeries2D<double> m_dataarray;
        private ISeries<int> m_index;
        public int numdays
        {
            get { return m_numdays; }
            set { m_numdays = value; }
        }

        public double minconsolindex
        {
            get { return m_minconsolindex; }
            set { m_minconsolindex = value; }
        }

        public double finalrangefactor
        {
            get { return m_finalrangefactor; }
            set { m_finalrangefactor = value; }
        }

        public ISeries<double> prevtrhighest
        {
            get { return m_prevtrhighest; }
            set { m_prevtrhighest = value; }
        }

        public ISeries<double> prevtrlowest
        {
            get { return m_prevtrlowest; }
            set { m_prevtrlowest = value; }
        }

        public ISeries<double> prevatr
        {
            get { return m_prevatr; }
            set { m_prevatr = value; }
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

        protected override int CalcBar()
        {
            double consolIndex;
            // The consolidation index is the true-range span over the average true range; e.g. 110
            // - 100 with an ATR of 2 gives 5. When the ATR is zero or less, the index is set one
            // below the minimum so the test below fails.
            if (prevatr.Value > 0.0)
            {
                consolIndex = (prevtrhighest.Value - prevtrlowest.Value) / prevatr.Value;
            }
            else
            {
                consolIndex = minconsolindex - 1.0;
            }
            int arraySize = dataarray.Length2 + 1;
            // The slot after index is yesterday, the most recently completed day.
            int prevSlot = (index.Value + 1) % arraySize;
            // Both tests must pass: the index must be at least minconsolindex, and yesterday's
            // true range must exceed ATR times finalrangefactor. With ATR 2 and a factor of 1.5,
            // yesterday's range must be above 3.
            if (PublicFunctions.DoubleGreaterEquals(consolIndex, minconsolindex) == true && PublicFunctions.DoubleGreater(dataarray[0][9, prevSlot], prevatr.Value * finalrangefactor) == true)
            {
                // Yesterday's close minus the open of the day numdays back; e.g. 108 - 102 = 6
                // returns 1. A move of exactly zero falls through to 0.
                double move = dataarray[0][4, prevSlot] - dataarray[0][1, (index.Value + numdays) % arraySize];
                if (move > 0.0)
                {
                    return 1;
                }
                if (move < 0.0)
                {
                    return 2;
                }
            }
            return 0;
        }
    }
}
