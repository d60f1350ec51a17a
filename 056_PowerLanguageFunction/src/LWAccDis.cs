/*
 * Keeps a running accumulation/distribution total: each bar adds the distance of the close above
 * the true low on up closes, or below the true high on down closes.
 */
namespace PowerLanguage.Function
{
    public class LWAccDis : FunctionSeries<double>
    {
        public LWAccDis(CStudyControl ctx) : base(ctx)
        {
        }

        public LWAccDis(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        protected override double CalcBar()
        {
            double num = 0;
            if (PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Close[1]))
            {
                num = Bars.Close[0] - Bars.TrueLow(0);
            }
            else if (PublicFunctions.DoubleLess(Bars.Close[0], Bars.Close[1]))
            {
                num = Bars.Close[0] - Bars.TrueHigh(0);
            }
            // A close of 105 after 100 with a true low of 98 adds 7; an unchanged close adds 0.
            return (this[1] + num);
        }
    }
}
