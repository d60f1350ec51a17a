using System;
using System.Windows.Controls;
using OxyPlot;
using OxyPlot.Axes;
using OxyPlot.Wpf;

namespace OxyPlotExtensions.Model
{
    /// <summary>
    /// Plot model whose legend and error message are WPF controls made by the caller
    /// (the view asks the factories for them, handing in its own element as the parent).
    /// </summary>
    public class ExtPlotModel : PlotModel
    {
        /// <summary>Makes the legend control; used when <see cref="IsCustomLegend"/> is set.</summary>
        public Func<object, Control> CustomLegendControl { get; set; }

        /// <summary>Makes the control shown over the plot when <see cref="IsCustomError"/> is set.</summary>
        public Func<object, Control> CustomErrorControl { get; set; }

        public bool IsCustomLegend { get; set; }

        public bool IsCustomError { get; set; }

        /// <summary>Vertical room kept for the custom legend.</summary>
        public double LegendVPadding { get; set; }

        /// <summary>The WPF view the model is shown in (null until it is shown).</summary>
        public new PlotView PlotView => base.PlotView as PlotView;
    }

    public static class AxisExtensions
    {
        /// <summary>True while the axis shows its whole range, unzoomed and unpanned.</summary>
        public static bool IsViewDefault(this Axis axis)
        {
            return axis.ActualMinimum.Equals(axis.Minimum) && axis.ActualMaximum.Equals(axis.Maximum)
                   || double.IsNaN(axis.Minimum) && double.IsNaN(axis.Maximum);
        }
    }
}
