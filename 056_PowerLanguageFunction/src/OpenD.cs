/*
 * Returns the opening price of the day periodsago days back. It drives an OHLCPeriodsAgo helper
 * whose four output variables this class owns. StartCalc configures the helper once, and CalcBar
 * calls it before reading myReturnOpen.
 */
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
    public class OpenD : FunctionSeries<double>
    {
        public OpenD(PowerLanguage.CStudyControl ctx) : base(ctx)
        {
        }

        public OpenD(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream)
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
            // UseSessionAsPeriod stays false from the helper's constructor, so a new day starts
            // when the bar's calendar date changes.
            myOHLCPeriodsAgoObj.periodtype = EResolution.DAILY;
            myOHLCPeriodsAgoObj.periodsago = periodsago;
            myOHLCPeriodsAgoObj.operiodopen = myReturnOpen;
            myOHLCPeriodsAgoObj.operiodhigh = myReturnHigh;
            myOHLCPeriodsAgoObj.operiodlow = myReturnLow;
            myOHLCPeriodsAgoObj.operiodclose = myReturnClose;
        }
        protected override double CalcBar()
        {
            // Call fills all four variables for this bar, and only the open is returned. The open
            // is -1 if the helper rejects periodsago above 50 or the resolution, or if that slot
            // is not yet filled.
            myOHLCPeriodsAgoObj.Call();
            return myReturnOpen.Value;
        }
    }
}
