/*
 * Computes an adaptive moving average that follows price faster when price moves efficiently in
 * one direction and slower when it chops. StartCalc turns the two lengths into smoothing constants
 * once, so the lengths must be set before it; CalcBar recomputes the efficiency ratio each bar and
 * steps the average toward price.
 */
using System;
namespace PowerLanguage.Function {

public class AdaptiveMovAvg: FunctionSeries<double> {
  private double slopefast;
  private double slopeslow;
  private double slope;
	
  protected override void StartCalc() {
    // slopefast is taken from slowavglength and slopeslow from fastavglength: with fastavglength 2
    // and slowavglength 30 they are 2/31 ≈ 0.065 and 2/3 ≈ 0.667.
    slopefast = 2.0 / (slowavglength + 1);
		slopeslow = 2.0 / (fastavglength + 1);
		slope = slopeslow - slopefast;
  }
  
  protected override double CalcBar() {
    // The first bar seeds the average with price, since there is no earlier value to step from.
    if (Bars.CurrentBar == 1) {
      return price.Value;
    }

    double a = Math.Abs(price.Value - price[effratiolength]);
    double b = PublicFunctions.Summation(new Lambda<double>(delegate(int j) {
      return Math.Abs (price[j] - price[1 + j]);
    }), effratiolength);
    double effratio;
    // effratio is the net move over the summed bar-to-bar moves; a zero path gives 0 instead of
    // dividing by zero.
    if (PublicFunctions.DoubleGreater(b, 0)) {
      effratio = a / b;
    } else {
      effratio = 0;
    }
    // The factor is squared: in the example above effratio 0 gives 0.065² ≈ 0.004 and effratio 1
    // gives 0.667² ≈ 0.444 of the gap to price.
    return this[1] + Math.Pow(slopefast + effratio * slope, 2.0)
      * (price.Value - this[1]);
  }

  public ISeries<double> price {
    get {
      return series;
    }
    set {
      series = value;
    }
  }

  public int effratiolength {
    get {
      return _effratiolength;
    }
    set {
      _effratiolength = value;
    }
  }

  public int fastavglength {
    get {
      return _fastavglength;
    }
    set {
      _fastavglength = value;
    }
  }

  public int slowavglength {
    get {
      return _slowavglength;
    }
    set {
      _slowavglength = value;
    }
  }

  public AdaptiveMovAvg(PowerLanguage.CStudyControl ctx)
    : base(ctx) { }
  public AdaptiveMovAvg(PowerLanguage.CStudyControl ctx,int data_stream)
    : base(ctx, data_stream) { }

  private ISeries<double> series;
  private int _effratiolength;
  private int _fastavglength;
  private int _slowavglength;
}

}
