using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// Volatility (Length)
// Average true range.
// Calculates the average True Range of a security over a user-defined number of bars.
public class Volatility : FunctionSimple<Double>
{
  XAverageOrig MyXAverage0;
  int    m_length;

  public Volatility(CStudyControl ctx) : base(ctx){}
  public Volatility(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public int length { get { return m_length; } set { m_length = value; } }
  protected override void Create()
  {
    MyXAverage0=new XAverageOrig(this);
  }
  protected override void StartCalc()
  {
    // The smoothing factor is 1/length, not 2/(length+1), because XAverageOrig is used.
    MyXAverage0.price = PublicFunctions.TrueRangeSeries(this);
    MyXAverage0.length = length;
  }
  protected override Double CalcBar()
  {
    return MyXAverage0[0];
  }
}

}
