/*
 * Accumulates, bar by bar, the close-minus-open move as a share of the bar's high-low range,
 * weighted by the supplied AnyVolume series.
 */
namespace PowerLanguage.Function {

/// <summary>
/// Accumulation/Distribution (Larry Williams).
/// </summary>
public class AccumulationDistribution: FunctionSeries<double> {
  protected override double CalcBar() {
    double rangeHL = Bars.High[0] - Bars.Low[0];
    double result;

    // A bar with no positive range adds nothing; for example H 12, L 10, O 10.5, C 11.5 and volume
    // 1000 adds 1/2 × 1000 = 500.
    if (PublicFunctions.DoubleGreater(rangeHL, 0)) {
      result = (Bars.Close[0] - Bars.Open[0])/rangeHL*AnyVolume.Value;
    } else {
      result = 0;
    }

    return this[1] + result;
  }

  public AccumulationDistribution(PowerLanguage.CStudyControl ctx)
    : base(ctx) { }
  public AccumulationDistribution(PowerLanguage.CStudyControl ctx,int data_stream)
    : base(ctx, data_stream) { }

  private ISeries<double> anyvol;
  public ISeries<double> AnyVolume {
    get {
      return anyvol;
    }
    set {
      anyvol = value;
    }
  }
}

}
