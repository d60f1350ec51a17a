/*
 * Combines, over three lengths, the ratio of summed buying pressure to summed true range into one
 * weighted value. Each shorter window is weighted by how many times it fits into the longest
 * window. The result stays a ratio and is not scaled to 100.
 */
using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// UltimateOscillator (Shortlength,Middlelength,Longlength)
// The Ultimate Oscillator studies momentum over three different periods and combines them into a weighted average.
public class UltimateOscillator : FunctionSimple<Double>
{
  int m_shortlength;
  int m_middlelength;
  int m_longlength;

  public UltimateOscillator(CStudyControl ctx) : base(ctx){}
  public UltimateOscillator(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public int shortlength { get { return m_shortlength; } set { m_shortlength = value; } }
  public int middllength { get { return m_middlelength; } set { m_middlelength = value; } }
  public int longlength { get { return m_longlength; } set { m_longlength = value; } }
  protected override Double CalcBar()
  {
    ISeries<double> tr = PublicFunctions.TrueRangeSeries(this);
    double trSum1 = PublicFunctions.Summation(tr, shortlength);
    double trSum2 = PublicFunctions.Summation(tr, middllength);
    double trSum3 = PublicFunctions.Summation(tr, longlength);

    // Buying pressure for a bar is its close minus its true low at that offset.
    Lambda<double> bpValue =
      new Lambda<double>(delegate(int _bb){ return Bars.Close[_bb] - _TrueLow.TrueLow(Bars, _bb); });
    double bpSum1 = PublicFunctions.Summation(bpValue, shortlength);
    double bpSum2 = PublicFunctions.Summation(bpValue, middllength);
    double bpSum3 = PublicFunctions.Summation(bpValue, longlength);

    // A zero range sum in any window returns 0 instead of dividing by zero.
    if (PublicFunctions.DoubleEquals(trSum1, 0) || PublicFunctions.DoubleEquals(trSum2, 0) || PublicFunctions.DoubleEquals(trSum3, 0))
      return 0;

    // With lengths 7, 14 and 28, the ratios are 4 and 2, giving (4*r1 + 2*r2 + r3) / 7, where each
    // r is that window's pressure-to-range ratio.
    double upperRatio1 = longlength / (double)shortlength;
    double upperRatio2 = longlength / (double)middllength;
    double val1 = bpSum1 / trSum1 * upperRatio1;
    double val2 = bpSum2 / trSum2 * upperRatio2;
    double val3 = bpSum3 / trSum3;

    return (val1 + val2 + val3) / (upperRatio1 + upperRatio2 + 1.0);
  }
}

}
