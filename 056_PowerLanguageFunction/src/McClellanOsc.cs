/*
 * Returns a fast exponential average of advancing minus declining issues, minus a slow one. Both
 * averages read myIssuesMinusVariable, which CalcBar fills before reading either, so both include
 * the current bar.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class McClellanOsc : FunctionSeries<double>
    {
        public McClellanOsc(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public McClellanOsc(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        #region properties
        private ISeries<double> _advissues;
        public ISeries<double> advissues
        {
          get { return _advissues; }
          set { _advissues = value; }
        }
        private ISeries<double> _decissues;
        public ISeries<double> decissues
        {
          get { return _decissues; }
          set { _decissues = value; }
        }

        private int _fastlength;
        public int fastlength
        {
          get { return _fastlength; }
          set { _fastlength = value; }
        }

        private int _slowlength;
        public int slowlength
        {
          get { return _slowlength; }
          set { _slowlength = value; }
        }

        #endregion

        private XAverage myFastXAvgObj;
        private XAverage mySlowXAvgObj;
        private VariableSeries<double> myIssuesMinusVariable;


        protected override void Create()
        {
          myFastXAvgObj = new XAverage(this);
          mySlowXAvgObj = new XAverage(this);
          myIssuesMinusVariable = new VariableSeries<double>(this);
        }

        protected override void StartCalc()
        {
          // Both averages share one input series, and only their lengths differ.
          myFastXAvgObj.Price = myIssuesMinusVariable;
          myFastXAvgObj.Length = fastlength;

          mySlowXAvgObj.Price = myIssuesMinusVariable;
          mySlowXAvgObj.Length = slowlength;
        }

        protected override double CalcBar()
        {
          // Example: 1200 advancing and 800 declining issues store 400. The result is the fast
          // average of these values minus the slow one, so it is positive while the fast average
          // is higher.
          myIssuesMinusVariable.Value = advissues.Value - decissues.Value;
          return myFastXAvgObj[0] - mySlowXAvgObj[0];
        }
    }
}
