/*
 * Gives a simple average by dividing the running sum kept by a SummationFC helper by length. The
 * helper is created in Create and receives price and length in StartCalc, so both must be set
 * before calculation starts.
 */
namespace PowerLanguage.Function {
/// <summary>
/// Not Repainted Average function.
/// </summary>
	public class AverageFC : FunctionSimple<double> {
		protected override void Create(){
			mySummation = new SummationFC(this);
		}

		protected override void StartCalc(){
			mySummation.price = price;
			mySummation.length = length;
		}

		protected override double CalcBar(){
			// A sum of 50 over length 5 returns 10.
			return mySummation[0] / length;
		}

		private SummationFC mySummation;

		private ISeries<double> pricef;
		public ISeries<double> price {
			get{
				return pricef;
			}
			set{
				pricef = value;
			}
		}

		private int lengthf;
		public int length {
			get{
				return lengthf;
			}
			set{
				lengthf = value;
			}
		}

		public AverageFC(PowerLanguage.CStudyControl ctx) : base(ctx) {
		}

		public AverageFC(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream) {
		}
	}

}
