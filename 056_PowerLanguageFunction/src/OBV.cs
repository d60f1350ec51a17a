/*
 * Keeps an on-balance volume total. Each bar adds EaseOfMovement.TrueVolume when the close rises,
 * subtracts it when the close falls, and carries the previous total when the closes are equal.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class OBV : FunctionSeries<double>
    {
        public OBV(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public OBV(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }
        private ISeries<double> myTrueVolume;

        protected override void StartCalc()
        {
          myTrueVolume = EaseOfMovement.TrueVolume(Bars);
        }

        protected override double CalcBar()
        {
          if(PublicFunctions.DoubleGreater(Bars.Close[0], Bars.Close[1]))
          {
            // this[1] is this function's own previous value, so the total builds up across bars.
            return this[1] + myTrueVolume[0];
          }
          else
          {
            if(PublicFunctions.DoubleLess(Bars.Close[0], Bars.Close[1]))
            {
              return this[1] - myTrueVolume[0];
            }
            else
            {
              return this[1];
            }
          }
 
        }
    }
}
