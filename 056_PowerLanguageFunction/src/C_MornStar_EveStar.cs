/*
 * Detects the three-bar morning star and evening star candlestick patterns and reports them
 * through two caller-supplied integer variables. The return value is always 1.0. Each bar, it
 * records the body top, body bottom and body size in series. It feeds the body size into an
 * XAverage of `length` bars and stores that average in its own series, so earlier bars can be
 * compared. Both outputs are reset to 0 every bar and set to 1 only on a match. `omorningstar` and
 * `oeveningstar` must be assigned before the first bar, because CalcBar writes to them.
 */
using System.Linq;
using PowerLanguage;
namespace PowerLanguage.Function
{
	public class C_MornStar_EveStar : FunctionSeries<double>
	{
		private PowerLanguage.Function.XAverage m_avgBody;

		private VariableSeries<double> m_bodyTop;

		private VariableSeries<double> m_bodyBottom;

		private VariableSeries<double> m_body;

		private VariableSeries<double> m_avgBodyValue;

		private int m_length;

		private IVar<int> m_morningStar;

		private IVar<int> m_eveningStar;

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

		public IVar<int> omorningstar
		{
			get
			{
				return this.m_morningStar;
			}
			set
			{
				this.m_morningStar = value;
			}
		}

		public IVar<int> oeveningstar
		{
			get
			{
				return this.m_eveningStar;
			}
			set
			{
				this.m_eveningStar = value;
			}
		}

		public C_MornStar_EveStar(CStudyControl ctx) : base(ctx)
		{
		}

		public C_MornStar_EveStar(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override void Create()
		{
			this.m_avgBody = new PowerLanguage.Function.XAverage(this);
			this.m_bodyTop = new VariableSeries<double>(this);
			this.m_bodyBottom = new VariableSeries<double>(this);
			this.m_body = new VariableSeries<double>(this);
			this.m_avgBodyValue = new VariableSeries<double>(this);
		}

		protected override void StartCalc()
		{
			// The average reads `m_body`, so CalcBar must fill the body for the current bar before
			// it reads `m_avgBody[0]`.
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
			// Copying the average into a series keeps its values for bars 1 and 2 ago, which the
			// pattern tests compare against.
			this.m_avgBodyValue.Value = this.m_avgBody[0];
			this.omorningstar.Value = 0;
			this.oeveningstar.Value = 0;
			// The pattern looks back two bars, so the test runs only from the fourth bar on.
			if (base.Bars.CurrentBar > 2)
			{
				// Morning star: two bars ago is a bearish bar with an above-average body. One bar
				// ago has a below-average body that sits entirely below the first bar's body. The
				// current bar is bullish, with its body top above the first bar's body bottom.
				if (PublicFunctions.DoubleLess(base.Bars.Close[2], base.Bars.Open[2]) && PublicFunctions.DoubleGreater(this.m_body[2], this.m_avgBodyValue[2]) && PublicFunctions.DoubleLess(this.m_bodyTop[1], this.m_bodyBottom[2]) && PublicFunctions.DoubleLess(this.m_body[1], this.m_avgBodyValue[1]) && PublicFunctions.DoubleGreater(base.Bars.Close[0], base.Bars.Open[0]) && PublicFunctions.DoubleGreater(this.m_bodyTop.Value, this.m_bodyBottom[2]))
				{
					this.omorningstar.Value = 1;
				}
				else
				{
					// Evening star mirrors the morning star: a bullish first bar, a small middle
					// body above it, and a bearish current bar with its body bottom below the
					// first bar's body top.
					if (PublicFunctions.DoubleGreater(base.Bars.Close[2], base.Bars.Open[2]) && PublicFunctions.DoubleGreater(this.m_body[2], this.m_avgBodyValue[2]) && PublicFunctions.DoubleGreater(this.m_bodyBottom[1], this.m_bodyTop[2]) && PublicFunctions.DoubleLess(this.m_body[1], this.m_avgBodyValue[1]) && PublicFunctions.DoubleLess(base.Bars.Close[0], base.Bars.Open[0]) && PublicFunctions.DoubleLess(this.m_bodyBottom.Value, this.m_bodyTop[2]))
					{
						this.oeveningstar.Value = 1;
					}
				}
			}
			// The constant result carries no signal; callers read the two output variables.
			return 1.0;
		}
	}
}
