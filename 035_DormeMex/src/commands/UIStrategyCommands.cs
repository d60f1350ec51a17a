/*
 * UI commands that add a strategy under a free default name and that check or uncheck every
 * strategy in the portfolio. The add command picks the name itself and passes it to the wrapped
 * business command as data.
 */
using DormeMex.Common;

using PMAdapterInterface.portfolio;
using PMAdapterInterface.environment;

namespace DormeMex.commands
{
    /// <summary>
    /// Command for creating new GroupOfStrategies(Strategy) and adding it to the main portfolio.
    /// </summary>
    sealed class AddStrategyCommand_UI : UIBaseWrapCommand
    {
        readonly IPortfolioManager portfolioManager;

        public AddStrategyCommand_UI(UICommandContext _context) : base(UICommandID.AddStrategy, _context)
        {
            m_enabled = true;
            portfolioManager = _context.PortfolioManager;
        }

        // Finds a new free name (Format is "Strategy1","Strategy2",... and so on)
        public override void DoCmdID(int cmdID)
        {
            // The scan restarts from the first strategy each time the candidate name is taken.
            // With Strategy1 and Strategy2 present, Strategy1 matches and ind becomes 2; the
            // rescan matches Strategy2 and ind becomes 3; the next full scan finds no match, so
            // Strategy3 is used.
            int ind = 1;
            string name = Strings.ResourceStr.Strategy + ind;

            for (int i = 0; i < portfolioManager.Strategies.Count; i++)
            {
                if (portfolioManager.Strategies[i].Name == name)
                {
                    name = Strings.ResourceStr.Strategy + ++ind;
                    i = -1;
                }
            }

            // Goes to the inherited wrapper overload, which forwards the id and the chosen name to
            // the business command.
            DoCmdID(cmdID, name);
        }
    }


    /// <summary>
    /// Command for checking/unchecking all strategies in portfolio.
    /// </summary>
    sealed class CheckcedStrategiesCommand_UI : UIBaseCommand
    {
        readonly IPortfolioManager portfolioManager;

        public CheckcedStrategiesCommand_UI(UICommandContext _context, bool isCheck)
            : base(isCheck ? UICommandID.CheckAllStrategies : UICommandID.UncheckAllStrategies, _context)
        {
            m_enabled = true;
            portfolioManager = _context.PortfolioManager;
        }

        public override void Do()
        {
            for (int i = 0; i < portfolioManager.Strategies.Count; i++)
            {
                // Only strategies whose Enabled differs from the target are toggled, so all of
                // them end up equal to it; an empty list does nothing.
                if (portfolioManager.Strategies[i].Enabled != (id == UICommandID.CheckAllStrategies))
                {
                    portfolioManager.Strategies[i].Enabled = !portfolioManager.Strategies[i].Enabled;
                }
            }

        }

        public override void DoCmdID(int cmdID)
        {
            Do();
        }

        public override void Do(object _data)
        {
            Do();
        }

        public override void DoCmdID(int cmdID, object _data)
        {
            Do();
        }

        public override bool Enabled
        {
            // Computed from the trading mode on each read rather than from m_enabled.
            get
            {
                return !m_environment.IsCurrentModeATorRT;
            }
        }
    }
}
