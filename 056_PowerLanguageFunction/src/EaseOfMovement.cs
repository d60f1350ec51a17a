/*
 * Bar extension methods: a volume series that uses volume on day-based resolutions and tick counts
 * otherwise, plus an ease-of-movement value for the current bar.
 */
namespace PowerLanguage.Function {
    public static class EaseOfMovement {
        public static ISeries<double> TrueVolume(this IInstrument Bars) {
            if (PublicFunctions.IsDayBased(Bars.Info.Resolution.Type)){
                return Bars.Volume;}
            return Bars.Ticks;
        }

        public static double CalcEaseOfMovement(this IInstrument Bars) {
            return Bars.CalcEaseOfMovement(0);
        }

        private static double CalcEaseOfMovement(this IInstrument o, int barsAgo) {
            // This is the midpoint change times 100 and _MFI.MFI: H 10, L 8 after H 9, L 7 gives
            // 100 × MFI × 1.
            return (100 * _MFI.MFI(o, barsAgo) * (o.High[barsAgo] + o.Low[barsAgo] - (o.High[barsAgo + 1] + o.Low[barsAgo + 1 ])))/2;
        }
    }
}
