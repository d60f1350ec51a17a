namespace PowerLanguage.Function {
/// <summary>
/// Contains a count of the number of bars from the beginning of data, (not repainted).
/// </summary>
public class BarNumber : FunctionSeries<int> {
  
  protected override int CalcBar() {
    // Each bar adds one to the previous count.
    return this[1] + 1;
  }
	public BarNumber(PowerLanguage.CStudyControl ctx) : base(ctx) {
	}
	public BarNumber(PowerLanguage.CStudyControl ctx, int data_stream) : base(ctx, data_stream) {
	}
}

}
