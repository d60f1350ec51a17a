/*
 * Returns the Chaikin-style oscillator: a short XAverage minus a long XAverage of the
 * accumulation/distribution line. The caller supplies the volume series through `anyvol`.
 * StartCalc points both averages at one shared series. CalcBar fills that series each bar from the
 * AccumulationDistribution helper before reading either average.
 */
using PowerLanguage;
namespace PowerLanguage.Function
{
	public class ChaikinOsc : FunctionSeries<double>
	{
		private PowerLanguage.Function.AccumulationDistribution m_accDist;

		private PowerLanguage.Function.XAverage m_shortAvg;

		private PowerLanguage.Function.XAverage m_longAvg;

		private VariableSeries<double> m_accDistValue;

		private ISeries<double> m_anyVol;

		private int m_shortLength;

		private int m_longLength;

		public ISeries<double> anyvol
		{
			get
			{
				return this.m_anyVol;
			}
			set
			{
				this.m_anyVol = value;
			}
		}

		public int shortlength
		{
			get
			{
				return this.m_shortLength;
			}
			set
			{
				this.m_shortLength = value;
			}
		}

		public int longlength
		{
			get
			{
				return this.m_longLength;
			}
			set
			{
				this.m_longLength = value;
			}
		}

		public ChaikinOsc(CStudyControl ctx) : base(ctx)
		{
		}

		public ChaikinOsc(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override void Create()
		{
			this.m_accDist = new PowerLanguage.Function.AccumulationDistribution(this);
			this.m_shortAvg = new PowerLanguage.Function.XAverage(this);
			this.m_longAvg = new PowerLanguage.Function.XAverage(this);
			this.m_accDistValue = new VariableSeries<double>(this);
		}

		protected override void StartCalc()
		{
			// The volume series has to be set here, before the first bar, because the helper is
			// configured only once.
			this.m_accDist.AnyVolume = this.anyvol;
			this.m_shortAvg.Price = this.m_accDistValue;
			this.m_shortAvg.Length = this.shortlength;
			this.m_longAvg.Price = this.m_accDistValue;
			this.m_longAvg.Length = this.longlength;
		}

		protected override double CalcBar()
		{
			// The current value must be written first; both averages read this series when indexed
			// below.
			this.m_accDistValue.Value = this.m_accDist[0];
			// A positive result means the short average is above the long one. For example, 1200 −
			// 1000 gives 200.
			return this.m_shortAvg[0] - this.m_longAvg[0];
		}
	}
}
