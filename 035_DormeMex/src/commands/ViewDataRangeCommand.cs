/*
 * Shows the DataRangeWindow exposed by UIEnvironment when DoCmdID runs. m_enabled is set true at
 * construction, and unlike the mode-gated view commands, Enabled is not overridden.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна доступного диапазона дат
    /// </summary>
    internal sealed class ViewDataRangeCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewDataRangeCommand(UICommandContext _context)
            : base(UICommandID.ViewDataRange, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            UIEnvironment.DataRangeWindow.Show();
        }
        #endregion //Methods
    }
}
