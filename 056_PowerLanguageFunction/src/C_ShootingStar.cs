/*
 * Returns 1 on a bar that forms a shooting star candlestick after a bullish bar, otherwise 0.
 * CalcBar computes the body top and body size as series and feeds the body into an XAverage of
 * `length` bars. It also averages the close as a trend filter, then tests the conditions in one
 * short-circuit chain. `factor` sets how long the upper shadow must be relative to the body.
 */
using PowerLanguage;
using PowerLanguage.Function;
namespace PowerLanguage.Function
{
	public class C_ShootingStar : FunctionSeries<int>
	{
		private XAverage m_avgClose;

		private XAverage m_avgBody;

		private VariableSeries<double> m_bodyTop;

		private VariableSeries<double> m_body;

		private VariableSeries<double> m_avgBodyValue;

		private int m_length;

		private double m_factor;

		public int length
		{
			get
			{
				return this.m_length;
			}
			set
			{
				this.m_length = value;
			}
		}

		public double factor
		{
			get
			{
				return this.m_factor;
			}
			set
			{
				this.m_factor = value;
			}
		}

		public C_ShootingStar(CStudyControl ctx) : base(ctx)
		{
		}

		public C_ShootingStar(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override void Create()
		{
			this.m_avgClose = new XAverage(this);
			this.m_avgBody = new XAverage(this);
			this.m_bodyTop = new VariableSeries<double>(this);
			this.m_body = new VariableSeries<double>(this);
			this.m_avgBodyValue = new VariableSeries<double>(this);
		}

		protected override void StartCalc()
		{
			this.m_avgClose.Price = base.Bars.Close;
			this.m_avgClose.Length = this.length;
			this.m_avgBody.Price = this.m_body;
			this.m_avgBody.Length = this.length;
		}

		protected override int CalcBar()
		{
			this.m_bodyTop.Value = PublicFunctions.Max(base.Bars.Close[0], new double[]
			{
				base.Bars.Open[0]
			});
			// Only the current bar's body bottom is needed, so it stays a local and is not kept as
			// a series.
			double value = PublicFunctions.Min(base.Bars.Close[0], new double[]
			{
				base.Bars.Open[0]
			});
			this.m_body.Value = this.m_bodyTop.Value - value;
			double value2 = this.m_avgClose[0];
			this.m_avgBodyValue.Value = this.m_avgBody[0];
			// Conditions: the close is above its average, and the prior bar is bullish with an
			// above-average body. The current body opens above the prior body top (a gap up) and
			// is small but not zero. The body top lies below the median price, and the lower
			// shadow is shorter than the body. The upper shadow exceeds `factor` × body; for
			// example, body 0.5 and factor 2 need an upper shadow above 1.0.
			if (base.Bars.CurrentBar > 1 && PublicFunctions.DoubleGreater(base.Bars.Close[0], value2) && PublicFunctions.DoubleGreater(base.Bars.Close[1], base.Bars.Open[1]) && PublicFunctions.DoubleGreater(this.m_body[1], this.m_avgBodyValue[1]) && PublicFunctions.DoubleGreater(value, this.m_bodyTop[1]) && PublicFunctions.DoubleLess(this.m_body.Value, this.m_avgBodyValue.Value) && PublicFunctions.DoubleGreater(this.m_body.Value, 0.0) && PublicFunctions.DoubleLess(this.m_bodyTop.Value, _MedianPrice.MedianPrice(base.Bars, 0)) && PublicFunctions.DoubleLess(value - base.Bars.Low[0], this.m_body.Value) && PublicFunctions.DoubleGreater(base.Bars.High[0] - this.m_bodyTop.Value, this.factor * this.m_body.Value))
			{
				return 1;
			}
			return 0;
		}
	}
}
