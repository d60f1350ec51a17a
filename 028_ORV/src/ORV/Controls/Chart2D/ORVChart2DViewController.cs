using OxyPlot;
using OxyPlotExtensions.Controller;
using ORV.Controls.Chart2D;

namespace ORV.Controls
{
    /// <summary>
    /// The 2D chart's controller: the wheel zooms the axes under the pointer (X, Y or both), and
    /// manipulation is off while the chart shows an error.
    /// </summary>
    public class ORVChart2DViewController : ExtPlotController
    {
        public ORVChart2DViewController()
        {
            this.BindMouseWheel(new DelegatePlotCommand<OxyMouseWheelEventArgs>((view, controller, args) =>
                new ORVZoomStepManipulator(view, args)
                {
                    Step = args.Delta * 0.001,
                    FineControl = args.IsControlDown
                }.Started(args)));
        }
    }
}
