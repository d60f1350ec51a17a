/*
 * Base for UI commands: it hands the context's environment to BaseCommand, keeps the command id
 * and UI environment, and registers itself with the context's command factory under that id.
 */
using PortfolioCommon;
using DormeMex.Common;

namespace DormeMex.commands
{
    abstract class UIBaseCommand : BaseCommand
    {
        protected readonly UICommandID id;
        protected readonly IUIEnvironment UIEnvironment;

        protected UIBaseCommand(UICommandID _id, UICommandContext _context) : base(_context.Environment)
        {
            id = _id;
            UIEnvironment = _context.UIEnvironment;
            _context.UICommandFactory.AddCommand(id, this);
        }

    }
}
