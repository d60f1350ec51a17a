/*
 * Exponential average with smoothing factor 1/length, seeded with the first bar's price and
 * updated from its own previous value.
 */
using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
// XAverageOrig  (Price)[int Length]
// Original exponential average.
public class XAverageOrig : FunctionSeries<Double>
{
  double m_Factor;
  ISeries<double> pr;
  int    m_length;

  public XAverageOrig(CStudyControl ctx) : base(ctx){}
  public XAverageOrig(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public ISeries<double> price { get { return pr; } set { pr = value; }}
  public int length { get { return m_length; } set { m_length = value; } }
  protected override void StartCalc()
  {
    // The factor is computed once at calculation start, so length must be set first; length 10
    // gives 0.1, against 2/11 in XAverage.
    m_Factor = 1.0 / length;
  }
  protected override Double CalcBar()
  {
    if (Bars.CurrentBar == 1)
    {
      return price.Value;
    }

    double xav1 = this[1];

    return xav1 + m_Factor * (price.Value - xav1);
  }
}
  
}
