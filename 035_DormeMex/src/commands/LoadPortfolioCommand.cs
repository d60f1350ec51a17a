/*
 * Loads a portfolio by asking the workspace manager, reached through the stored context, to create
 * a workspace with WspCreateType.Load and the given command id. It inherits from
 * DisabledForATRTModeCommand instead of setting m_enabled itself.
 */
using BugSlayerClientNET;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Загрузка портфеля
    /// </summary>
    internal sealed class LoadPortfolioCommand : DisabledForATRTModeCommand
    {
        #region Fields (Private)

        private readonly UICommandContext context;
        #endregion //Fields

        #region Constructors (Public)

        public LoadPortfolioCommand(UICommandContext _context)
            : base(UICommandID.LoadPortfolio, _context)
        {
            context = _context;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            // Тут запускается портфель с параметрами загрузки
            context.UIEnvironment.WorkspaceManager.CreateWorkspace(cmdID, WspCreateType.Load);
        }
        #endregion //Methods
    }
}
