using System.Windows.Forms;
using DormeMex.commands;
using DormeMex.views;

namespace DormeMex
{
    /// <summary>
    /// A tool window of the main form (an MDI child: DockPanelSuite, served here, holds no public
    /// theme, and its DockPanel shows nothing without one). Its hot keys are items of a hidden menu,
    /// bound to their commands through hotkeysMenuUpdatable; closing only hides it.
    /// </summary>
    public class DockContentSpec : Form
    {
        private readonly MenuStrip hotkeysStrip = new MenuStrip();
        protected readonly ToolStripMenuItem hotkeysMenu = new ToolStripMenuItem();
        protected MenuUpdatable hotkeysMenuUpdatable;

        public DockContentSpec()
        {
            Font = Program.GlobalFont;
            hotkeysStrip.Visible = false;
            hotkeysStrip.Items.Add(hotkeysMenu);
            Controls.Add(hotkeysStrip);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        protected void InitGlobalHotKeys(MainForm _mainForm)
        {
            hotkeysMenuUpdatable = new MenuUpdatable(_mainForm.Environment, _mainForm.Commands, hotkeysStrip, EUIElementType.eUIHotKey);
        }
    }
}
