/*
 * Moves the symbol grid to its last strategy row by forwarding to GridView.GoToEndStrategyRow. The
 * grid is injected through a write-only property, and the command is enabled from construction.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using PMAdapterInterface.portfolio;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Перемещение в конец листа символов
    /// </summary>
    internal sealed class GoToEndStrategyRowCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public GoToEndStrategyRowCommand(UICommandContext _context)
            : base(UICommandID.GoToEndStrategyRow, _context)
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
            view.GoToEndStrategyRow();
        }
        #endregion //Methods

        #region Fields (Private)

        /// <summary>
        /// Null until the GridView property is assigned; DoCmdID dereferences it without a check,
        /// so assignment must come first.
        /// </summary>
        private GridView view;
        #endregion //Fields
    }
}
