/*
 * Estimates how many bars of the chart's resolution fit into one trading day, using the
 * instrument's session table. The sum is built on the first bar after StartCalc and cached, so
 * later bars return the same value.
 */
namespace PowerLanguage.Function
{
    public class RS_BarsPerDay : FunctionSimple<int>
    {
        public RS_BarsPerDay(CStudyControl ctx) : base(ctx)
        {
        }

        public RS_BarsPerDay(CStudyControl ctx, int data_stream) : base(ctx, data_stream)
        {
        }

        private bool calculated;
        private int totalBars;

        protected override void StartCalc()
        {
            totalBars = 0;
            calculated = false;
        }
        protected override int CalcBar()
        {
            if (calculated == false)
            {
                uint resolutionSize = Bars.Info.Resolution.Size;
                IROList<SessionObject> sessions = Bars.Sessions;
                for (int i = 0; i < sessions.Count; i++)
                {
                    System.TimeSpan startTime = sessions[i].StartTime;
                    // Day number times 1440 plus the time of day puts both ends of a session on
                    // one minute scale, so a session that ends on a later day still gives a
                    // positive length.
                    int startMinutes = (int)(1440 * (int)sessions[i].StartDay + startTime.TotalMinutes);
                    System.TimeSpan endTime = sessions[i].EndTime;
                    int endMinutes = (int)(1440 * (int)sessions[i].EndDay + endTime.TotalMinutes);
                    int sessionMinutes = endMinutes - startMinutes;
                    // Bars per session are rounded up and two are added; e.g. 390 minutes at
                    // 5-minute bars gives 78 + 2 = 80.
                    int sessionBars = (int)(System.Math.Ceiling((double)sessionMinutes / resolutionSize) + 2.0);
                    totalBars += sessionBars;
                }
                calculated = true;
            }
            // Divides the session total by five and rounds up; e.g. five sessions of 80 bars give
            // 400 / 5 = 80.
            return (int)System.Math.Ceiling(1.0 * totalBars / 5.0);
        }
    }
}
