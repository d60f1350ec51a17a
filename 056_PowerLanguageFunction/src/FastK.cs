/*
 * Computes the fast stochastic %K of the chart's own bars. It feeds the high, low and close series
 * and stochlength into a FastKCustom instance and returns that instance's current value.
 */
using PowerLanguage;

namespace PowerLanguage.Function
{
	public class FastK : FunctionSimple<double>
	{
		private FastKCustom fastKCustom1;
		private int stochLengthValue;

		public FastK(CStudyControl ctx) : base(ctx)
		{
		}

		public FastK(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		public int stochlength
		{
			get { return this.stochLengthValue; }
			set { this.stochLengthValue = value; }
		}

		protected override void Create()
		{
			this.fastKCustom1 = new FastKCustom(this);
		}

		protected override void StartCalc()
		{
			this.fastKCustom1.priceh = this.Bars.High;
			this.fastKCustom1.pricel = this.Bars.Low;
			this.fastKCustom1.pricec = this.Bars.Close;
			// stochlength is read only here, so it must be set before calculation starts.
			this.fastKCustom1.length = this.stochlength;
		}

		protected override double CalcBar()
		{
			return this.fastKCustom1[0];
		}
	}
}
