/*
 * Returns the close of the daily period `periodsago` periods back, using an OHLCPeriodsAgo helper
 * set to day resolution. StartCalc hands the helper four output objects for open, high, low and
 * close. Each bar, CalcBar calls the helper so that it fills these objects, then returns only the
 * close.
 */
using PowerLanguage;
namespace PowerLanguage.Function
{
	public class CloseD : FunctionSeries<double>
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

		public CloseD(CStudyControl ctx) : base(ctx)
		{
		}

		public CloseD(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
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
			this.m_ohlc.periodsago = this.periodsago;
			// The open, high and low objects are not read here, but the helper is given an object
			// for every output.
			this.m_ohlc.operiodopen = this.m_open;
			this.m_ohlc.operiodhigh = this.m_high;
			this.m_ohlc.operiodlow = this.m_low;
			this.m_ohlc.operiodclose = this.m_close;
		}

		protected override double CalcBar()
		{
			// The close object is refreshed only by this call, so the call must come before it is
			// read.
			this.m_ohlc.Call();
			return this.m_close.Value;
		}
	}
}
