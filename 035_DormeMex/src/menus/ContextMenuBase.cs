/*
 * Base for pop-up menus built from UI commands. Subclasses add items by command id, and each item
 * is created with this menu, the environment and the command resolved from the collection at that
 * moment.
 */
using DormeMex.commands;
 
using System.Windows.Forms;
using System.Collections.Generic;
using PMAdapterInterface.commands;
using ICommandsCollection = DormeMex.commands.ICommandsCollection;
using PMAdapterInterface.environment;


namespace DormeMex.menus
{
    class ContextMenuBase : ContextMenu
    {
        IEnvironment environment;
        ICommandsCollection commands;

        /// <summary>
        /// Holds every item created here, delimiters included, for as long as the menu exists.
        /// </summary>
        readonly List<ContextMenuItemUpdatable> items = new List<ContextMenuItemUpdatable>();

        public ContextMenuBase(IEnvironment _environment, ICommandsCollection _commands) : base()
        {
            this.environment = _environment;
            this.commands = _commands;
        }

        protected void AddMenuItem(string _name, UICommandID _id)
        {
            items.Add(new ContextMenuItemUpdatable(_name, this, environment, this.commands.GetCommand(_id)));
        }

        protected void AddMenuItem(string _name, UICommandID _id, Shortcut _shortcut)
        {
            items.Add(new ContextMenuItemUpdatable(_name, this, environment, this.commands.GetCommand(_id), false, _shortcut));
        }

        protected void AddMenuItemForceUpdate(string _name, UICommandID _id)
        {
            // Same as the plain item, but with the force-update flag set and no shortcut.
            items.Add(new ContextMenuItemUpdatable(_name, this, environment, this.commands.GetCommand(_id), true, Shortcut.None));
        }

        protected void AddDelimiter()
        {
            // A "-" item built from only the text and this menu, with no command attached.
            items.Add(new ContextMenuItemUpdatable("-", this ));
        }
    }
}
