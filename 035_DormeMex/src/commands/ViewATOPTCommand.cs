/*
 * Shows the ATOPTWindow from UIEnvironment, and the command's availability is tied to the
 * environment mode.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна статуса модуля АТ Оптимизации
    /// </summary>
    internal sealed class ViewATOPTCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewATOPTCommand(UICommandContext _context)
            : base(UICommandID.ViewATOPT, _context)
        {
            m_enabled = false;
        }
        #endregion //Constructors

        #region Methods (Public)
        /// <summary>
        /// Read on each query, so the command is on only while CurrentMode is Mode.AT_OPT; the
        /// false set in the constructor is not consulted here.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return m_environment.CurrentMode == PMAdapterInterface.environment.Mode.AT_OPT;
            }
        }

        public override void DoCmdID(int cmdID)
        {
            UIEnvironment.ATOPTWindow.Show();
        }
        #endregion //Methods
    }
}
