/*
 * Registers under UICommandID.ViewStrategyDetails with m_enabled false at construction, and
 * reports itself enabled only while the environment's CurrentMode equals Mode.AT_OPT.
 */
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Показ окна менеджера стратегий
    /// </summary>
    internal sealed class ViewStrategyDetailsCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public ViewStrategyDetailsCommand(UICommandContext _context)
            : base(UICommandID.ViewStrategyDetails, _context)
        {
            m_enabled = false;
        }
        #endregion //Constructors

        #region Methods (Public)
        /// <summary>
        /// Checks the mode each time Enabled is read, so availability tracks the current mode
        /// instead of the stored m_enabled flag.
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
        }
        #endregion //Methods
    }
}
