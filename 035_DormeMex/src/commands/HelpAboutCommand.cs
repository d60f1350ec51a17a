/*
 * Registers a command under UICommandID.HelpAbout and sets m_enabled to true in the constructor,
 * so it starts out enabled.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ About окна
    /// </summary>
    internal sealed class HelpAboutCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public HelpAboutCommand(UICommandContext _context)
            : base(UICommandID.HelpAbout, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
        }
        #endregion //Methods
    }
}
