/*
 * Binds menu items to commands so that each item's Enabled state follows its command and the
 * current real-time mode. Clicking an item logs a UI action with a fresh command ID, then runs the
 * command. MenuUpdatable registers items, listens for SwitchRTmodeOn and SwitchRTmodeOff
 * notifications, and passes the new mode to every registered item; disposing it unhooks each
 * item's handlers. ContextMenuItemUpdatable does the same enabling and logging for classic
 * context-menu items, and logs a second, linked ID before running the command.
 */
namespace DormeMex.views
{
    using PMAdapterInterface.environment;
    using PMAdapterInterface.commands;
    using ICommandsCollection = DormeMex.commands.ICommandsCollection;
    using System.Collections.Generic;
	using System.Windows.Forms;
    using BugSlayerClientNET;
    using DormeMex.commands;
    using eltavio;
	public class MenuUpdatable : System.IDisposable
	{
		private readonly ICommandsCollection commands;
		private readonly MenuStrip owner;
		private readonly IEnvironment m_environment;
        private EUIElementType _uitype = EUIElementType.eUIMenu;
        public EUIElementType UIType { get { return _uitype; } }
		private readonly List<MenuItemUpdatable> items = new List<MenuItemUpdatable>();
		/// <summary>
		/// Both real-time mode notifications are subscribed at construction. The stored uitype is
		/// passed to every registered item, so click logs record the element type.
		/// </summary>
		public MenuUpdatable(IEnvironment _environment, ICommandsCollection _commands, MenuStrip _owner, EUIElementType _uitype)
		{
            this._uitype = _uitype;
			commands = _commands;
			owner = _owner;
			m_environment = _environment;
			m_environment.ChangesNotifier.Subscribe(ChangesCategory.SwitchRTmodeOn, OnSwitchRTModeOn);
			m_environment.ChangesNotifier.Subscribe(ChangesCategory.SwitchRTmodeOff, OnSwitchRTModeOff);
		}

		/// <summary>
		/// The SwitchRTmodeOn payload must be a boxed Mode, or the cast throws.
		/// </summary>
		private void OnSwitchRTModeOn(object data)
		{
			SetMode((Mode)data);
		}

		public void SetMode(Mode _m)
		{
			foreach (MenuItemUpdatable _c in items)
				_c.SwitchMode(_m);
		}

		/// <summary>
		/// Switching real-time mode off ignores the payload and resets every item to
		/// CurrentMode_Default.
		/// </summary>
		private void OnSwitchRTModeOff(object data)
		{
			SetMode(Mode.CurrentMode_Default);
		}

        /// <summary>
        /// Plain registration: Enabled comes from the command, gated by the default mode.
        /// </summary>
        public void RegisterItem(ToolStripMenuItem item, UICommandID _id)
        {
            items.Add(new MenuItemUpdatable(_uitype, item, commands.GetCommand(_id)));
        }

        /// <summary>
        /// Mode-driven registration: after the first mode switch, the item's Enabled depends only
        /// on whether the current mode fits _mode.
        /// </summary>
        public void RegisterItem(ToolStripMenuItem item, UICommandID _id, Mode _mode)
        {
            items.Add(new MenuItemUpdatable(_uitype, item, commands.GetCommand(_id), _mode));
        }

        /// <summary>
        /// Also refreshes the item each time the owning MenuStrip activates, with CurrentMode_All
        /// as the allowed mode set.
        /// </summary>
        public void RegisterItemUpdateOnShow(ToolStripMenuItem item, UICommandID _id)
        {
            items.Add(new MenuItemUpdatable(_uitype, item, commands.GetCommand(_id), owner, Mode.CurrentMode_All));
        }
        public void RegisterItemUpdateOnShow(ToolStripMenuItem item, UICommandID _id, Mode _mode)
        {
            items.Add(new MenuItemUpdatable(_uitype, item, commands.GetCommand(_id), owner, _mode));
        }        

        public void RegisterConditionalCommandItem(ToolStripMenuItem item, UICommandID _id)
        {
            items.Add(new ConditionalCommandItem(_uitype, item, commands.GetCommand(_id)));
        }
        /// <summary>
        /// Unhooks each item's click, command and menu-activation handlers; the items list itself
        /// is kept.
        /// </summary>
        public void Dispose()
        {
            foreach (MenuItemUpdatable _c in items)
                _c.Dispose();
        }
    }
    class MenuItemUpdatable : System.IDisposable
    {
        private readonly MenuStrip owner;
        protected readonly ToolStripMenuItem item;
        protected readonly ICommand command;
        /// <summary>
        /// Set only by the four-argument constructor. When true, Enabled follows the mode alone
        /// once SwitchMode runs.
        /// </summary>
        private bool mode_updatable;
        /// <summary>
        /// Used as a bit mask: the current mode fits when cur &amp; m_mode_t equals cur. For
        /// example, mask A|B accepts A and A|B but rejects C.
        /// </summary>
        private readonly Mode m_mode_t;
        private Mode m_current;
        private DormeMex.commands.EUIElementType _uitype;
        public MenuItemUpdatable(DormeMex.commands.EUIElementType _uitype, ToolStripMenuItem _item, ICommand _command)
            : this(_uitype, _item, _command, null, Mode.CurrentMode_Default)
        {
        }
        /// <summary>
        /// Chaining runs the five-argument constructor first, which calls UpdateState while
        /// mode_updatable is still false. The initial Enabled therefore comes from the command, and
        /// only later mode switches apply the mode-only rule.
        /// </summary>
        public MenuItemUpdatable(DormeMex.commands.EUIElementType _uitype, ToolStripMenuItem _item, ICommand _command, Mode _mode)
            : this(_uitype, _item, _command, null, _mode)
        {
            mode_updatable = true;
            m_current = Mode.CurrentMode_Default;
        }
        public MenuItemUpdatable(DormeMex.commands.EUIElementType _uitype, ToolStripMenuItem _item, ICommand _command, MenuStrip _owner, Mode _mode)
        {
            this._uitype = _uitype;
            item = _item;
            command = _command;
            owner = _owner;
            m_mode_t = _mode;
            m_current = Mode.CurrentMode_Default;
            item.Click += ClickHandler;
            command.Changed += CommandChangedHandler;
            UpdateState();
            if (owner != null)
                owner.MenuActivate += OnMenuActivate;
        }

        private void UpdateState()
        {
            // && binds tighter than ||, so EnabledAlways enables the item in any mode. Otherwise
            // the command must be enabled and the current mode must fit the mask. Mode-driven
            // items are left untouched here.
            if (!mode_updatable)
                item.Enabled = command.EnabledAlways || command.Enabled && m_current == (m_current & m_mode_t);
        }

        /// <summary>
        /// Mode-driven items switch on the mask alone; other items are re-evaluated together with
        /// the command state.
        /// </summary>
        public void SwitchMode(Mode cur)
        {
            m_current = cur;
            if (mode_updatable)
                item.Enabled = cur == (cur & m_mode_t);
            else
                UpdateState();
        }

        private void CommandChangedHandler(object data)
        {
            UpdateState();
        }

        /// <summary>
        /// Each click draws a new command ID, logs the item's text under the P6 tag with the
        /// element type cast by number, and runs the command with that ID.
        /// </summary>
        private void ClickHandler(object sender, System.EventArgs e)
        {
            int _cmdID = IDSGeneratorNet.nextCmdID();
            BSClientNET.WriteTALog("P6", new PortfolioUIAction(_cmdID, (CSGeneratorEnums.EUIElementType)_uitype, item.Text));
            Do(_cmdID);
        }

        /// <summary>
        /// A NotImplementedException from DoCmdID falls back to the plain Do, so the command still
        /// runs, just without the ID.
        /// </summary>
        protected virtual void Do(int cmdID)
        {
            try
            {
                command.DoCmdID(cmdID);
            }
            catch (System.NotImplementedException)
            {
                command.Do();
            }
        }
        protected virtual void Do()
        {
            command.Do();
        }

        private void OnMenuActivate(object sender, System.EventArgs e)
        {
            UpdateState();
        }

        /// <summary>
        /// Must be called to drop the handlers added in the constructor; until then, the item and
        /// the command keep references to this object.
        /// </summary>
        public void Dispose()
        {
            item.Click -= ClickHandler;
            command.Changed -= CommandChangedHandler;
            if (owner != null)
                owner.MenuActivate -= OnMenuActivate;
        }
    }
    class ConditionalCommandItem : MenuItemUpdatable
    {
        public ConditionalCommandItem(DormeMex.commands.EUIElementType _uitype, ToolStripMenuItem _item, ICommand _command)
            : base(_uitype, _item, _command)
        {
        }
        /// <summary>
        /// Runs the command only when it is enabled at the moment of the call.
        /// </summary>
        protected override void Do()
        {
            if (command.Enabled)
                command.Do();
        }
    }
    /// <summary>
    /// The constraint requires the menu type to derive from ContextMenuBase and also implement
    /// IMenuAction.
    /// </summary>
    class ContextMenuItemUpdatable<TMenu> where TMenu : DormeMex.menus.ContextMenuBase, IMenuAction
    {
        protected readonly TMenu menu;
        private PMAdapterInterface.environment.IEnvironment environment;
        private readonly System.Windows.Forms.MenuItem item;
        protected readonly PMAdapterInterface.commands.ICommand command;

        /// <summary>
        /// Creates the MenuItem with ClickHandler attached and adds it to the menu. Enabled mirrors
        /// command.Enabled and is refreshed on each Changed event.
        /// </summary>
        public ContextMenuItemUpdatable(string _name, TMenu _menu, PMAdapterInterface.environment.IEnvironment _environment, PMAdapterInterface.commands.ICommand _command)
        {
            menu = _menu;
            environment = _environment;
            item = new System.Windows.Forms.MenuItem(_name, ClickHandler);
            menu.MenuItems.Add(item);
            command = _command;
            command.Changed += CommandChangedHandler;
            UpdateState();
        }

        private void UpdateState()
        {
            item.Enabled = command.Enabled;
        }

        private void CommandChangedHandler(object data)
        {
            UpdateState();
        }
        /// <summary>
        /// Label-only form: it adds a bare text item and leaves item and command null, so no
        /// enabling or click handling is set up.
        /// </summary>
        public ContextMenuItemUpdatable(string _name, TMenu _menu)
        {
            menu = _menu;
            menu.MenuItems.Add(_name);
        }
        /// <summary>
        /// The first ID tags the logged menu action. WriteTALogCommandGenerateCommand links the
        /// second ID to it, and the second is the one passed to the command.
        /// </summary>
        private void ClickHandler(object sender, System.EventArgs e)
        {
            int _cmdID = BugSlayerClientNET.IDSGeneratorNet.nextCmdID();
            BugSlayerClientNET.BSClientNET.WriteTALog("P6", new eltavio.PortfolioUIAction(_cmdID, CSGeneratorEnums.EUIElementType.eUIMenu, item.Text));
            int _nextID = BugSlayerClientNET.IDSGeneratorNet.nextCmdID();
            BugSlayerClientNET.BSClientNET.WriteTALogCommandGenerateCommand(_cmdID, _nextID);
            Do(_nextID);
        }
        /// <summary>
        /// Same NotImplementedException fallback as MenuItemUpdatable.Do(int).
        /// </summary>
        protected virtual void Do(int cmdID)
        {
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
