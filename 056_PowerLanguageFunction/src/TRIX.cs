using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// TRIX (Price,Length)
// The TRIX (1 period rate of change of a triple smoothed EMA) is an indicator used to identify oversold/overbought conditions and divergences in a market.
public class TRIX : FunctionSeries<Double>
{
  XAverage MyXAverage0;
  XAverage MyXAverage1;
  XAverage MyXAverage2;
  VariableSeries<double> Value4;
  ISeries<double> pr;
  int    m_length;

  public TRIX(CStudyControl ctx) : base(ctx){}
  public TRIX(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public ISeries<double> price { get { return pr; } set { pr = value; }}
  public int length { get { return m_length; } set { m_length = value; } }
  protected override void Create()
  {
    MyXAverage0=new XAverage(this);
    MyXAverage1=new XAverage(this);
    MyXAverage2=new XAverage(this);
    Value4 = new VariableSeries<double>(this);
  }
  protected override void StartCalc()
  {
    // Taking logs makes the bar-to-bar change of the triple average a relative rate of change.
    MyXAverage0.Price = new Lambda<double>((i) => Math.Log(price[i]));
    MyXAverage0.Length = length;

    // Each average reads the one before it, so the three smoothings run in a chain.
    MyXAverage1.Price = MyXAverage0;
    MyXAverage1.Length = length;

    MyXAverage2.Price = MyXAverage1;
    MyXAverage2.Length = length;
  }
  protected override Double CalcBar()
  {
    // The latest value is stored in a series so that the previous bar's value can be read.
    Value4.Value = MyXAverage2[0];
    // A change needs a previous value, so the first bar returns zero; the result is scaled by
    // 10000.
    if(Bars.CurrentBar > 1)
      return (Value4.Value - Value4[1]) * 10000;
    else
      return 0;
  }
}

}
