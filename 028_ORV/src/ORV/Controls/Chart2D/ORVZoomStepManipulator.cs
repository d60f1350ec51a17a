/*
 * Starts a step-zoom gesture from a mouse event. The constructor binds the axes under the pointer
 * and records where the press happened. TypeManipulatorArea then reports whether the zoom acts on
 * X, Y, both or neither.
 */
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Annotations;
using OxyPlot.Series;

namespace ORV.Controls.Chart2D
{
   internal class ORVZoomStepManipulator : ZoomStepManipulator
    {
       public ORVZoomStepManipulator(IPlotView PlotView, OxyMouseEventArgs e)
           : base(PlotView)
        {

          
            // Picks the axes under the pointer.
            base.AssignAxes(e.Position);
            base.StartPosition = e.Position;
            
        }
        public TypeManipulatorArea TypeManipulatorArea
        {
            get
            {
                TypeManipulatorArea result = TypeManipulatorArea.None;
                if (this.XAxis != null || this.YAxis != null)
                    result = this.XAxis != null && this.YAxis != null ? TypeManipulatorArea.XY : this.XAxis != null ? TypeManipulatorArea.X : TypeManipulatorArea.Y;
                return result;

            }
        }
    }
}
