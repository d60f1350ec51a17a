/*
 * Returns the close from `periodsago` periods back, using an OHLCPeriodsAgo helper at day
 * resolution with UseSessionAsPeriod enabled. StartCalc gives the helper four output objects.
 * CalcBar calls the helper each bar so that it fills them, then returns the close.
 */
using PowerLanguage;
namespace PowerLanguage.Function
{
	public class CloseS : FunctionSeries<double>
	{
		private PowerLanguage.Function.OHLCPeriodsAgo m_ohlc;

		private VariableObject<double> m_open;

		private VariableObject<double> m_high;

		private VariableObject<double> m_low;

		private VariableObject<double> m_close;

		private int m_periodsAgo;

		public int periodsago
		{
			get
			{
				return this.m_periodsAgo;
			}
			set
			{
				this.m_periodsAgo = value;
			}
		}

		public CloseS(CStudyControl ctx) : base(ctx)
		{
		}

		public CloseS(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override void Create()
		{
			this.m_ohlc = new PowerLanguage.Function.OHLCPeriodsAgo(this);
			this.m_open = new VariableObject<double>(this);
			this.m_high = new VariableObject<double>(this);
			this.m_low = new VariableObject<double>(this);
			this.m_close = new VariableObject<double>(this);
		}

		protected override void StartCalc()
		{
			this.m_ohlc.periodtype = EResolution.Day;
			// This setting is the only one that differs from CloseD; it makes the helper treat a
			// session as the period.
			this.m_ohlc.UseSessionAsPeriod = true;
			this.m_ohlc.periodsago = this.periodsago;
			this.m_ohlc.operiodopen = this.m_open;
			this.m_ohlc.operiodhigh = this.m_high;
			this.m_ohlc.operiodlow = this.m_low;
			this.m_ohlc.operiodclose = this.m_close;
		}

		protected override double CalcBar()
		{
			// Calling the helper updates the close object, so the call must precede the read.
			this.m_ohlc.Call();
			return this.m_close.Value;
		}
	}
}
