/*
 * Shows workspace and compile output in a read-only multiline text box with Copy, Select All and
 * Clear menu items. The window subscribes to the study workspace's EOutput event on Load and
 * unsubscribes on Dispose, appending each batch of lines. Visibility changes resync the main
 * form's dock menus.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
namespace PowerLanguage.Editor.windows
{
	internal class OutputWindow : DockableWindow
	{
		#region Private Data
		private LogTextBox textBox1;
		readonly MainForm m_main;
		private ContextMenuStrip m_contextMenu;
		private ToolStripMenuItem m_menuItemCopy;
		private ToolStripMenuItem m_menuItemSelectAll;
		private ToolStripMenuItem m_menuItemClear;
		#endregion
		public OutputWindow(MainForm _main)
			: base(_main)
		{
			m_main = _main;
			InitializeComponent();
		}
		/// <summary>
		/// m_main stays null here, so the Load, Dispose and visibility handlers rely on the other
		/// constructor.
		/// </summary>
		public OutputWindow()
		{
			InitializeComponent();
		}
		private void InitializeComponent()
		{
			textBox1 = new LogTextBox();

			// auto-generated code
			SuspendLayout();
			this.m_contextMenu = new ContextMenuStrip();
			this.m_menuItemCopy = new ToolStripMenuItem();
			this.m_menuItemSelectAll = new ToolStripMenuItem();
			this.m_menuItemClear = new ToolStripMenuItem();
			//
			// textBox1
			//
			this.textBox1.BackColor = System.Drawing.SystemColors.Window;
			this.textBox1.ContextMenuStrip = this.m_contextMenu;
			this.textBox1.CausesValidation = false;
			this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.textBox1.Location = new System.Drawing.Point(0, 0);
			this.textBox1.MaxLength = 16777215;
			this.textBox1.Multiline = true;
			this.textBox1.Name = Resources.GetString(705165501);
			this.textBox1.ReadOnly = true;
			this.textBox1.Size = new System.Drawing.Size(749, 185);
			this.textBox1.TabIndex = 0;
			this.textBox1.ScrollBars = (ScrollBars.Vertical);
			//
			// OutputWindow
			//
			this.ClientSize = new System.Drawing.Size(749, 185);
			this.Controls.Add(this.textBox1);
			this.Name = Resources.GetString(705165452);
			this.TabText = Resources.GetString(705165471);
			this.Text = Resources.GetString(705165471);
			this.Load += new System.EventHandler(this.OutputWindow_Load);
			this.VisibleChanged += new EventHandler(OutputWindow_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
			// 
			// m_contextMenu
			// 
			this.m_contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.m_menuItemCopy,
            this.m_menuItemSelectAll,
            this.m_menuItemClear});
			this.m_contextMenu.Name = Resources.GetString(705165548);
			this.m_contextMenu.Size = new System.Drawing.Size(153, 92);
			// 
			// m_menuItemCopy
			// 
			this.m_menuItemCopy.Name = Resources.GetString(705165556);
			this.m_menuItemCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.m_menuItemCopy.ShowShortcutKeys = false;
			this.m_menuItemCopy.Size = new System.Drawing.Size(152, 22);
			this.m_menuItemCopy.Text = Resources.GetString(705147943);
			this.m_menuItemCopy.Click += new System.EventHandler(this.CopyClick);
			// 
			// m_menuItemSelectAll
			// 
			this.m_menuItemSelectAll.Name = Resources.GetString(705165511);
			this.m_menuItemSelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
			this.m_menuItemSelectAll.ShowShortcutKeys = false;
			this.m_menuItemSelectAll.Size = new System.Drawing.Size(152, 22);
			this.m_menuItemSelectAll.Text = Resources.GetString(705138781);
			this.m_menuItemSelectAll.Click += new System.EventHandler(this.SelectAllClick);
			// 
			// m_menuItemClear
			// 
			this.m_menuItemClear.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.m_menuItemClear.Name = Resources.GetString(705165615);
			this.m_menuItemClear.Size = new System.Drawing.Size(167, 22);
			this.m_menuItemClear.Text = Resources.GetString(705139417);
			this.m_menuItemClear.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_menuItemClear.Click += new EventHandler(ClearAllClick);
		}
		void OutputWindow_VisibleChanged(object sender, EventArgs e) { ((HostContext)m_main).SyncDockMenus(); }
		#region Private Methods
		protected override void Dispose(bool disposing)
		{
			// Removing the handler stops the workspace from calling into this disposed window.
			if (disposing)
				m_main.GetStudyWorkspace().EOutput -= TechManager_EOutput;
			base.Dispose(disposing);
		}
		private void OutputWindow_Load(object sender, EventArgs e)
		{
			m_main.GetStudyWorkspace().EOutput += new global::PowerLanguage.Common.TOnOutput(TechManager_EOutput);
		}
		#endregion
		#region Public Methods
		/// <summary>Shows the messages of a compile's first (clean) pass.</summary>
		public void RefreshOutput(global::PowerLanguage.Common.AssemblyCompileResults results)
		{
			if (results == null) return;
			textBox1.AppendLines(results.ToString().Split('\n'));
		}
		public void TechManager_EOutput(string[] _data)
		{
			// A null batch means clear rather than append.
			if (_data == null) { textBox1.Clear(); return; }
			textBox1.AppendLines(_data);
		}
		#endregion
		#region Event Handler
		private void SelectAllClick(object sender, EventArgs e)
		{
			textBox1.SelectAll();
		}
		private void CopyClick(object sender, EventArgs e)
		{
			// Clearing first means an empty selection leaves the clipboard empty.
			Clipboard.Clear();
			if (textBox1.SelectedText.Length > 0)
			{
				Clipboard.SetText(textBox1.SelectedText);
			}
		}
		private void ClearAllClick(object sender, EventArgs e)
		{
			textBox1.Clear();
		}
		#endregion
	}
}
