/*
 * Computes Williams %R on the current bar from the highest high and lowest low over length bars.
 */
namespace PowerLanguage.Function {

public static class _PercentR {
  /// <summary>
  /// Calcs W%R
  /// </summary>
  /// <returns>
  /// 100 - (H(length) - C) / (H(length) - L(length)) * 100
  /// </returns>
  public static double PercentR(this IInstrument Bars, int length) {
    double highest = PublicFunctions.Highest(Bars.High, length);
    double hl = highest - PublicFunctions.Lowest(Bars.Low, length);
    
    // A close at the high gives 100 and at the low 0; H 20, L 10, C 15 gives 50; a flat range
    // gives 0.
    if ( !PublicFunctions.DoubleEquals(hl, 0.0)) {
        return 100.0 - (highest - Bars.Close[0]) / hl * 100;
    } else {
        return 0.0;
    }
  }
}

}
