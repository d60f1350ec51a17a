/*
 * Builds a WinForms context menu for a tree from command IDs, pairing each menu item with a
 * command through TreeContextMenuItemUpdatable. The wrapper keeps each item's enabled state in
 * step with its command through the command's Changed event, and optionally on every popup. Show
 * refreshes all items and records the tree node before opening. Clicking an item runs its command
 * with that node, and the delete key and the default item reach commands through the same menu.
 */
using System.Windows.Forms; 
using Aga.Controls.Tree; 
using System.Collections.Generic; 
using DormeMex.commands; 
using PMAdapterInterface.commands;
using ICommandsCollection = DormeMex.commands.ICommandsCollection;
using DormeMex.Controls;
namespace DormeMex.menus
{
    public class TreePopupMenuBase : ContextMenu
    {
        /// <summary>
        /// Chains to the one-argument constructor first so commands is set before the delete
        /// command is looked up; only this constructor sets onDeleteCommand.
        /// </summary>
        public TreePopupMenuBase(ICommandsCollection _commands, UICommandID _onDeleteCommand)
            : this(_commands)
        {
            onDeleteCommand = commands.GetCommand(_onDeleteCommand);
        }
        private readonly System.Collections.Generic.List<TreeContextMenuItemUpdatable> items = new System.Collections.Generic.List<TreeContextMenuItemUpdatable>();
        private readonly ICommandsCollection commands;
        private Aga.Controls.Tree.TreeNodeAdv node;
        protected ICommand onDeleteCommand;
        public TreePopupMenuBase(ICommandsCollection _commands)
        {
            this.commands = _commands;
        }
        protected void AddMenuItem(string _name, UICommandID _id)
        {
            AddMenuItem(_name, _id, false);
        }
        protected void AddMenuItem(string _name, UICommandID _id, bool is_default)
        {
            // The wrapper adds its MenuItem to this menu itself, so items appear in the order
            // these calls are made.
            this.items.Add(new TreeContextMenuItemUpdatable(_name, this, this.commands.GetCommand(_id), false, is_default));
        }
        protected void AddMenuItemForceUpdate(string _name, UICommandID _id)
        {
            AddMenuItemForceUpdate(_name, _id, false);
        }
        protected void AddMenuItemForceUpdate(string _name, UICommandID _id, bool is_default)
        {
            this.items.Add(new TreeContextMenuItemUpdatable(_name, this, this.commands.GetCommand(_id), true, is_default));
        }
        protected void AddDelimiter()
        {
            // WinForms shows a "-" caption as a separator; this entry has no command.
            this.items.Add(new TreeContextMenuItemUpdatable("-", this));
        }
        public Aga.Controls.Tree.TreeNodeAdv Node
        {
            get
            {
                return this.node;
            }
        }
        public void Show(Control control, System.Drawing.Point pos, Aga.Controls.Tree.TreeNodeAdv _node)
        {
            // Enabled states are refreshed and the node is stored before showing, because item
            // clicks read Node to pass it to their command.
            this.items.ForEach(item => item.CheckEnabled());
            this.node = _node;
            Show(control, pos);
        }
        public void OnDeleteKey()
        {
            // Null when built without a delete command ID, in which case the key is ignored.
            if (null == onDeleteCommand)
            {
                return;
            }

            if (onDeleteCommand.Enabled)
            {
                onDeleteCommand.Do();
            }
        }
        public void ExecuteDefaultCmd(TreeViewDragDrop tree, TreeNodeAdv node)
        {
            // Only the first item marked default runs, and only if its command is enabled; with no
            // default item nothing happens.
            foreach (TreeContextMenuItemUpdatable item in items)
            {
                if (item.IsDefault)
                {
                    item.Execute();
                    break;
                }
            }
        }
    }

    class TreeContextMenuItemUpdatable
    {
        private readonly System.Windows.Forms.MenuItem item;
        private readonly TreePopupMenuBase menu;
        private readonly ICommand command;
        public TreeContextMenuItemUpdatable(string _name, TreePopupMenuBase _menu, ICommand _command, bool _force_update, bool is_default)
        {
            menu = _menu;
            IsDefault = is_default;
            item = new System.Windows.Forms.MenuItem(_name, (_object, args) => Execute()); 
            item.DefaultItem = IsDefault;
            menu.MenuItems.Add(item);
            this.command = _command;
            command.Changed += data => CheckEnabled();
            item.Enabled = command.Enabled;
            if (_force_update)
            {
                // Force-update items also re-read Enabled each time the menu pops up.
                menu.Popup += (obj, args) => item.Enabled = command.Enabled;
            }
        }
        public void CheckEnabled()
        {
            // Separator entries have neither item nor command, so this does nothing for them.
            if (null != this.item && null != command)
            {
                this.item.Enabled = command.Enabled;
            }
        }
        public TreeContextMenuItemUpdatable(string _name, TreePopupMenuBase _menu)
        {
            menu = _menu;
            menu.MenuItems.Add(_name);
        }
        public bool IsDefault
        {
            get; private set;
        }

        public void Execute()
        {
            if (command.Enabled)
            {
                // Passes the node recorded by the menu's last Show, which is null before the first
                // one.
                this.command.Do(menu.Node);
            }
        }
    }
}
