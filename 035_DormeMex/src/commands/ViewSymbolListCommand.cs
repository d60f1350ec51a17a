/*
 * Shows the symbol list grid window exposed as UIEnvironment.GridWindow when DoCmdID runs.
 * m_enabled is set true in the constructor and Enabled is not overridden, so no mode check applies
 * here.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна листа символов
    /// </summary>
    internal sealed class ViewSymbolListCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewSymbolListCommand(UICommandContext _context)
            : base(UICommandID.ViewSymbolList, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            UIEnvironment.GridWindow.Show();
        }
        #endregion //Methods
    }
}
