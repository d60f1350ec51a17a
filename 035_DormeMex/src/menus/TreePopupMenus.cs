/*
 * Defines four tree context menus, one for a single strategy, several strategies, signals and
 * symbols. Each menu passes a UICommandID to the base constructor and then adds its items in
 * display order, each item bound to one UICommandID of the commands collection. In every menu the
 * base constructor gets the same remove or clear command that also appears as an item. Paste and
 * apply items go through AddMenuItemForceUpdate, and all other items through AddMenuItem.
 */
using DormeMex.commands;
using DormeMex.Strings;

namespace DormeMex.menus
{
    /// <summary>Context menu of one strategy node; renaming is its default command.</summary>
    public class StrategyPopupMenu : TreePopupMenuBase
    {
        /// <summary>
        /// The remove-strategy ID given to the base is also the ID of the delete item below.
        /// </summary>
        public StrategyPopupMenu(ICommandsCollection _commands) : base(_commands, UICommandID.RemoveStrategy)
        {
            // The true argument is what marks renaming as this menu's default command.
            AddMenuItem(ResourceStr.RenameStrategyMenuItem, UICommandID.BeginRenameStrategy, true);
            AddMenuItem(ResourceStr.CloneStrategyMenuItem, UICommandID.CloneStrategy);
            AddMenuItem(ResourceStr.DeleteStrategyMenuItem, UICommandID.RemoveStrategy);
            // Separators split the menu into three groups: editing the strategy, clipboard and
            // CSV, and tree expansion.
            AddDelimiter();
            AddMenuItem(ResourceStr.CopyMenuItem, UICommandID.CopyStrategy);
            AddMenuItemForceUpdate(ResourceStr.PasteMenuItem, UICommandID.PasteStrategy);
            AddMenuItem(ResourceStr.CopyInstrumentsAsCSV, UICommandID.CopyCSVInstruments);
            AddMenuItem(ResourceStr.CopySignalsAsCSV, UICommandID.CopyCSVSignals);
            // The CSV paste item follows both CSV copy items, and like the plain paste item it is
            // added through AddMenuItemForceUpdate.
            AddMenuItemForceUpdate(ResourceStr.PasteWithCSV, UICommandID.PasteCSV);
            AddDelimiter();
            AddMenuItem(ResourceStr.ExpandMenuItem, UICommandID.TreeExpandAll);
            AddMenuItem(ResourceStr.CollapseMenuItem, UICommandID.TreeCollapseAll);
        }
    }

    /// <summary>Context menu of several selected strategies.</summary>
    public class StrategiesPopupMenu : TreePopupMenuBase
    {
        /// <summary>
        /// With several strategies selected, the menu leaves out rename, clone, plain copy and
        /// paste, and uses no separators.
        /// </summary>
        public StrategiesPopupMenu(ICommandsCollection _commands) : base(_commands, UICommandID.RemoveStrategy)
        {
            AddMenuItem(ResourceStr.DeleteStrategyMenuItem, UICommandID.RemoveStrategy);
            AddMenuItem(ResourceStr.CopyInstrumentsAsCSV, UICommandID.CopyCSVInstruments);
            AddMenuItem(ResourceStr.CopySignalsAsCSV, UICommandID.CopyCSVSignals);
            AddMenuItem(ResourceStr.ExpandMenuItem, UICommandID.TreeExpandAll);
            AddMenuItem(ResourceStr.CollapseMenuItem, UICommandID.TreeCollapseAll);
        }
    }

    /// <summary>Context menu of the signal list and its signals.</summary>
    public class SignalPopupMenu : TreePopupMenuBase
    {
        /// <summary>
        /// Signal removal is passed to the base here, and format is the item marked with true.
        /// </summary>
        public SignalPopupMenu(ICommandsCollection _commands) : base(_commands, UICommandID.RemoveSignal)
        {
            AddMenuItem(ResourceStr.AddSignalsMenuItem, UICommandID.AddSignals);
            AddMenuItem(ResourceStr.FormatSignalMenuItem, UICommandID.FormatSignal, true);
            AddMenuItem(ResourceStr.RemoveSignalMenuItem, UICommandID.RemoveSignal);
            AddDelimiter();
            AddMenuItem(ResourceStr.CopySignalsAsCSV, UICommandID.CopyCSVSignals);
            AddMenuItemForceUpdate(ResourceStr.PasteWithCSV, UICommandID.PasteCSV);
        }
    }

    /// <summary>Context menu of the symbol list and its symbols.</summary>
    public class SymbolPopupMenu : TreePopupMenuBase
    {
        /// <summary>
        /// Symbol menus pass instrument clearing to the base instead of a remove command.
        /// </summary>
        public SymbolPopupMenu(ICommandsCollection _commands) : base(_commands, UICommandID.ClearInstrument)
        {
            AddMenuItem(ResourceStr.InsertInstrumentsMenuItem, UICommandID.InsertTradeableSymbol);
            AddMenuItem(ResourceStr.FormatInstrumentMenuItem, UICommandID.FormatTradeableInstrument, true);
            AddMenuItem(ResourceStr.RemoveInstrumentMenuItem, UICommandID.ClearInstrument);
            AddDelimiter();
            AddMenuItem(ResourceStr.CopyInstrumentsAsCSV, UICommandID.CopyCSVInstruments);
            AddMenuItemForceUpdate(ResourceStr.PasteWithCSV, UICommandID.PasteCSV);
            // ApplyCSV appears only in the symbol menu.
            AddMenuItemForceUpdate(ResourceStr.ApplyWithCSV, UICommandID.ApplyCSV);
        }
    }
}
