/*
 * Shows the strategy tree window exposed as UIEnvironment.TreeWindow when DoCmdID runs. It is
 * enabled from construction through m_enabled and has no mode-dependent Enabled override.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна дерева стратегий
    /// </summary>
    internal sealed class ViewStrategyTreeCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewStrategyTreeCommand(UICommandContext _context)
            : base(UICommandID.ViewStrategyTree, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            UIEnvironment.TreeWindow.Show();
        }
        #endregion //Methods
    }
}
