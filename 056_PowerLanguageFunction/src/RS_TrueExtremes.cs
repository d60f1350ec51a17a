/*
 * Over the numdays completed days before the newest ring-buffer slot, finds the highest true high,
 * the lowest true low and the average daily true range. It writes them to caller-owned variables
 * and always returns 1.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class RS_TrueExtremes : FunctionSimple<double>
    {
        public RS_TrueExtremes(CStudyControl ctx) : base(ctx)
        {
        }

        public RS_TrueExtremes(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        private int m_numdays;
        private IArraySeries2D<double> m_dataarray;
        private ISeries<int> m_index;
        private IVar<double> m_prevtrhighest;
        private IVar<double> m_prevtrlowest;
        private IVar<double> m_prevatr;
        public int numdays
        {
            get { return m_numdays; }
            set { m_numdays = value; }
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

        public IVar<double> oprevtrhighest
        {
            get { return m_prevtrhighest; }
            set { m_prevtrhighest = value; }
        }

        public IVar<double> oprevtrlowest
        {
            get { return m_prevtrlowest; }
            set { m_prevtrlowest = value; }
        }

        public IVar<double> oprevatr
        {
            get { return m_prevatr; }
            set { m_prevatr = value; }
        }

        protected override double CalcBar()
        {
            int arraySize = dataarray.Length2 + 1;
            oprevtrhighest.Value = 0.0;
            // With these start values, a true high at or below 0 never counts as the highest, and
            // a true low at or above 1,000,000 never counts as the lowest.
            oprevtrlowest.Value = 1000000.0;
            double rangeSum = 0.0;
            for (int day = 1; day <= numdays; day++)
            {
                // Day 1 is the most recently completed day, and the modulo wraps the ring at
                // Length2 + 1 slots.
                int slot = (index.Value + day) % arraySize;
                if (PublicFunctions.DoubleGreater(dataarray[0][7, slot], oprevtrhighest.Value) == true)
                {
                    oprevtrhighest.Value = dataarray[0][7, slot];
                }
                if (PublicFunctions.DoubleLess(dataarray[0][8, slot], oprevtrlowest.Value) == true)
                {
                    oprevtrlowest.Value = dataarray[0][8, slot];
                }
                // Each day's range is rebuilt from rows 7 and 8, which gives the same value
                // RS_DailyDataArray stores in row 9.
                rangeSum = rangeSum + (dataarray[0][7, slot] - dataarray[0][8, slot]);
            }
            // E.g. ranges of 2, 3 and 4 over three days give 9 / 3 = 3. With numdays 0 the loop is
            // skipped and 0.0 / 0 yields NaN.
            oprevatr.Value = rangeSum / numdays;
            return 1.0;
        }
    }
}
