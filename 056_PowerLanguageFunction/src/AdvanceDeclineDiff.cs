namespace PowerLanguage.Function {
/// <summary>
/// Value = The difference between the number of advancing issues and declining issues measured.
/// </summary>
	public class AdvanceDeclineDiff : FunctionSeries<double> {
		protected override double CalcBar(){
			// A cumulative line: each bar adds the advances minus declines to the prior total.
			return this[1] + (advissues.Value - decissues.Value);
		}

		private ISeries<double> advissue;

		private ISeries<double> decissue;

		/// <summary>
		/// Both advissues and decissues must be set before calculation; CalcBar reads their current
		/// values.
		/// </summary>
		public ISeries<double> advissues {
			get {
				return advissue;
			}
			set {
				advissue = value;
			}
		}
		public ISeries<double> decissues {
			get {
				return decissue;
			}
			set {
				decissue = value;
			}
		}
		
		public AdvanceDeclineDiff(PowerLanguage.CStudyControl ctx) : base(ctx) {
		}

		public AdvanceDeclineDiff(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream) {
		}
	}

}
