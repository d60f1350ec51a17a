/*
 * Three pop-up menus for the symbol grids, each a fixed list of command items and delimiters. All
 * three share format, remove, copy, paste and delete-row items. The tradeable grid adds move up
 * and move down, the informative grid leaves that group out, and the multi-selection menu formats
 * without adding. Paste is always added with the force-update flag and the other items without it.
 */
using DormeMex.commands;
using DormeMex.Strings;

namespace DormeMex.menus
{
    /// <summary>
    /// Pop-up menu for TradeableSymbolsGrid.
    /// </summary>
    class GridTrSymbolPopupMenu : ContextMenuBase
    {
        public GridTrSymbolPopupMenu(PMAdapterInterface.environment.IEnvironment _environment, ICommandsCollection _commands)
            : base(_environment, _commands)
        {
            AddMenuItem(ResourceStr.FormatInstrumentMenuItem, UICommandID.FormatInstrumentsWithAdding);
            AddMenuItem(ResourceStr.RemoveInstrumentMenuItem, UICommandID.ClearInstrument);

            AddMenuItem(ResourceStr.CopyMenuItem, UICommandID.CopyGridSymbolsToClipboard);
            // Paste is the only item added through the force-update variant.
            AddMenuItemForceUpdate(ResourceStr.PasteMenuItem, UICommandID.PasteGridSymbolsFromClipboard);

            AddDelimiter();

            AddMenuItem(ResourceStr.MoveUpMenuItem, UICommandID.MoveTradeableSymbolUp);
            AddMenuItem(ResourceStr.MoveDownMenuItem, UICommandID.MoveTradeableSymbolDown);

            AddDelimiter();

            AddMenuItem(ResourceStr.DeleteRowMenuItem, UICommandID.DeleteRow);
        }
    }

    /// <summary>
    /// Pop-up menu for InformativSymbolsGrid.
    /// </summary>
    class GridInfSymbolPopupMenu : ContextMenuBase
    {
        /// <summary>
        /// Same as the tradeable menu, minus the move up and move down group and its delimiter.
        /// </summary>
        public GridInfSymbolPopupMenu(PMAdapterInterface.environment.IEnvironment _environment, ICommandsCollection _commands)
            : base(_environment, _commands)
        {
            AddMenuItem(ResourceStr.FormatInstrumentMenuItem, UICommandID.FormatInstrumentsWithAdding);
            AddMenuItem(ResourceStr.RemoveInstrumentMenuItem, UICommandID.ClearInstrument);

            AddMenuItem(ResourceStr.CopyMenuItem, UICommandID.CopyGridSymbolsToClipboard);
            AddMenuItemForceUpdate(ResourceStr.PasteMenuItem, UICommandID.PasteGridSymbolsFromClipboard);

            AddDelimiter();

            AddMenuItem(ResourceStr.DeleteRowMenuItem, UICommandID.DeleteRow);
        }
    }

    /// <summary>
    /// Pop-up menu for TradeableSymbolsGrid if selected more than one cell.
    /// </summary>
    class GridSymbolMultiSelectPopupMenu : ContextMenuBase
    {
        public GridSymbolMultiSelectPopupMenu(PMAdapterInterface.environment.IEnvironment _environment, ICommandsCollection _commands)
            : base(_environment, _commands)
        {
            // Uses FormatSymbolsWithoutAdding where the single-selection menus use
            // FormatInstrumentsWithAdding.
            AddMenuItem(ResourceStr.FormatInstrumentMenuItem, UICommandID.FormatSymbolsWithoutAdding);
            AddMenuItem(ResourceStr.RemoveInstrumentMenuItem, UICommandID.ClearInstrument);

            AddMenuItem(ResourceStr.CopyMenuItem, UICommandID.CopyGridSymbolsToClipboard);
            AddMenuItemForceUpdate(ResourceStr.PasteMenuItem, UICommandID.PasteGridSymbolsFromClipboard);

            AddDelimiter();

            AddMenuItem(ResourceStr.MoveUpMenuItem, UICommandID.MoveTradeableSymbolUp);
            AddMenuItem(ResourceStr.MoveDownMenuItem, UICommandID.MoveTradeableSymbolDown);
            AddDelimiter();

            AddMenuItem(ResourceStr.DeleteRowMenuItem, UICommandID.DeleteRow);
        }
    }
}
