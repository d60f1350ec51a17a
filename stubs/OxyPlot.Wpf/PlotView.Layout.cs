// Stand-in for the layout suspension of the plot view of the OxyPlot.Wpf build the parts were written
// against (035 refills its series and axes between SuspendLayout and ResumeLayout). While suspended the
// view keeps showing its last image; resuming draws the model again.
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
            {
                m_isPlotDirty = true;
                Redraw();
            }
        }
    }
}
