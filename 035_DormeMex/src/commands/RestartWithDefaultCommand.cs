/*
 * Restarts the application with default settings by calling RestartWithDefaultApp on the workspace
 * manager held by the stored context.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Перезапуск приложения с параметрами по умолчанию
    /// </summary>
    internal sealed class RestartWithDefaultCommand : UIBaseCommand
    {
        #region Fields (Private)

        private readonly UICommandContext context;
        #endregion //Fields

        #region Constructors (Public)

        public RestartWithDefaultCommand(UICommandContext _context)
            : base(UICommandID.RestartWithDefault, _context)
        {
            context = _context;
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            context.UIEnvironment.WorkspaceManager.RestartWithDefaultApp();
        }        

        /// <summary>
        /// Calls the workspace manager directly instead of generating an id and going through
        /// DoCmdID; neither path passes a command id to RestartWithDefaultApp.
        /// </summary>
        public override void Do()
        {
            context.UIEnvironment.WorkspaceManager.RestartWithDefaultApp();
        }
        #endregion //Methods
    }
}
