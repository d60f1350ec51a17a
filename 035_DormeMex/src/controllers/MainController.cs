/*
 * Builds the UI command factory from the main form's environment, portfolio manager and the form
 * itself, and exposes it only as a command collection.
 */
using DormeMex.commands;
using PMAdapterInterface.commands;
using ICommandsCollection = DormeMex.commands.ICommandsCollection;

namespace DormeMex.controllers
{
    public class MainController
    {
        readonly UICommandsFactory commands;

        readonly MainForm mainForm;

        public MainController(MainForm _mainForm)
        {
            this.mainForm = _mainForm;
            commands = new UICommandsFactory(mainForm.Environment, mainForm.PortfolioManager, mainForm);
        }

        public ICommandsCollection Commands
        {
            get { return commands; }
        }
    }
}
