// Stand-in for the layout suspension of the plot view of the OxyPlot.Wpf build the parts were written
// against (035 refills its series and axes between SuspendLayout and ResumeLayout). The stand-in draws
// nothing, so resuming only asks WPF for a new render pass.
namespace OxyPlot.Wpf
{
    public partial class PlotView
    {
        private int m_layoutSuspended;

        public void SuspendLayout()
        {
            m_layoutSuspended++;
        }

        public void ResumeLayout()
        {
            if (m_layoutSuspended > 0 && --m_layoutSuspended == 0)
                Dispatcher.BeginInvoke(new System.Action(InvalidateVisual));
        }
    }
}
