using System;
using System.Windows.Controls;
using OxyPlot.Axes;

namespace OxyPlotExtensions.Axes
{
    /// <summary>Linear axis whose title can be a WPF control made by the caller (e.g. a selector).</summary>
    public class ExtLinearAxis : LinearAxis
    {
        /// <summary>Makes the title control; the view hands in its own element as the parent.</summary>
        public Func<object, Control> TitleControl { get; set; }
    }
}
