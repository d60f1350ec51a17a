/*
 * Hands application exit to the workspace manager, which it reaches through the stored context,
 * and passes along the command id it receives.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Выход из приложения
    /// </summary>
    internal sealed class ExitAppCommand : UIBaseCommand
    {
        #region Constructors (Public)
        public ExitAppCommand(UICommandContext _context)
            : base(UICommandID.ExitApp, _context)
        {
            context = _context;
            m_enabled = true;
        }
        #endregion //Constructors

        #region Fields (Private)

        private readonly UICommandContext context;
        #endregion //Fields

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            // The cmdID is forwarded unchanged as ExitApp's only argument.
            context.UIEnvironment.WorkspaceManager.ExitApp(cmdID);
        }
        #endregion //Methods
    }
}
