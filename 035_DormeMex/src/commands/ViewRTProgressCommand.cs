/*
 * Shows the RTPorogressWindow from UIEnvironment, and the command is available only while the
 * environment's IsCurrentModeATorRT is true.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна статуса Real Time модуля
    /// </summary>
    internal sealed class ViewRTProgressCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewRTProgressCommand(UICommandContext _context)
            : base(UICommandID.ViewRTProgress, _context)
        {
            m_enabled = false;
        }
        #endregion //Constructors

        #region Methods (Public)
        /// <summary>
        /// Recomputed on each read, so it follows mode changes; this getter ignores the m_enabled
        /// value of false set in the constructor.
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
            UIEnvironment.RTPorogressWindow.Show();
        }
        #endregion //Methods
    }
}
