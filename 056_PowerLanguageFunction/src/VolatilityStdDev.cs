using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// VolatilityStdDev (NumOfDays)
// Annualised volatility using returns standard deviation.
// Statistically derived volatility from the standard deviation of returns for a given set of data.
public class VolatilityStdDev : FunctionSimple<Double>
{
  /// <summary>
  /// The root of 252 turns a daily deviation into an annual one, e.g. 0.01 daily gives about 0.159.
  /// </summary>
  static readonly Double annualFactor  = Math.Sqrt(252);
  int    m_numdays;

  public VolatilityStdDev(CStudyControl ctx) : base(ctx){}
  public VolatilityStdDev(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public int numdays { get { return m_numdays; } set { m_numdays = value; } }
  protected override Double CalcBar()
  {
    // Log return of each close against the one before, so every value needs one earlier bar.
    Lambda<double> _return = new Lambda<double>((_bb) => Math.Log(Bars.Close[_bb] / Bars.Close[1 + _bb]));
    return annualFactor * PublicFunctions.StandardDeviationCustom(_return, numdays, 1);
  }
}

}
