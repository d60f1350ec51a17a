/*
 * Shows the portfolio graph windows, GraphWnd first and then RTGraphWindow. The command is
 * available only while the environment's IsCurrentModeATorRT is true.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ всех окон графика портфеля
    /// </summary>
    internal sealed class ViewPortfolioGraphCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewPortfolioGraphCommand(UICommandContext _context)
            : base(UICommandID.ViewPortfolioGraph, _context)
        {
            m_enabled = false;
        }
        #endregion //Constructors

        #region Methods (Public)
        /// <summary>
        /// Computed from the environment on every read, so the false from the constructor is unused
        /// here.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return m_environment.IsCurrentModeATorRT;
            }
        }

        public override void DoCmdID(int cmdID)
        {
            UIEnvironment.GraphWnd.Show();
            UIEnvironment.RTGraphWindow.Show();
        }
        #endregion //Methods
    }
}
