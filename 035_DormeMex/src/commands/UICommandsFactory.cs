/*
 * Builds the main window's command table. Every command constructor gets a shared context that
 * names this factory, and AddCommand stores commands by ID. After the explicit commands are made,
 * each remaining ID whose name also exists in the portfolio manager's CommandID enum gets a
 * wrapping command. GetCommand reads the table, and Refresh and Dispose walk it. Refresh also
 * swaps the portfolio manager that CreateDynamicCommand forwards to.
 */
namespace DormeMex.commands
{
    using System;
    using System.Collections.Generic;
    using PMAdapterInterface.commands;
    using PMAdapterInterface.environment;
    using PMAdapterInterface.portfolio;
    using PortfolioCommon;

    /// <summary>
    /// The UI commands of the main window, one per UICommandID. Each command registers itself here when
    /// it is created; an ID that no UI command handles is served by a wrap of the portfolio manager's
    /// command of the same name.
    /// </summary>
    public class UICommandsFactory : ICommandsCollection, IDisposable
    {
        /// <summary>
        /// Holds one command per ID; a later registration under the same ID replaces the earlier
        /// one.
        /// </summary>
        private readonly Dictionary<UICommandID, ICommand> commands = new Dictionary<UICommandID, ICommand>();
        private IPortfolioManager portfolioManager;

        public UICommandsFactory(IEnvironment _environment, IPortfolioManager _portfolioManager, MainForm _mainForm)
        {
            portfolioManager = _portfolioManager;
            // The context carries this factory, so commands can register while this constructor is
            // still running.
            UICommandContext ctx = new UICommandContext(_environment, _portfolioManager, _mainForm, this);

            new NewPortfolioCommand(ctx);
            new SavePortfolioCommand(ctx);
            new SavePortfolioAsCommand(ctx);
            new LoadPortfolioCommand(ctx);
            new ExitAppCommand(ctx);
            new RestartWithDefaultCommand(ctx);
            new HelpAboutCommand(ctx);
            new ViewPreferencesCommand(ctx);

            new ViewDataRangeCommand(ctx);
            new ViewStrategyTreeCommand(ctx);
            new ViewSymbolListCommand(ctx);
            new ViewPortfolioSettingsCommand(ctx);
            new ViewRTProgressCommand(ctx);
            new ViewATOPTCommand(ctx);
            new ViewPortfolioGraphCommand(ctx);
            new ViewPortfolioGraphSettingsCommand(ctx);
            new ViewStrategyDetailsCommand(ctx);

            new BackTestCommand_UI(ctx);
            new RTBackTestCommand_UI(ctx);
            new AutoTradeCommand_UI(ctx);
            new FinishRTCommand_UI(ctx);
            new OptimizationCommand_UI(ctx);
            new AddStrategyCommand_UI(ctx);
            // The true and false variants must register under different IDs; otherwise the second
            // would replace the first in the table.
            new CheckcedStrategiesCommand_UI(ctx, true);
            new CheckcedStrategiesCommand_UI(ctx, false);
            new TreeCheckedCommand(true, ctx);
            new TreeCheckedCommand(false, ctx);
            new TreeCheckedCommand(null, ctx);
            new TreeExpandCollapsedAllCommand(true, ctx);
            new TreeExpandCollapsedAllCommand(false, ctx);
            new BeginRenameStrategyCommand(ctx);
            new EndRenameStrategyCommand(ctx);
            // One class serves these six CSV IDs, with one instance per ID.
            foreach (UICommandID id in new[] { UICommandID.CopyCSVInstruments, UICommandID.CopyCSVSignals, UICommandID.PasteAllCSV, UICommandID.PasteCSV, UICommandID.ApplyAllCSV, UICommandID.ApplyCSV })
                new CopyPasteCSVCommand_UI(id, ctx);
            new CopyByHotkeyCommand(ctx);
            new PasteByHotkeyCommand(ctx);
            new DeleteByHotkeyCommand(ctx);
            new GridSelectAllStrategySymbolsCommand(ctx);
            new GoToFirstStrategyRowCommand(ctx);
            new GoToEndStrategyRowCommand(ctx);
            // Wraps are made below only for IDs left free, so every explicit command must be
            // created before that loop.
            new EmptyCommand(ctx);

            // The name check against CommandID keeps ToCommandID from throwing for an ID that has
            // no matching manager command.
            foreach (UICommandID id in Enum.GetValues(typeof(UICommandID)))
                if (!commands.ContainsKey(id) && Enum.IsDefined(typeof(CommandID), id.ToString()))
                    new UIBaseWrapCommand(id, ctx);
        }

        internal void AddCommand(UICommandID _id, ICommand _command)
        {
            commands[_id] = _command;
        }

        /// <summary>The portfolio manager's command ID of the same name.</summary>
        internal static CommandID ToCommandID(UICommandID _id)
        {
            // Matching is by enum name, not by numeric value; Enum.Parse throws ArgumentException
            // for a name that CommandID lacks.
            return (CommandID)Enum.Parse(typeof(CommandID), _id.ToString());
        }

        public ICommand GetCommand(UICommandID id)
        {
            // Throws KeyNotFoundException for an ID that no UI command took and that CommandID
            // does not name, and for every ID after Dispose.
            return commands[id];
        }

        public IDynamicCommand CreateDynamicCommand(UICommandID id, ICurrentContext _context)
        {
            // Forwards to the current portfolio manager, which Refresh can replace.
            return portfolioManager.Commands.CreateDynamicCommand(ToCommandID(id), _context);
        }

        public void Refresh(IPortfolioManager _portfolioManager)
        {
            portfolioManager = _portfolioManager;
            // Commands that are not a BaseCommand are skipped here and in Dispose.
            foreach (ICommand c in commands.Values)
            {
                BaseCommand b = c as BaseCommand;
                if (b != null)
                    b.Refresh();
            }
        }

        public void Dispose()
        {
            foreach (ICommand c in commands.Values)
            {
                BaseCommand b = c as BaseCommand;
                if (b != null)
                    b.Dispose();
            }
            // After clearing, the factory holds no commands.
            commands.Clear();
        }
    }
}
