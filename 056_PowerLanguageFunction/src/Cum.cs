/*
 * Keeps a running total: each bar adds `price.Value` to this function's own previous value,
 * `base[1]`.
 */
using PowerLanguage;
namespace PowerLanguage.Function
{
	public class Cum : FunctionSeries<double>
	{
		private ISeries<double> m_price;

		public ISeries<double> price
		{
			get
			{
				return this.m_price;
			}
			set
			{
				this.m_price = value;
			}
		}

		public Cum(CStudyControl ctx) : base(ctx)
		{
		}

		public Cum(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		protected override double CalcBar()
		{
			return base[1] + this.price.Value;
		}
	}
}
