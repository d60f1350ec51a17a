/*
 * Routes the copy hotkey by focus. When the grid control has focus, it looks up the
 * CopyGridSymbolsToClipboard command from the shared command factory and runs it; otherwise it
 * copies the current tree node. Both views are injected through write-only properties and must be
 * set before the command runs. Do creates a fresh command id and funnels into DoCmdID.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Команда - ctrl+c копирует в буфер элеменит из PortfolioTree или Grid 
    /// </summary>
    internal sealed class CopyByHotkeyCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public CopyByHotkeyCommand(UICommandContext _context)
            : base(UICommandID.CopyByHotkey, _context)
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
            if (gridView.Grid.Focused) // Если фокус на Grid то выполняем копирование в Grid
            {
                PMAdapterInterface.commands.ICommand command = commands.GetCommand(UICommandID.CopyGridSymbolsToClipboard);
                // If the grid has focus but the clipboard command is disabled, nothing is copied,
                // and control does not fall back to the tree.
                if (command.Enabled)
                {
                    command.Do();
                }
            }
            else // Иначе на Дерево
			{
                treeView.NodeCopy();
            }
        }

        public override void Do()
        {
            DoCmdID(IDSGeneratorNet.nextCmdID());
        }
        #endregion //Methods

        #region Fields (Private)

        private GridView gridView;
        private TreeView treeView;
        private readonly UICommandsFactory commands;
        #endregion //Fields
    }
}
