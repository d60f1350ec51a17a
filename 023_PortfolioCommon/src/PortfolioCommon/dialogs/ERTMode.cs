using System.Windows.Forms;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;
using SourceGrid;
using SourceGrid.Cells;


namespace PortfolioCommon.dialogs
{
    /// <summary>
    /// Choice between backtest and auto-trade for real-time mode.
    /// </summary>
    public enum ERTMode { eRTMBT, eRTMAT };
}
