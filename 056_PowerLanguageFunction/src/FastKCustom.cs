/*
 * Computes stochastic %K: where the pricec close sits between the lowest pricel and the highest
 * priceh over length bars, scaled by 100.
 */
using PowerLanguage;

namespace PowerLanguage.Function
{
	public class FastKCustom : FunctionSimple<double>
	{
		private ISeries<double> oPriceH;
		private ISeries<double> oPriceL;
		private ISeries<double> oPriceC;
		private int oLength;

		public FastKCustom(CStudyControl ctx) : base(ctx)
		{
		}

		public FastKCustom(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		public ISeries<double> priceh
		{
			get { return this.oPriceH; }
			set { this.oPriceH = value; }
		}

		public ISeries<double> pricel
		{
			get { return this.oPriceL; }
			set { this.oPriceL = value; }
		}

		public ISeries<double> pricec
		{
			get { return this.oPriceC; }
			set { this.oPriceC = value; }
		}

		public ISeries<double> dataseries
		{
			// Points high, low and close at one series at once.
			set { priceh = pricel = pricec = value; }
		}

		public int length
		{
			get { return this.oLength; }
			set { this.oLength = value; }
		}

		protected override double CalcBar()
		{
			double num = PublicFunctions.Lowest(pricel, length);
			double num2 = PublicFunctions.Highest(priceh, length);
			double num3 = pricec.Value - num;
			double num4 = num2 - num;
			if (PublicFunctions.DoubleGreater(num4, 0))
			{
				// A lowest of 90, a highest of 110 and a close of 105 give 15 / 20 × 100 = 75.
				return num3 / num4 * 100;
			}
			// A zero or negative range returns 0 instead of dividing.
			return 0;
		}
	}
}
