/*
 * Averages high, low and the close counted twice: (2C+H+L)/4.
 */
namespace PowerLanguage.Function {

public static class _WeightedClose {
  public static double WeightedClose(this IInstrument Bars, int bb) {
    return (2.0*Bars.Close[bb]+Bars.High[bb]+Bars.Low[bb])*0.25;

  }
}

}
