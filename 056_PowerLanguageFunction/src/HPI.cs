/*
 * Computes a smoothed price-change series weighted by volume and open interest. Each bar, the
 * midpoint change is scaled by onecent, by volume (tick counts on non-day resolutions, via
 * TrueVolume) and by the relative change in open interest, and is stored in VP. It is then blended
 * into the previous output using smfactor.
 */
using PowerLanguage;

namespace PowerLanguage.Function
{
    public class HPI : FunctionSeries<double>
    {
        private VariableSeries<double> HL2;
        private ISeries<double> volume;
        private VariableObject<double> VP;
        private double oneCentValue;
        private double smFactorValue;

        public HPI(CStudyControl ctx) : base(ctx)
        {
        }

        public HPI(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        public double onecent
        {
            get { return this.oneCentValue; }
            set { this.oneCentValue = value; }
        }

        public double smfactor
        {
            get { return this.smFactorValue; }
            set { this.smFactorValue = value; }
        }

        protected override void Create()
        {
            this.HL2 = new VariableSeries<double>(this);
            this.VP = new VariableObject<double>(this);
        }

        protected override void StartCalc()
        {
            this.volume = this.Bars.TrueVolume(); 
        }

        protected override double CalcBar()
        {
            this.HL2.Value = (Bars.High[0] + Bars.Low[0]) * 0.5;
            if (this.Bars.CurrentBar == 1)
            {
                // The first bar has no previous midpoint or open interest, so the series starts at
                // 0.
                return 0;
            }
            double a = this.Bars.OpenInt[0];
            double[] values = new double[1];
            values[0] = this.Bars.OpenInt[1];
            double first = PublicFunctions.Max(a, values);
            // Open interest of 1000 then 1100 gives first 1100 and first2 200, a ratio of about
            // 0.18.
            double first2 = 2 * System.Math.Abs((this.Bars.OpenInt[0] - this.Bars.OpenInt[1]));
            double second = this.HL2.Value - this.HL2[1];

            // Zero open interest gives VP 0; when the midpoint is unchanged, neither branch writes
            // VP.
            if (PublicFunctions.DoubleEquals(first, 0))
            {
                VP.Value = 0;
            }
            else
                if (PublicFunctions.DoubleGreater(second, 0))
                {
                    this.VP.Value = this.onecent * this.volume[0] * second * (1 + first2 / first);
                }
                else
                    if (PublicFunctions.DoubleLess(second, 0))
                    {
                        this.VP.Value = this.onecent * this.volume[0] * second * (1 - first2 / first);
                    }
            // This is exponential smoothing: a previous value of 50, a VP of 150 and an smfactor
            // of 0.1 give 50 + 0.1 × 100 = 60.
            return this[1] + this.smfactor * (this.VP.Value - this[1]);
        }
    }
}
