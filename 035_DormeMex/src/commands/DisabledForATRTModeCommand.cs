namespace DormeMex.commands
{
    /// <summary>
    /// Base class for commands which disabled in trading and rt trading modes.
    /// </summary>
    abstract class DisabledForATRTModeCommand : UIBaseCommand
    {
        protected DisabledForATRTModeCommand(UICommandID _id, UICommandContext _context)
            : base(_id, _context)
        {
            m_enabled = true;
            // Re-evaluated whenever the trading mode changes.
            AddChangeCategory(PMAdapterInterface.environment.ChangesCategory.TradingModeChanged);
        }

        public override bool UpdateState()
        {
            // Disabled while in AT or RT mode; always reports a change.
            m_enabled = !m_environment.IsCurrentModeATorRT;
            return true;
        }
    }
}
