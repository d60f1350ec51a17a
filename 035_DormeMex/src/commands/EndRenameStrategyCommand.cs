/*
 * Registers under UICommandID.EndRenameStrategy, is enabled from construction through m_enabled,
 * and captures the portfolio manager from the context it is built with.
 */
using Aga.Controls.Tree;
using DevAge.Windows.Forms;
using PMAdapterInterface.portfolio;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Завершение редактирования имени стратегии
    /// </summary>
    internal sealed class EndRenameStrategyCommand : UIBaseCommand
    {
        #region Constructors (Public)
        public EndRenameStrategyCommand(UICommandContext _context)
            : base(UICommandID.EndRenameStrategy, _context)
        {
            portfolioManager = _context.PortfolioManager;
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void Do(object _e)
        {
        }
        #endregion //Methods

        #region Fields (Private)

        /// <summary>
        /// Copied from the context's PortfolioManager once in the constructor, so a later change to
        /// that context property is not seen here.
        /// </summary>
        private IPortfolioManager portfolioManager;
        #endregion //Fields
    }
}
