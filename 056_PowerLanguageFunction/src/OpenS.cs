/*
 * Returns the opening price of the session periodsago sessions back. It uses an OHLCPeriodsAgo
 * helper with session mode on. Setup happens once in StartCalc, and each bar calls the helper
 * before reading myReturnOpen.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class OpenS : FunctionSeries<double>
    {
        public OpenS(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public OpenS(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        #region properties
        private int _periodsago;
        public int periodsago
        {
          get { return _periodsago; }
          set { _periodsago = value; }
        }
        #endregion
        private OHLCPeriodsAgo myOHLCPeriodsAgoObj;
        private VariableObject<double> myReturnOpen;
        private VariableObject<double> myReturnHigh;
        private VariableObject<double> myReturnLow;
        private VariableObject<double> myReturnClose;

        protected override void Create()
        {
            myOHLCPeriodsAgoObj = new OHLCPeriodsAgo(this);
            myReturnOpen = new VariableObject<double>(this);
            myReturnHigh = new VariableObject<double>(this);
            myReturnLow = new VariableObject<double>(this);
            myReturnClose = new VariableObject<double>(this);

        }
        protected override void StartCalc()
        {
            // periodtype still matters here, because the helper's resolution check compares the
            // bar resolution with periodtype + 1.
            myOHLCPeriodsAgoObj.periodtype = EResolution.DAILY;
            // A new period now starts on the bar after one flagged as the last bar of its session,
            // not on a date change.
            myOHLCPeriodsAgoObj.UseSessionAsPeriod = true;
            myOHLCPeriodsAgoObj.periodsago = periodsago;
            myOHLCPeriodsAgoObj.operiodopen = myReturnOpen;
            myOHLCPeriodsAgoObj.operiodhigh = myReturnHigh;
            myOHLCPeriodsAgoObj.operiodlow = myReturnLow;
            myOHLCPeriodsAgoObj.operiodclose = myReturnClose;
        }
        protected override double CalcBar()
        {
            myOHLCPeriodsAgoObj.Call();
            // The open is -1 if the helper rejects periodsago above 50 or the resolution, or if
            // that slot is not yet filled.
            return myReturnOpen.Value;
        }
    }
}
