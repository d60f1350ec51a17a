using System;
using OxyPlot;
using OxyPlot.Series;

namespace OxyPlotExtensions.Series
{
    /// <summary>Line series whose tracker text is made by the caller.</summary>
    public class ExtLineSeries : LineSeries
    {
        /// <summary>(series title, x axis title, x value, y axis title, y value) → tracker text.</summary>
        public Func<string, string, object, string, object, string> CustomTrackerInfo { get; set; }

        public override TrackerHitResult GetNearestPoint(ScreenPoint point, bool interpolate)
        {
            var result = base.GetNearestPoint(point, interpolate);
            if (result != null && CustomTrackerInfo != null)
            {
                result.Text = CustomTrackerInfo(Title, XAxis?.Title, result.DataPoint.X, YAxis?.Title, result.DataPoint.Y);
            }
            return result;
        }
    }
}
