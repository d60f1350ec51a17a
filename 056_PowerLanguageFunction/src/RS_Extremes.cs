/*
 * Scans the numdays completed days before the newest slot of the daily ring buffer for the highest
 * high and the lowest low. It reports each value and how many days back it occurred through four
 * caller-owned variables, and always returns 1.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class RS_Extremes : FunctionSimple<double>
    {
        public RS_Extremes(CStudyControl ctx) : base(ctx)
        {
        }

        public RS_Extremes(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        private int m_numdays;
        private IArraySeries2D<double> m_dataarray;
        private ISeries<int> m_index;
        private IVar<double> m_prevhighest;
        private IVar<double> m_prevhighestday;
        private IVar<double> m_prevlowest;
        private IVar<double> m_prevlowestday;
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

        public IVar<double> oprevhighest
        {
            get { return m_prevhighest; }
            set { m_prevhighest = value; }
        }

        public IVar<double> oprevhighestday
        {
            get { return m_prevhighestday; }
            set { m_prevhighestday = value; }
        }

        public IVar<double> oprevlowest
        {
            get { return m_prevlowest; }
            set { m_prevlowest = value; }
        }

        public IVar<double> oprevlowestday
        {
            get { return m_prevlowestday; }
            set { m_prevlowestday = value; }
        }

        protected override double CalcBar()
        {
            // With these start values, only a high above 0 or a low below 1,000,000 can register.
            // If no day passes a test, the matching day variable keeps its earlier value.
            oprevhighest.Value = 0.0;
            oprevlowest.Value = 1000000.0;
            int arraySize = dataarray.Length2 + 1;
            // Day 1 is the most recently completed day, because the current day sits at index.
            for (int day = 1; day <= numdays; day++)
            {
                // The modulo by Length2 + 1 wraps around the ring; e.g. index 19 with 21 slots
                // reads slots 20, 0 and 1 for days 1 to 3.
                int slot = (index.Value + day) % arraySize;
                // The comparison is strict, so on a tie the more recent day is kept.
                if (PublicFunctions.DoubleGreater(dataarray[0][2, slot], oprevhighest.Value) == true)
                {
                    oprevhighest.Value = dataarray[0][2, slot];
                    oprevhighestday.Value = day;
                }
                if (PublicFunctions.DoubleLess(dataarray[0][3, slot], oprevlowest.Value) == true)
                {
                    oprevlowest.Value = dataarray[0][3, slot];
                    oprevlowestday.Value = day;
                }
            }
            return 1.0;
        }
    }
}
