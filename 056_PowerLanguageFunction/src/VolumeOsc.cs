/*
 * Returns the difference between two AverageFC averages of the same volume series, taken over
 * fastlength and slowlength bars. The value is positive when the fast average exceeds the slow
 * one.
 */
using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// VolumeOsc (fastLength,slowlength)
// Compares a fast and a slow moving average of volume.
public class VolumeOsc : FunctionSimple<Double>
{
  AverageFC MyAverageFC0;
  AverageFC MyAverageFC1;
  int    m_fastlength;
  int    m_slowlength;

  public VolumeOsc(CStudyControl ctx) : base(ctx){}
  public VolumeOsc(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public int fastlength { get { return m_fastlength; } set { m_fastlength = value; } }
  public int slowlength { get { return m_slowlength; } set { m_slowlength = value; } }
  protected override void Create()
  {
    MyAverageFC0=new AverageFC(this);
    MyAverageFC1=new AverageFC(this);
  }
  protected override void StartCalc()
  {
    // One series from EaseOfMovement.TrueVolume feeds both averages, so only their lengths differ;
    // StartCalc must run before CalcBar reads them.
    var trueVolume = EaseOfMovement.TrueVolume(Bars);
    MyAverageFC0.price = trueVolume;
    MyAverageFC0.length = fastlength;
    MyAverageFC1.price = trueVolume;
    MyAverageFC1.length = slowlength;
  }
  protected override Double CalcBar()
  {
    return (MyAverageFC0[0] - MyAverageFC1[0]);
  }
}

}
