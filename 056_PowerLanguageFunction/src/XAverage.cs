/*
 * Exponential average whose Price and Length inputs are set through write-only properties, with
 * each bar built from its own previous output.
 */
using System;
using PowerLanguage;

namespace PowerLanguage.Function
{
// XAverage  (Object)[int Length]
// Standard exponential average.
public sealed class XAverage : FunctionSeries<double>
{
  public XAverage(CStudyControl _master)
    : base(_master)
  {
  }
  public XAverage(CStudyControl _master, int _ds)
    : base(_master, _ds)
  {
  }
  private ISeries<double> m_price;
  ISeries<double> GetPrice()
  {
    return m_price;
  }
  public ISeries<double> Price
  {
    set
    {
      m_price      = value;
    }
  }
  private int m_Length;
  int GetLength()
  {
    return m_Length;
  }
  public int Length
  {
    set
    {
      m_Length      = value;
    }
  }
  protected override Double CalcBar()
  {
    if (Bars.CurrentBar == 1)
    {
      // The first bar seeds the series with the price, since no previous value exists.
      return GetPrice()[0];
    }

    double xav1 = this[1];

    // The factor is 2/(Length+1); Length 9 gives 0.2, moving a fifth of the way toward the price.
    return xav1 + (2.0 / (GetLength() + 1.0)) * (GetPrice()[0] - xav1);
  }
}
  
}
