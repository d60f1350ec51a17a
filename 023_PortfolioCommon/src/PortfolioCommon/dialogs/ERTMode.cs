/*
 * Declares ERTMode, a two-member enum whose default is eRTMBT.
 */
using System.Windows.Forms;
using PMAdapterInterface;
using PMAdapterInterface.commands;
using PMAdapterInterface.environment;


namespace PortfolioCommon.dialogs
{
    public enum ERTMode { eRTMBT, eRTMAT };
}
