/*
 * Returns the highest value of pricevalue over the last len bars by configuring an ExtremesFC with
 * hilo 1 and reading back its extreme.
 */
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
	public class HighestFC : FunctionSeries<double>
	{
		private ExtremesFC extremesfc1;
		private VariableObject<double> value1;
		private VariableObject<int> value2;
		private ISeries<double> priceSeries;
		private int lengthValue;

		public HighestFC(CStudyControl ctx) : base(ctx)
		{
		}

		public HighestFC(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
		{
		}

		public ISeries<double> pricevalue
		{
			get { return this.priceSeries; }
			set { this.priceSeries = value; }
		}

		public int len
		{
			get { return this.lengthValue; }
			set { this.lengthValue = value; }
		}

		protected override void Create()
		{
			this.extremesfc1 = new ExtremesFC(this);
			this.value1 = new VariableObject<double>(this);
			this.value2 = new VariableObject<int>(this);
		}

		protected override void StartCalc()
		{
			this.extremesfc1.price = this.pricevalue;
			this.extremesfc1.length = this.len;
			this.extremesfc1.hilo = 1;
			// value1 and value2 receive the extreme and its bars-ago index; only value1 is
			// returned.
			this.extremesfc1.oextremeval = this.value1;
			this.extremesfc1.oextremebarraw = this.value2;
		}

		protected override double CalcBar()
		{
			// ExtremesFC updates its state and writes value1 during Call, so Call must come before
			// the read.
			this.extremesfc1.Call();
			return this.value1.Value;
		}
	}
}
