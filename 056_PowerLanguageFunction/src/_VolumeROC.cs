/*
 * Returns TrueVolume's change over length bars as a fraction: 150 against 100 gives 0.5; a start
 * that is not positive gives 0.
 */
namespace PowerLanguage.Function {

  public static class _VolumeROC {
    public static double VolumeROC(this IInstrument bars, int length)
		{
			ISeries<double> volume = EaseOfMovement.TrueVolume(bars);
			double startValue = volume[length];
			
			if (startValue > 0){
				return (volume[0] - startValue) / startValue;
			} else {
				return 0;
			}
		}  
  }
}
