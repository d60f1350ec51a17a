/*
 * Computes ADXR from caller-supplied high, low and close series and a length rather than the chart
 * bars. The inputs live in this class's fields until StartCalc hands them to a DirMovement helper
 * built in Create; CalcBar then runs the helper and returns its current ADXR value.
 */
namespace PowerLanguage.Function {
/// <summary>
/// ADXRCustom function. 
/// </summary>
public class ADXRCustom: FunctionSeries<double> {
  private DirMovement myDirMovement;

  protected override void Create() {
    myDirMovement = new DirMovement(this);
  }

  protected override void StartCalc() {
    myDirMovement.PriceH = priceh;
    myDirMovement.PriceL = pricel;
    myDirMovement.PriceC = pricec;
    // Copied once per calculation start, so changing length afterwards is not seen until StartCalc
    // runs again.
    myDirMovement.Length = length;
  }

  protected override double CalcBar() {
    myDirMovement.Call();
    return myDirMovement.ADXR.Value;
  }
  private ISeries<double> h;
  public ISeries<double> priceh {
    get {
      return h;
    }
    set {
      h = value;
    }
  }
  private ISeries<double> l;
  public ISeries<double> pricel {
    get {
      return l;
    }
    set {
      l = value;
    }
  }
  private ISeries<double> c;
  public ISeries<double> pricec {
    get {
      return c;
    }
    set {
      c = value;
    }
  }
  private int len;
  public int length {
    get {
      return len;
    }
    set {
      len = value;
    }
  }
  public ADXRCustom(PowerLanguage.CStudyControl ctx)
    : base(ctx) { }

  public ADXRCustom(PowerLanguage.CStudyControl ctx, int data_stream)
    : base(ctx, data_stream) { }
}

}
