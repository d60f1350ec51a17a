using BugSlayerClientNET;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Фиктивная команда, которая ничего не выполняет.
    /// Она нужня как заглушка для тех команд, для
    /// которых нет реализации.
    /// </summary>
    internal sealed class EmptyCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public EmptyCommand(UICommandContext _context)
            : base(UICommandID.Empty, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Methods (Public)
        /// <summary>
        /// Obtains a fresh command id from IDSGeneratorNet on each call, so every run of the
        /// placeholder uses its own id.
        /// </summary>
        public override void Do()
        {
            DoCmdID(IDSGeneratorNet.nextCmdID());
        }

        /// <summary>
        /// Does nothing; menu items without an implementation are bound to this command.
        /// </summary>
        public override void DoCmdID(int cmdID)
        {
        }
        #endregion //Methods
    }
}
