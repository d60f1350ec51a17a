/*
 * Returns the daily high from periodsago days back through an OHLCPeriodsAgo helper set to daily
 * periods. The helper writes open, high, low and close into four holders owned here; only the high
 * is returned.
 */
namespace PowerLanguage.Function
{
	public class HighD : FunctionSeries<double>
	{
		private OHLCPeriodsAgo fnOHLCPeriodsAgo1;
		private VariableObject<double> vOpen;
		private VariableObject<double> vHigh;
		private VariableObject<double> vLow;
		private VariableObject<double> vClose;
		private int periodsAgoValue;

		public HighD(CStudyControl ctx) : base(ctx)
		{
		}

		public HighD(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		public int periodsago
		{
			get { return this.periodsAgoValue; }
			set { this.periodsAgoValue = value; }
		}

		protected override void Create()
		{
			this.fnOHLCPeriodsAgo1 = new OHLCPeriodsAgo(this);
			this.vOpen = new VariableObject<double>(this);
			this.vHigh = new VariableObject<double>(this);
			this.vLow = new VariableObject<double>(this);
			this.vClose = new VariableObject<double>(this);
		}

		protected override void StartCalc()
		{
			this.fnOHLCPeriodsAgo1.periodtype = EResolution.Day;
			// periodsago is copied once here, so it must be set before calculation starts.
			this.fnOHLCPeriodsAgo1.periodsago = this.periodsago;
			this.fnOHLCPeriodsAgo1.operiodopen = this.vOpen;
			this.fnOHLCPeriodsAgo1.operiodhigh = this.vHigh;
			this.fnOHLCPeriodsAgo1.operiodlow = this.vLow;
			this.fnOHLCPeriodsAgo1.operiodclose = this.vClose;
		}

		protected override double CalcBar()
		{
			// Call must run before vHigh is read, so that the holder reflects the current bar.
			this.fnOHLCPeriodsAgo1.Call();
			return this.vHigh.Value;
		}
	}
}
