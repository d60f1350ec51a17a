/*
 * Swallows mouse-down and mouse-wheel input while IsManipulationEnabled is false. The event is
 * marked handled so the base controller's pan, zoom and tracker bindings never act on it. With the
 * flag true, both calls go straight to the base.
 */
using OxyPlot;

namespace OxyPlotExtensions.Controller
{
    /// <summary>Plot controller whose mouse manipulation can be switched off (e.g. while the plot shows an error).</summary>
    public class ExtPlotController : PlotController
    {
        public bool IsManipulationEnabled { get; set; } = true;

        public override bool HandleMouseDown(IView view, OxyMouseDownEventArgs args)
        {
            if (!IsManipulationEnabled)
            {
                // Returning true with Handled set reports the input as consumed, though nothing
                // acted on it.
                args.Handled = true;
                return true;
            }
            return base.HandleMouseDown(view, args);
        }

        public override bool HandleMouseWheel(IView view, OxyMouseWheelEventArgs args)
        {
            if (!IsManipulationEnabled)
            {
                args.Handled = true;
                return true;
            }
            return base.HandleMouseWheel(view, args);
        }
    }
}
