using OxyPlot;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// OxyPlot's plot commands with one more: SeriesSelect selects the series under the mouse
    /// (raising its SelectionChanged). The others are OxyPlot's own.
    /// </summary>
    internal static class PlotCommands
    {
        public static readonly IViewCommand<OxyMouseDownEventArgs> SeriesSelect =
            new DelegatePlotCommand<OxyMouseDownEventArgs>((view, controller, args) => SelectSeriesAt(view, args.Position));

        public static IViewCommand<OxyMouseDownEventArgs> SnapTrack { get { return OxyPlot.PlotCommands.SnapTrack; } }

        public static IViewCommand<OxyMouseDownEventArgs> PanAt { get { return OxyPlot.PlotCommands.PanAt; } }

        private static void SelectSeriesAt(IPlotView view, ScreenPoint position)
        {
            var model = view.ActualModel;
            var series = model?.GetSeriesFromPoint(position, 10);
            if (series != null && series.Selectable)
            {
                series.Select();
                model.InvalidatePlot(false);
            }
        }
    }
}
