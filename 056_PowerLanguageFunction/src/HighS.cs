/*
 * Returns the session high from periodsago sessions back. The OHLCPeriodsAgo helper is set to
 * daily periods but told to treat each trading session as the period. It fills four holders owned
 * here, and only the high is returned.
 */
namespace PowerLanguage.Function
{
	public class HighS : FunctionSeries<double>
	{
		private OHLCPeriodsAgo fnOHLCPeriodsAgo1;
		private VariableObject<double> vOpen;
		private VariableObject<double> vHigh;
		private VariableObject<double> vLow;
		private VariableObject<double> vClose;
		private int periodsAgoValue;

		public HighS(CStudyControl ctx) : base(ctx)
		{
		}

		public HighS(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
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
			// This flag is the only setting that differs from HighD.
			this.fnOHLCPeriodsAgo1.UseSessionAsPeriod = true;
			this.fnOHLCPeriodsAgo1.periodsago = this.periodsago;
			this.fnOHLCPeriodsAgo1.operiodopen = this.vOpen;
			this.fnOHLCPeriodsAgo1.operiodhigh = this.vHigh;
			this.fnOHLCPeriodsAgo1.operiodlow = this.vLow;
			this.fnOHLCPeriodsAgo1.operiodclose = this.vClose;
		}

		protected override double CalcBar()
		{
			// Call refreshes the holders, so it must precede the read of vHigh.
			this.fnOHLCPeriodsAgo1.Call();
			return this.vHigh.Value;
		}
	}
}
