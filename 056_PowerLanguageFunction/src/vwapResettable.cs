/*
 * Volume-weighted average price that counts bar ticks as volume. Price times ticks and the ticks
 * themselves accumulate in per-bar variables and are divided. Both sums reset on a date change or
 * when the shifted bar time matches one of five reset times.
 */
using System;
using PowerLanguage;
using PowerLanguage.Function;

namespace PowerLanguage.Function
{
// vwapResettable (Price,LocalHrsOffset,Time1,Time2,Time3,Time4,Time5)
// Resettable VWAP using the bar ticks as the volume
public class vwapResettable : FunctionSimple<Double>
{
  VariableObject<double> tpv;
  VariableObject<double> totalVol;
  ISeries<double> pr;
  int    m_localhrsoffset;
  DateTime m_time1;
  DateTime m_time2;
  DateTime m_time3;
  DateTime m_time4;
  DateTime m_time5;

  public vwapResettable(CStudyControl ctx) : base(ctx){}
  public vwapResettable(CStudyControl ctx, int data_stream) : base(ctx, data_stream) {}
  public ISeries<double> price { get { return pr; } set { pr = value; }}
  public int localhrsoffset { get { return m_localhrsoffset; } set { m_localhrsoffset = value; } }
  public DateTime time1 { get { return m_time1; } set { m_time1 = value; } }
  public DateTime time2 { get { return m_time2; } set { m_time2 = value; } }
  public DateTime time3 { get { return m_time3; } set { m_time3 = value; } }
  public DateTime time4 { get { return m_time4; } set { m_time4 = value; } }
  public DateTime time5 { get { return m_time5; } set { m_time5 = value; } }
  protected override void Create()
  {
    tpv = new VariableObject<double>(this);
    totalVol = new VariableObject<double>(this);
  }
  protected override Double CalcBar()
  {
    // Shifted by localhrsoffset hours for the reset-time test only; the date test uses unshifted
    // bar times.
    DateTime m_curDateTime=Bars.Time[0].AddMinutes(localhrsoffset * 60);

    //reset on a new date or if a reset time is matched
    if ( Bars.Time[0].Date != Bars.Time[1].Date || m_curDateTime.TimeOfDay == this.time1.TimeOfDay || m_curDateTime.TimeOfDay == this.time2.TimeOfDay || m_curDateTime.TimeOfDay == this.time3.TimeOfDay || m_curDateTime.TimeOfDay == this.time4.TimeOfDay || m_curDateTime.TimeOfDay == this.time5.TimeOfDay)
    {
      // Only time of day is compared, so a reset time is missed if no bar time equals it exactly;
      // an unset time compares as midnight.
      tpv.Value = 0;
      totalVol.Value = 0;
    }

    // Example: price 100 with 3 ticks, then 102 with 1 tick, gives (300 + 102) / 4 = 100.5.
    tpv.Value += price.Value * Bars.Ticks[0];
    totalVol.Value += Bars.Ticks[0];

    // With no ticks since the reset, the current price is returned instead of dividing by zero.
    if ( PublicFunctions.DoubleGreater(totalVol.Value, 0))
      return tpv.Value / totalVol.Value;
    else
      return price.Value;
  }
}

}
