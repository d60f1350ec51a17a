/*
 * Selects every strategy symbol row in the symbol grid by delegating to the injected GridView's
 * SelelectAllStrategySymbols. The command keeps no state beyond that reference and is enabled from
 * construction.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using PMAdapterInterface.portfolio;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// CTRL+A Выделить все инструменты стратегий
    /// </summary>
    internal sealed class GridSelectAllStrategySymbolsCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public GridSelectAllStrategySymbolsCommand(UICommandContext _context)
            : base(UICommandID.GridSelectAllStrategySymbols, _context)
        {
            m_enabled = true;
        }
        #endregion //Constructors

        #region Properties (Public)
        public GridView GridView
        {
            set
            {
                view = value;
            }
        }
        #endregion //Properties

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            view.SelelectAllStrategySymbols();
        }
        #endregion //Methods

        #region Fields (Private)

        /// <summary>
        /// Assigned only through the write-only GridView property; DoCmdID reads it without a null
        /// check, so it must be set before the command runs.
        /// </summary>
        private GridView view;
        #endregion //Fields
    }

}
