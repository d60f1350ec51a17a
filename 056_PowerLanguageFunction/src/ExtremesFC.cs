/*
 * Tracks the highest (hilo 1) or lowest (hilo -1) value of price over the last length bars. It
 * writes that value and its bars-ago index into caller-supplied outputs, which must be assigned
 * along with price, length and hilo before calculation starts. extremeVal and extremeBarRaw carry
 * over between bars, so the window is rescanned in full only on the first bar or when the stored
 * extreme ages out.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class ExtremesFC : FunctionSeries<double>
    {
        private VariableObject<double> extremeVal;
        private VariableObject<int> extremeBarRaw;
        private ISeries<double> priceSeries;
        private int lengthValue;
        private int hiloValue;
        private IVar<double> oextremeval1;
        private IVar<int> oextremebarraw1;

        public ExtremesFC(CStudyControl ctx) : base(ctx)
        {
        }

        public ExtremesFC(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        public ISeries<double> price
        {
            get { return this.priceSeries; }
            set { this.priceSeries = value; }
        }

        public int length
        {
            get { return this.lengthValue; }
            set { this.lengthValue = value; }
        }

        public int hilo
        {
            get { return this.hiloValue; }
            set { this.hiloValue = value; }
        }

        public IVar<double> oextremeval
        {
            get { return this.oextremeval1; }
            set { this.oextremeval1 = value; }
        }

        public IVar<int> oextremebarraw
        {
            get { return this.oextremebarraw1; }
            set { this.oextremebarraw1 = value; }
        }

        protected override void Create()
        {
            this.extremeVal = new VariableObject<double>(this);
            this.extremeBarRaw = new VariableObject<int>(this);
        }

        protected override void StartCalc()
        {
            // With this start value, the first bar's increment reaches length and forces a full
            // scan.
            this.extremeBarRaw.DefaultValue = this.length - 1;
        }

        protected override double CalcBar()
        {
            // A rescan is considered on bar 1, or when the new price fails to beat the stored
            // extreme; otherwise the current bar becomes the extreme. A hilo other than 1 or -1
            // takes that else branch on every later bar.
            if (Bars.CurrentBar == 1 || (hilo == 1 && PublicFunctions.DoubleLess(price.Value, extremeVal.Value) || hilo == -1 && PublicFunctions.DoubleGreater(price.Value, this.extremeVal.Value)))
            {
                this.extremeBarRaw.Value += 1;
                if (this.extremeBarRaw.Value >= this.length)
                {
                    this.extremeVal.Value = this.price.Value;
                    this.extremeBarRaw.Value = 0;
                    // Strict comparison keeps the most recent bar on ties. For example, with
                    // length 3, hilo 1, a stored 10 aged 2 and a new price of 8, the age reaches
                    // 3, so price[0..2] are rescanned.
                    for (int i = 1; i < this.length; ++i)
                    {
                        if (hilo == 1 && PublicFunctions.DoubleGreater(this.price[i], this.extremeVal.Value) || hilo == -1 && PublicFunctions.DoubleLess(this.price[i], this.extremeVal.Value))
                        {
                            this.extremeVal.Value = this.price[i];
                            this.extremeBarRaw.Value = i;
                        }
                    }
                }
            }
            else
            {
                this.extremeVal.Value = this.price.Value;
                this.extremeBarRaw.Value = 0;
            }
            this.oextremeval.Value = this.extremeVal.Value;
            this.oextremebarraw.Value = this.extremeBarRaw.Value;
            // Results travel through the outputs; the return value is always 1.
            return 1;
        }
    }
}
