/*
 * Triangular average computed as a simple average of simple averages, both taken over a window
 * derived from length.
 */
using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// TriAverage (Price,Length)
// Triangular average (weighted more in the center)
public class TriAverage : FunctionSimple<Double>
{
  int 		m_len;
  ISeries<double> pr;
  int    m_length;

  public TriAverage(CStudyControl ctx) : base(ctx){}
  public TriAverage(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public ISeries<Double> price { get { return pr; } set { pr = value; }}
  public int length { get { return m_length; } set { m_length = value; } }
  protected override void StartCalc()
  {
    // Half of length plus one, rounded up: length 9 gives 5 and length 10 gives 6.
    m_len  = (int)Math.Round(Math.Ceiling((length+1)*0.5));
  }
  protected override Double CalcBar()
  {
    // The inner average is evaluated at each offset the outer one requests, so the result spans
    // 2*m_len-1 bars.
    return PublicFunctions.Average(new Lambda<double>((o)=>{ return PublicFunctions.Average(price, m_len, o); }),m_len);
  }
}

}
