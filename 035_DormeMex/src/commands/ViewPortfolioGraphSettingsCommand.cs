/*
 * Opens the graph properties window alongside the graph window: DoCmdID shows GraphWnd and then
 * RTGraphPropertiesWindow. The command is available only while IsCurrentModeATorRT is true.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Выбор окна графика портфеля
    /// </summary>
    internal sealed class ViewPortfolioGraphSettingsCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewPortfolioGraphSettingsCommand(UICommandContext _context)
            : base(UICommandID.ViewPortfolioGraphSettings, _context)
        {
            m_enabled = false;
        }
        #endregion //Constructors

        #region Methods (Public)
        /// <summary>
        /// Evaluated on each read from the environment mode; m_enabled, set false in the
        /// constructor, plays no part in it.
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
            UIEnvironment.RTGraphPropertiesWindow.Show();
        }
        #endregion //Methods
    }
}
