/*
 * Returns the linear-regression value of price at tgtbar by delegating to a LinearReg instance and
 * reading its olrvalue output.
 */
using PowerLanguage;

namespace PowerLanguage.Function
{
	public class LinearRegValue : FunctionSimple<double>
	{
		private LinearReg linearreg1;
		private ISeries<double> priceSeries;
		private int lengthValue;
		private int tgtBarValue;

		public LinearRegValue(CStudyControl ctx) : base(ctx)
		{
		}

		public LinearRegValue(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		public ISeries<double> price
		{
			get { return this.priceSeries; }
			set { this.priceSeries = value; }
		}

		public int length
		{
			get { return this.lengthValue; }
			set { this.lengthValue = value; }
		}

		public int tgtbar
		{
			get { return this.tgtBarValue; }
			set { this.tgtBarValue = value; }
		}

		protected override void Create()
		{
			this.linearreg1 = new LinearReg(this);
		}

		protected override void StartCalc()
		{
			// The inputs are copied once here, so they must be set before calculation starts.
			this.linearreg1.price = this.price;
			this.linearreg1.length = this.length;
			this.linearreg1.tgtbar = this.tgtbar;
		}

		protected override double CalcBar()
		{
			// LinearReg's 1 or -1 status is not checked here; with length 1 or less, it does not
			// update olrvalue.
			this.linearreg1.Call();
			return this.linearreg1.olrvalue;
		}
	}
}
