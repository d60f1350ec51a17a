/*
 * Moves the symbol grid to its first strategy row by forwarding to GridView.GoToFirstStrategyRow.
 * It uses a grid the owner injects through a write-only property and is enabled from construction.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using PMAdapterInterface.portfolio;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Перемещение в начало листа символов
    /// </summary>
    internal sealed class GoToFirstStrategyRowCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public GoToFirstStrategyRowCommand(UICommandContext _context) : base(UICommandID.GoToFirstStrategyRow, _context)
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
            view.GoToFirstStrategyRow();
        }
        #endregion //Methods

        #region Fields (Private)

        /// <summary>
        /// Stays null until GridView is set, and DoCmdID uses it unchecked, so the owner has to
        /// assign the grid before the command can run.
        /// </summary>
        private GridView view;
        #endregion //Fields
    }
}
