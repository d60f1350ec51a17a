/*
 * Extends the shared command context with the UI environment and the UI command factory, so UI
 * commands get both from one object. UIBaseCommand takes the factory from here to register itself.
 * Both values are set once in the constructor and are only read afterward.
 */
using PMAdapterInterface.portfolio;
using PMAdapterInterface.environment;

using DormeMex;
using DormeMex.Common;
using PortfolioCommon;

namespace DormeMex.commands
{
    sealed class UICommandContext : CommandContext
    {
        readonly IUIEnvironment uIEnvironment;
        readonly UICommandsFactory uICommandsFactory;

        public UICommandContext(IEnvironment _environment, IPortfolioManager _portfolioManager, IUIEnvironment _UIEnvironment, UICommandsFactory _uICommandsFactory)
            : base(_environment, _portfolioManager)
        {
            uIEnvironment = _UIEnvironment;
            uICommandsFactory = _uICommandsFactory; 
        }

        public IUIEnvironment UIEnvironment
        {
            get
            {
                return uIEnvironment;
            }
        }

        public UICommandsFactory UICommandFactory
        {
            get
            {
                return uICommandsFactory;
            }
        }
    }
}
