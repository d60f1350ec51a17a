using System.Windows.Forms;
using DormeMex.commands;
using DormeMex.views;
using WeifenLuo.WinFormsUI.Docking;

namespace DormeMex
{
    /// <summary>
    /// A dockable window of the main form. Its hot keys are items of a hidden menu, bound to their
    /// commands through hotkeysMenuUpdatable; closing only hides it.
    /// </summary>
    public class DockContentSpec : DockContent
    {
        private readonly MenuStrip hotkeysStrip = new MenuStrip();
        protected readonly ToolStripMenuItem hotkeysMenu = new ToolStripMenuItem();
        protected MenuUpdatable hotkeysMenuUpdatable;

        public DockContentSpec()
        {
            Font = Program.GlobalFont;
            HideOnClose = true;
            hotkeysStrip.Visible = false;
            hotkeysStrip.Items.Add(hotkeysMenu);
            Controls.Add(hotkeysStrip);
        }

        protected void InitGlobalHotKeys(MainForm _mainForm)
        {
            hotkeysMenuUpdatable = new MenuUpdatable(_mainForm.Environment, _mainForm.Commands, hotkeysStrip, EUIElementType.eUIHotKey);
        }
    }
}
