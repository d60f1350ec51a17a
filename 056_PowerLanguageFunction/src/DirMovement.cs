namespace PowerLanguage.Function {

/// <summary>
/// Directional movement (Wilder): smoothed +DM, -DM and true range over Length bars give DMIPlus,
/// DMIMinus and their index DMI; ADX smooths DMI, ADXR averages ADX with its value Length - 1 bars
/// ago, and Volty is the smoothed true range. Call once per bar before reading the outputs.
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
    bool first = Bars.CurrentBar == 1;
    double plusdm = 0, minusdm = 0, tr;
    if (first) {
      tr = PriceH[0] - PriceL[0];
    } else {
      double up = PriceH[0] - PriceH[1];
      double down = PriceL[1] - PriceL[0];
      if (up > down && up > 0) plusdm = up;
      if (down > up && down > 0) minusdm = down;
      tr = PublicFunctions.Max(PriceH[0], PriceC[1]) - PublicFunctions.Min(PriceL[0], PriceC[1]);
    }
    m_plusdm.Value = first ? plusdm : m_plusdm[1] + (plusdm - m_plusdm[1]) / Length;
    m_minusdm.Value = first ? minusdm : m_minusdm[1] + (minusdm - m_minusdm[1]) / Length;
    m_tr.Value = first ? tr : m_tr[1] + (tr - m_tr[1]) / Length;

    m_dmiplus.Value = m_tr.Value > 0 ? 100 * m_plusdm.Value / m_tr.Value : 0;
    m_dmiminus.Value = m_tr.Value > 0 ? 100 * m_minusdm.Value / m_tr.Value : 0;
    double sum = m_dmiplus.Value + m_dmiminus.Value;
    m_dmi.Value = sum > 0 ? 100 * System.Math.Abs(m_dmiplus.Value - m_dmiminus.Value) / sum : 0;

    m_adx.Value = first ? m_dmi.Value : m_adx[1] + (m_dmi.Value - m_adx[1]) / Length;
    m_adxr.Value = Bars.CurrentBar >= Length ? (m_adx.Value + m_adx[Length - 1]) / 2 : m_adx.Value;
    return m_adx.Value;
  }
}

}
