/*
 * Tracks a parabolic stop-and-reverse. Each bar it widens the run's extremes, tests whether price
 * crossed the stop, and then either reverses or moves the stop toward the extreme by the factor in
 * myswitch. Results go out through the caller's IVar properties: oparcl is this bar's stop and
 * oparop the next bar's. oposition is 1 for long or -1 for short, and otransition is 1 or -1 on a
 * reversal bar and 0 otherwise.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class ParabolicSAR : FunctionSeries<double>
    {
        public ParabolicSAR(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public ParabolicSAR(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }
        #region properties
        private double _afstep;
        public double afstep
        {
          get { return _afstep; }
          set { _afstep = value; }
        }

        private double _aflimit;
        public double aflimit
        {
          get { return _aflimit; }
          set { _aflimit = value; }
        }

        private IVar<double> _oparcl;
        public IVar<double> oparcl
        {
          get { return _oparcl; }
          set { _oparcl = value; }
        }

        private IVar<double> _oparop;
        public IVar<double> oparop
        {
          get { return _oparop; }
          set { _oparop = value; }
        }

        private IVar<int> _oposition;
        public IVar<int> oposition
        {
          get { return _oposition; }
          set { _oposition = value; }
        }

        private IVar<int> _otransition;
        public IVar<int> otransition
        {
          get { return _otransition; }
          set { _otransition = value; }
        }



        #endregion

        private VariableSeries<double> myRetrace;
        private VariableSeries<double> mySpare;
        private VariableObject<double> myswitch;

        protected override void Create()
        {
            myRetrace = new VariableSeries<double>(this);
            mySpare = new VariableSeries<double>(this);
            myswitch = new VariableObject<double>(this);
        }
        protected override double CalcBar()
        {
          // Bar 1 starts short with the stop at the bar's high. The short-side High >= oparop test
          // therefore holds at once, and the run turns long on the first bar.
          if(Bars.CurrentBar == 1)
          {
            oparop.Value = Bars.High[0];
            oposition.Value = -1;
            myRetrace.Value = Bars.High[0];
            mySpare.Value = Bars.Low[0];
          }
          // Cleared every bar, so a reversal flag lasts only for the bar where it happens.
          otransition.Value = 0;
          // myRetrace keeps the highest high and mySpare the lowest low. They are widened before
          // the switch test, so a reversal uses this bar's extreme.
          if(PublicFunctions.DoubleGreater(Bars.High[0], myRetrace.Value))
          {
            myRetrace.Value = Bars.High[0];
          }
          if(PublicFunctions.DoubleLess(Bars.Low[0], mySpare.Value))
          {
            mySpare.Value = Bars.Low[0];
          }

          if(oposition.Value == 1) //Long position
          {
//Long - test for a switch

            if(PublicFunctions.DoubleLessEquals(Bars.Low[0], oparop.Value))
            {
              oposition.Value = -1;
              otransition.Value = -1;
              // The new short stop starts at the highest high of the finished long run. Both
              // extremes then restart from this bar, and the factor resets to afstep.
              oparcl.Value = myRetrace.Value;
              myRetrace.Value = Bars.High[0];
              mySpare.Value = Bars.Low[0];
              myswitch.Value = afstep;
              oparop.Value = oparcl.Value + myswitch.Value * (mySpare.Value - oparcl.Value);

              // A fresh short stop may not sit below this bar's high or the previous bar's high.
              if(PublicFunctions.DoubleLess(oparop.Value, Bars.High[0]))
              {
                oparop.Value = Bars.High[0];

              }
              if(PublicFunctions.DoubleLess(oparop.Value, Bars.High[1]))
              {
                oparop.Value = Bars.High[1];
              }
            }
            else
            {
//Long and staying long
              oparcl.Value = oparop.Value;
              // Staying long, last bar's oparop has just become oparcl. The factor grows by afstep
              // only when a new high is made, capped by aflimit. Example with afstep 0.02 and
              // aflimit 0.2: 0.18 becomes 0.2 and then stays there.
              if(PublicFunctions.DoubleGreater(myRetrace.Value, myRetrace[1])
                && PublicFunctions.DoubleLess(myswitch.Value, aflimit))
              {
                myswitch.Value = PublicFunctions.Min(myswitch.Value + afstep, aflimit);
              }
              // Example: a stop of 100, a highest high of 110 and a factor of 0.04 give 100.4. A
              // low of 100.2 on this bar or the previous one pulls it down to 100.2.
              oparop.Value = oparcl.Value + myswitch.Value * (myRetrace.Value - oparcl.Value);

              if(PublicFunctions.DoubleGreater(oparop.Value, Bars.Low[0]))
              {
                oparop.Value = Bars.Low[0];

              }
              if(PublicFunctions.DoubleGreater(oparop.Value, Bars.Low[1]))
              {
                oparop.Value = Bars.Low[1];
              }
            }
           
          }
          else
          //Short
          {

//Short - test for a switch
            if(PublicFunctions.DoubleGreaterEquals(Bars.High[0], oparop.Value))
            {
              oposition.Value = 1;
              otransition.Value = 1;
              // This mirrors the long-side switch: the new long stop starts at the lowest low of
              // the finished short run.
              oparcl.Value = mySpare.Value;
              myRetrace.Value = Bars.High[0];
              mySpare.Value = Bars.Low[0];
              myswitch.Value = afstep;
              oparop.Value = oparcl.Value + myswitch.Value * (myRetrace.Value - oparcl.Value);

              if(PublicFunctions.DoubleGreater(oparop.Value, Bars.Low[0]))
              {
                oparop.Value = Bars.Low[0];

              }
              if(PublicFunctions.DoubleGreater(oparop.Value, Bars.Low[1]))
              {
                oparop.Value = Bars.Low[1];
              }
            }
            else
            {
//Short and staying short
              oparcl.Value = oparop.Value;
              // In a short run, the factor steps up only when a new low is made.
              if(PublicFunctions.DoubleLess(mySpare.Value, mySpare[1])
                && PublicFunctions.DoubleLess(myswitch.Value, aflimit))
              {
                myswitch.Value = PublicFunctions.Min(myswitch.Value + afstep, aflimit);
              }
              oparop.Value = oparcl.Value + myswitch.Value * (mySpare.Value - oparcl.Value);

              if(PublicFunctions.DoubleLess(oparop.Value, Bars.High[0]))
              {
                oparop.Value = Bars.High[0];

              }
              if(PublicFunctions.DoubleLess(oparop.Value, Bars.High[1]))
              {
                oparop.Value = Bars.High[1];
              }
            }

          }



          
          // The return value carries no data; callers read the IVar outputs.
          return 1;
        }
    }
}
