/*
 * Extends the chart controller with a switch that, when off, swallows wheel and mouse-down input
 * by marking it handled, and turns a double click into resetting every axis of the plot view.
 */
using OxyPlot;
using OxyPlot.Wpf;
using BrineLia.SimplesWPF;
namespace DormeMex.ViewModel.Chart2D
{
    public class PerfomanceChart2DViewController : Chart2DViewController
    {
        public bool IsStateChartsDefault { get; set; }

        public bool IsManipulationEnabled
        {
            get
            {
                return _isManipulationEnabled;
            }
            set
            {
                _isManipulationEnabled = value;
            }
        }
        /// <summary>
        /// Defaults to true, so manipulation works until it is turned off.
        /// </summary>
        private bool _isManipulationEnabled = true;

        public override bool HandleMouseWheel(IView view, OxyMouseWheelEventArgs args)
        {
            if (IsManipulationEnabled)
            {
                return base.HandleMouseWheel(view, args);
            }
            args.Handled = true;

            return true;
        }
        public override bool HandleMouseDown(IView view, OxyMouseDownEventArgs args)
        {
            if (!IsManipulationEnabled)
            {
                args.Handled = true;
                return true;
            }

            // A ClickCount of 2 or more resets the axes and skips series selection, panning and
            // snap tracking for that press.
            if (args.ClickCount >= 2)
            {
                return Reset(view);
            }

            return base.HandleMouseDown(view, args);
        }

        public bool Reset(IView view)
        {
            var plotview = view as PlotView;
            plotview.ResetAllAxes();            
            return true;
        }
    }
}
