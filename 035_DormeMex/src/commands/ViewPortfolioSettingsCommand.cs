/*
 * Shows the PortfolioSettingsWindow exposed by UIEnvironment when DoCmdID runs. The command sets
 * m_enabled to true at construction and does not override Enabled, so no mode check is made here.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна параметров портфеля
    /// </summary>
    internal sealed class ViewPortfolioSettingsCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewPortfolioSettingsCommand(UICommandContext _context)
            : base(UICommandID.ViewPortfolioSettings, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            UIEnvironment.PortfolioSettingsWindow.Show();
        }
        #endregion //Methods
    }
}
