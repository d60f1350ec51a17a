/*
 * Handles the delete hotkey only when the grid control has focus. It fetches ClearInstrument from
 * the command factory taken from the context and runs it if that command is enabled. With focus
 * elsewhere DoCmdID does nothing, and GridView must be set before it runs.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Команда - удаление инструмента в символе, del
    /// </summary>
    internal sealed class DeleteByHotkeyCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public DeleteByHotkeyCommand(UICommandContext _context)
            : base(UICommandID.DeleteByHotkey, _context)
        {
            m_enabled = true;
            this.commands = _context.UICommandFactory;
        }
        #endregion //Constructors

        #region Properties (Public)
        public GridView GridView
        {
            set
            {
                gridView = value;
            }
        }

        public TreeView TreeView
        {
            set
            {
                treeView = value;
            }
        }
        #endregion //Properties

        #region Methods (Public)
        public override void DoCmdID(int cmdID)
        {
            if (gridView.Grid.Focused) // Если фокус на Grid то выполняем удаление в Grid
            {
                // Resolved on each call rather than cached, so the Enabled state of
                // ClearInstrument is read fresh every time DoCmdID runs.
                PMAdapterInterface.commands.ICommand command = commands.GetCommand(UICommandID.ClearInstrument);
                if (command.Enabled)
                {
                    command.Do();
                }
            }
        }
        #endregion //Methods

        #region Fields (Private)

        private GridView gridView;
        private TreeView treeView;
        private readonly UICommandsFactory commands;
        #endregion //Fields
    }
}
