/*
 * Returns the ADXR line of a DirMovement helper computed on the chart's high, low and close, with
 * the helper built in Create, wired in StartCalc and run once per bar in CalcBar.
 */
namespace PowerLanguage.Function {

/// <summary>
/// ADXR function. 
/// </summary>
public sealed class ADXR: FunctionSimple<double> {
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
    return myDirMovement.ADXR.Value;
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

  public ADXR(PowerLanguage.CStudyControl _master)
    : this(_master, 0) { }
  public ADXR(PowerLanguage.CStudyControl _master, int _data_stream)
    : base(_master, _data_stream) { }
}

}
