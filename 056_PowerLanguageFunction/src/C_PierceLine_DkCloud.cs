/*
 * Detects the two-bar piercing line and dark cloud cover candlestick patterns and reports each as
 * 0 or 1 in a caller-supplied variable. The return value is always 1.0. Each bar, it computes the
 * body top, bottom, size and midpoint as series. It keeps two XAverages over `length` bars: one of
 * the close, used as a trend filter, and one of the body size, which is copied into a series for
 * comparison with the prior bar. Both outputs are reset to 0 each bar, and at most one of them is
 * set to 1. The output variables must be assigned before calculation starts.
 */
using PowerLanguage;
using PowerLanguage.Function;
namespace PowerLanguage.Function
{
	public class C_PierceLine_DkCloud : FunctionSeries<double>
	{
		private XAverage m_avgClose;

		private XAverage m_avgBody;

		private VariableSeries<double> m_bodyTop;

		private VariableSeries<double> m_bodyBottom;

		private VariableSeries<double> m_body;

		private VariableSeries<double> m_bodyMid;

		private VariableSeries<double> m_avgBodyValue;

		private int m_length;

		private IVar<int> m_piercingLine;

		private IVar<int> m_darkCloud;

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

		public IVar<int> opiercingline
		{
			get
			{
				return this.m_piercingLine;
			}
			set
			{
				this.m_piercingLine = value;
			}
		}

		public IVar<int> odarkcloud
		{
			get
			{
				return this.m_darkCloud;
			}
			set
			{
				this.m_darkCloud = value;
			}
		}

		public C_PierceLine_DkCloud(CStudyControl ctx) : base(ctx)
		{
		}

		public C_PierceLine_DkCloud(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override void Create()
		{
			this.m_avgClose = new XAverage(this);
			this.m_avgBody = new XAverage(this);
			this.m_bodyTop = new VariableSeries<double>(this);
			this.m_bodyBottom = new VariableSeries<double>(this);
			this.m_body = new VariableSeries<double>(this);
			this.m_bodyMid = new VariableSeries<double>(this);
			this.m_avgBodyValue = new VariableSeries<double>(this);
		}

		protected override void StartCalc()
		{
			this.m_avgClose.Price = base.Bars.Close;
			this.m_avgClose.Length = this.length;
			// The body average reads `m_body`, so the body must be written before `m_avgBody[0]`
			// is read in CalcBar.
			this.m_avgBody.Price = this.m_body;
			this.m_avgBody.Length = this.length;
		}

		protected override double CalcBar()
		{
			this.m_bodyTop.Value = PublicFunctions.Max(base.Bars.Close[0], new double[]
			{
				base.Bars.Open[0]
			});
			this.m_bodyBottom.Value = PublicFunctions.Min(base.Bars.Close[0], new double[]
			{
				base.Bars.Open[0]
			});
			this.m_body.Value = this.m_bodyTop.Value - this.m_bodyBottom.Value;
			// For example, open 10 and close 12 give bottom 10, body 2 and midpoint 11.
			this.m_bodyMid.Value = this.m_bodyBottom.Value + this.m_body.Value * 0.5;
			// The close average is the trend filter: a close below it counts as a downtrend, and a
			// close above it as an uptrend.
			double value = this.m_avgClose[0];
			this.m_avgBodyValue.Value = this.m_avgBody[0];
			this.opiercingline.Value = 0;
			this.odarkcloud.Value = 0;
			// Both patterns use bar 1 ago, so the test is skipped on the first two bars.
			if (base.Bars.CurrentBar > 1)
			{
				// Piercing line conditions: the close is below its average, and the prior bar is
				// bearish. The prior body is above average and larger than each of its shadows.
				// The current bar opens below the prior low, then closes inside the prior body
				// above its midpoint.
				if (PublicFunctions.DoubleLess(base.Bars.Close[0], value) && PublicFunctions.DoubleLess(base.Bars.Close[1], base.Bars.Open[1]) && PublicFunctions.DoubleGreater(this.m_body[1], this.m_avgBodyValue[1]) && PublicFunctions.DoubleGreater(this.m_body[1], base.Bars.High[1] - this.m_bodyTop[1]) && PublicFunctions.DoubleGreater(this.m_body[1], this.m_bodyBottom[1] - base.Bars.Low[1]) && PublicFunctions.DoubleLess(base.Bars.Open[0], base.Bars.Low[1]) && PublicFunctions.DoubleLess(base.Bars.Close[0], this.m_bodyTop[1]) && PublicFunctions.DoubleGreater(base.Bars.Close[0], this.m_bodyMid[1]))
				{
					this.opiercingline.Value = 1;
				}
				else
				{
					// Dark cloud cover mirrors the piercing line: an uptrend and a large bullish
					// prior bar. The current bar opens above the prior high and closes inside the
					// prior body, below its midpoint.
					if (PublicFunctions.DoubleGreater(base.Bars.Close[0], value) && PublicFunctions.DoubleGreater(base.Bars.Close[1], base.Bars.Open[1]) && PublicFunctions.DoubleGreater(this.m_body[1], this.m_avgBodyValue[1]) && PublicFunctions.DoubleGreater(this.m_body[1], base.Bars.High[1] - this.m_bodyTop[1]) && PublicFunctions.DoubleGreater(this.m_body[1], this.m_bodyBottom[1] - base.Bars.Low[1]) && PublicFunctions.DoubleGreater(base.Bars.Open[0], base.Bars.High[1]) && PublicFunctions.DoubleGreater(base.Bars.Close[0], this.m_bodyBottom[1]) && PublicFunctions.DoubleLess(base.Bars.Close[0], this.m_bodyMid[1]))
					{
						this.odarkcloud.Value = 1;
					}
				}
			}
			// The result is a constant; the pattern signal is in the output variables.
			return 1.0;
		}
	}
}
