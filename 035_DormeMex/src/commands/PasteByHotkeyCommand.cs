/*
 * Routes the paste hotkey by focus. With the grid control focused, it resolves
 * PasteGridSymbolsFromClipboard from the shared command factory and runs it; otherwise it pastes
 * into the tree via NodePaste. GridView and TreeView are injected through write-only properties
 * and must both be set before use. Do generates a new command id with IDSGeneratorNet and passes
 * it to DoCmdID.
 */
using BugSlayerClientNET;
using DormeMex.Controls;
using DormeMex.views;

namespace DormeMex.commands
{
    /// <summary>
    /// Команда - вставка инструмента в символ из буфера обмена, ctrl+v
    /// </summary>
    internal sealed class PasteByHotkeyCommand : UIBaseCommand
    {
        #region Constructors (Public)

        public PasteByHotkeyCommand(UICommandContext _context)
            : base(UICommandID.PasteByHotkey, _context)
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
            if (gridView.Grid.Focused) // Если фокус на Grid то выполняем вставку в Grid
            {
                PMAdapterInterface.commands.ICommand command = commands.GetCommand(UICommandID.PasteGridSymbolsFromClipboard);
                // If the grid is focused and the clipboard command is disabled, no paste happens
                // at all; the tree branch is taken only when the grid lacks focus.
                if (command.Enabled)
                {
                    command.Do();
                }
            }
            else // Иначе на Дерево
            {
                treeView.NodePaste();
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
