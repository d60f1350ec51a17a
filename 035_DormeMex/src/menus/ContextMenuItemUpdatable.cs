namespace DormeMex.menus
{
    using System.Windows.Forms;
    using PMAdapterInterface.commands;
    using PMAdapterInterface.environment;

    /// <summary>
    /// An item of a grid context menu bound to a command: enabled with the command, and, when forced,
    /// checked again each time the menu pops up. Clicking runs the command under a new command id.
    /// </summary>
    class ContextMenuItemUpdatable
    {
        private readonly MenuItem item;
        private readonly ICommand command;

        public ContextMenuItemUpdatable(string _name, ContextMenuBase _menu, IEnvironment _environment, ICommand _command)
            : this(_name, _menu, _environment, _command, false, Shortcut.None)
        {
        }

        public ContextMenuItemUpdatable(string _name, ContextMenuBase _menu, IEnvironment _environment, ICommand _command, bool _force_update, Shortcut _shortcut)
        {
            command = _command;
            item = new MenuItem(_name, ClickHandler, _shortcut);
            _menu.MenuItems.Add(item);
            command.Changed += data => item.Enabled = command.Enabled;
            item.Enabled = command.Enabled;
            if (_force_update)
                _menu.Popup += (s, e) => item.Enabled = command.Enabled;
        }

        public ContextMenuItemUpdatable(string _name, ContextMenuBase _menu)
        {
            _menu.MenuItems.Add(_name);
        }

        private void ClickHandler(object sender, System.EventArgs e)
        {
            int cmdID = BugSlayerClientNET.IDSGeneratorNet.nextCmdID();
            BugSlayerClientNET.BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(cmdID, CSGeneratorEnums.EUIElementType.eUICtxMenu, item.Text));
            try
            {
                command.DoCmdID(cmdID);
            }
            catch (System.NotImplementedException)
            {
                command.Do();
            }
        }
    }
}
