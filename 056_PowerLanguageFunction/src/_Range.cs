namespace PowerLanguage.Function {

public static class _Range {
  /// <summary>
  /// Returns H-L.
  /// </summary>
	public static double Range(this IInstrument Bars) {
    return Bars.High[0] - Bars.Low[0];
  }

  /// <summary>
  /// Returns H(bb)-L(bb)
  /// </summary>
	public static double Range(this IInstrument Bars, int _bb) {
    // The range is never negative when the high is at least the low; a bar back of 0 is the
    // current bar.
    return Bars.High[_bb] - Bars.Low[_bb];
  }

  /// <summary>
  /// H-L of every bar, as a series.
  /// </summary>
  public static ISeries<double> RangeSeries(this IInstrument Bars) {
    return new Lambda<double>(_bb => Bars.Range(_bb));
  }
}

}
