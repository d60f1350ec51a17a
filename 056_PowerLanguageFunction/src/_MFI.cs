/*
 * Computes the market facilitation index as the bar's range per unit of volume times 100,
 * defaulting to the TrueVolume series and the current bar.
 */
namespace PowerLanguage.Function {

public static class _MFI {
  /// <summary>
  /// Market Facilitation Index
  /// </summary>
  public static double MFI(this IInstrument _Bars) { return MFI (_Bars, 0); }
  public static double MFI(this IInstrument _Bars, int bb) {
    return MFI(_Bars, EaseOfMovement.TrueVolume(_Bars), bb);
  }

  public static double MFI(this IInstrument _Bars, ISeries<double> anyvol, int _bb) {
    // Zero or negative volume returns 0; a range of 2 on volume 400 gives 0.5.
    if (PublicFunctions.DoubleGreater(anyvol[_bb], 0)) {
      return (_Bars.Range (_bb) / anyvol[_bb] ) * 100;
    } else {
      return 0;
    }
  }
}

}
