/*
 * Keeps a running total of the swing index: each bar adds the current bar's SwingIndex value to
 * this function's previous result.
 */
namespace PowerLanguage.Function {

public class AccumSwingIndex: FunctionSeries<double> {
  protected override double CalcBar() {
    return this[1] + SwingIndex.Calc(Bars, 0);
  }
  public AccumSwingIndex(PowerLanguage.CStudyControl ctx)
    : base(ctx) { }
  public AccumSwingIndex(PowerLanguage.CStudyControl ctx,int data_stream)
    : base(ctx, data_stream) { }
}

}
