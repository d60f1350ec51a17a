/*
 * Builds a per-bar running sum of a ratio: a smoothed bar range divided by a second smoothing of
 * that smoothed range. StartCalc gives both averages the same length. CalcBar fills each helper's
 * input series before it reads that helper.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class MassIndex : FunctionSeries<double>
    {
        public MassIndex(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public MassIndex(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }
        #region properties
        private int _smoothinglength;
        public int smoothinglength
        {
          get { return _smoothinglength; }
          set { _smoothinglength = value; }
        }

        private int _summationlength;
        public int summationlength
        {
          get { return _summationlength; }
          set { _summationlength = value; }
        }

        #endregion

        private XAverage myRXAvgObj;
        private XAverage myIXAvgObj;
        private Cum myCumObj;
        private VariableSeries<double> myMassIndexCalcs;
        private VariableSeries<double> myPriceRange;

        protected override void Create()      
        {
            myRXAvgObj = new XAverage(this);
            myIXAvgObj = new XAverage(this);
            myCumObj = new Cum(this);
            myMassIndexCalcs = new VariableSeries<double>(this);
            myPriceRange = new VariableSeries<double>(this);
        }
        protected override void StartCalc()
        {
            myRXAvgObj.Price = _Range.RangeSeries(Bars);
            myRXAvgObj.Length = smoothinglength;

            myIXAvgObj.Price = myMassIndexCalcs;
            myIXAvgObj.Length = smoothinglength;

            myCumObj.price = myPriceRange;
        }
        protected override double CalcBar()
        {
          // This is stored before myIXAvgObj[0] is read, because that average takes this series as
          // its input.
          myMassIndexCalcs.Value = myRXAvgObj[0];

				  double myIXAvgresults = myIXAvgObj[0];
				  if(PublicFunctions.DoubleGreater(myIXAvgresults, 0))
				  {
					  myPriceRange.Value = myMassIndexCalcs.Value / myIXAvgresults;
				  }
				  else
				  {
					  myPriceRange.Value = 0;
				  }

				  // Example with summationlength 25: on bar 10 this gives 15, so the result is the
				  // cumulative sum of 10 ratios plus 15, each unseen bar counting as 1. From bar
				  // 26 the else branch runs.
				  int myBarsRemaining = summationlength - Bars.CurrentBar;
				  if(myBarsRemaining >= 0)
				  {
					  return myCumObj[0] + myBarsRemaining;
				  }
				  else
				  {
					  // Adds this bar's ratio and drops the one summationlength bars back, so the
					  // result covers the last summationlength ratios.
					  return this[1] + myPriceRange.Value - myPriceRange[summationlength];
				  }

        }
    }
}
