/*
 * Supplies the directional movement ADX for the chart's own bars through a DirMovement helper:
 * Create builds it, StartCalc feeds it the high, low and close series, and each CalcBar runs it
 * and returns its ADX value for the current bar.
 */
namespace PowerLanguage.Function {

public sealed class ADX: FunctionSimple<double> {
  protected override void Create() {
    myDirMovement = new DirMovement(this);
  }

  protected override void StartCalc() {
    myDirMovement.PriceH = Bars.High;
    myDirMovement.PriceL = Bars.Low;
    myDirMovement.PriceC = Bars.Close;
  }

  protected override double CalcBar() {
    myDirMovement.Call();
    return myDirMovement.ADX[0];
  }

  private DirMovement myDirMovement;

  /// <summary>
  /// Length.
  /// </summary>
  public int Length {
    get {
      return myDirMovement.Length;
    }
    set {
      myDirMovement.Length = value;
    }
  }

  public ADX(PowerLanguage.CStudyControl _master)
    : this(_master, 0) { }
  public ADX(PowerLanguage.CStudyControl _master, int _data_stream)
    : base(_master, _data_stream) { }
}

}
