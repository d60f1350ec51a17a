namespace PowerLanguage.Function {

/// <summary>
/// Directional movement (Wilder): smoothed +DM, -DM and true range over Length bars give DMIPlus,
/// DMIMinus and their index DMI; ADX smooths DMI, ADXR averages ADX with its value Length - 1 bars
/// ago, and Volty is the smoothed true range. The first bar seeds the averages from a Length-bar
/// window, as RSI does. Call once per bar before reading the outputs.
/// </summary>
public sealed class DirMovement : FunctionSeries<double> {
  private VariableSeries<double> m_plusdm;
  private VariableSeries<double> m_minusdm;
  private VariableSeries<double> m_tr;
  private VariableSeries<double> m_dmiplus;
  private VariableSeries<double> m_dmiminus;
  private VariableSeries<double> m_dmi;
  private VariableSeries<double> m_adx;
  private VariableSeries<double> m_adxr;

  public DirMovement(CStudyControl _master) : this(_master, 0) { }
  public DirMovement(CStudyControl _master, int _data_stream) : base(_master, _data_stream) { }

  public ISeries<double> PriceH { get; set; }
  public ISeries<double> PriceL { get; set; }
  public ISeries<double> PriceC { get; set; }
  public int Length { get; set; }

  public ISeries<double> DMIPlus { get { return m_dmiplus; } }
  public ISeries<double> DMIMinus { get { return m_dmiminus; } }
  public ISeries<double> DMI { get { return m_dmi; } }
  public ISeries<double> ADX { get { return m_adx; } }
  public ISeries<double> ADXR { get { return m_adxr; } }
  public ISeries<double> Volty { get { return m_tr; } }

  protected override void Create() {
    m_plusdm = new VariableSeries<double>(this);
    m_minusdm = new VariableSeries<double>(this);
    m_tr = new VariableSeries<double>(this);
    m_dmiplus = new VariableSeries<double>(this);
    m_dmiminus = new VariableSeries<double>(this);
    m_dmi = new VariableSeries<double>(this);
    m_adx = new VariableSeries<double>(this);
    m_adxr = new VariableSeries<double>(this);
  }

  protected override double CalcBar() {
    int bar = Bars.CurrentBar;
    if (bar == 1) {
      // Wilder's seed: the averages over the Length bars up to this one, so the prices must reach
      // back Length bars from here.
      double plusdm = 0, minusdm = 0, tr = 0;
      for (int i = 0; i < Length; i++) {
        plusdm += PlusDM(i);
        minusdm += MinusDM(i);
        tr += TrueRange(i);
      }
      m_plusdm.Value = plusdm / Length;
      m_minusdm.Value = minusdm / Length;
      m_tr.Value = tr / Length;
    } else {
      m_plusdm.Value = m_plusdm[1] + (PlusDM(0) - m_plusdm[1]) / Length;
      m_minusdm.Value = m_minusdm[1] + (MinusDM(0) - m_minusdm[1]) / Length;
      m_tr.Value = m_tr[1] + (TrueRange(0) - m_tr[1]) / Length;
    }

    m_dmiplus.Value = m_tr.Value > 0 ? 100 * m_plusdm.Value / m_tr.Value : 0;
    m_dmiminus.Value = m_tr.Value > 0 ? 100 * m_minusdm.Value / m_tr.Value : 0;
    double sum = m_dmiplus.Value + m_dmiminus.Value;
    m_dmi.Value = sum > 0 ? 100 * System.Math.Abs(m_dmiplus.Value - m_dmiminus.Value) / sum : 0;

    // ADX is the mean of the DX values so far until there are Length of them (Wilder's first
    // ADX), then smoothed as the other averages.
    m_adx.Value = bar == 1 ? m_dmi.Value : m_adx[1] + (m_dmi.Value - m_adx[1]) / System.Math.Min(bar, Length);
    m_adxr.Value = Bars.CurrentBar >= Length ? (m_adx.Value + m_adx[Length - 1]) / 2 : m_adx.Value;
    return m_adx.Value;
  }

  private double PlusDM(int barsAgo) {
    double up = PriceH[barsAgo] - PriceH[barsAgo + 1];
    return up > PriceL[barsAgo + 1] - PriceL[barsAgo] && up > 0 ? up : 0;
  }

  private double MinusDM(int barsAgo) {
    double down = PriceL[barsAgo + 1] - PriceL[barsAgo];
    return down > PriceH[barsAgo] - PriceH[barsAgo + 1] && down > 0 ? down : 0;
  }

  private double TrueRange(int barsAgo) {
    return PublicFunctions.Max(PriceH[barsAgo], PriceC[barsAgo + 1]) - PublicFunctions.Min(PriceL[barsAgo], PriceC[barsAgo + 1]);
  }
}

}
