/*
 * A dockable "Help" window that holds a web browser control filling its client area. The control
 * is created in the constructor and exposed through a getter, which matches the setter on
 * HelpContentsWindow. Showing or hiding the window resyncs the dock menus.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using HtmlHelp;

namespace PowerLanguage.Editor.windows.help
{
	internal class HelpWindow : DockableWindow
	{
		private readonly AxSHDocVw.AxWebBrowser axWebBrowser1;
		private readonly HostContext context;
		private System.ComponentModel.IContainer components;

		public HelpWindow(MainForm _mainForm) : base(_mainForm)
		{
			// The browser is built here and not in InitializeComponent. It is added between
			// BeginInit and EndInit so that its properties are applied as one batch.
			axWebBrowser1 = new AxSHDocVw.AxWebBrowser();
			context = _mainForm;
			InitializeComponent();
			((ISupportInitialize)axWebBrowser1).BeginInit();
			this.Controls.Add(axWebBrowser1);
			axWebBrowser1.Dock = DockStyle.Fill;
			axWebBrowser1.Enabled = true;
			axWebBrowser1.Location = new System.Drawing.Point(0, 0);
			axWebBrowser1.Size = new System.Drawing.Size(451, 510);
			axWebBrowser1.TabIndex = 0;
			((ISupportInitialize)axWebBrowser1).EndInit();
			// This replaces the icon that InitializeComponent loads from resources, because this
			// assignment runs later.
			this.Icon = Icon.FromHandle(ImageResources.HelpWindowIcon().GetHicon());
		}

		public AxSHDocVw.AxWebBrowser AxWebBrowser1
		{
			get { return axWebBrowser1; }
		}

		private void HelpWindow_VisibleChanged(object sender, EventArgs e)
		{
            context.SyncDockMenus(); // обновить меню
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HelpWindow));
			this.SuspendLayout();
			// 
			// HelpWindow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(416, 451);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "HelpWindow";
			this.TabText = "Help";
			this.Text = "Help";
			this.VisibleChanged += new System.EventHandler(this.HelpWindow_VisibleChanged);
			this.ResumeLayout(false);

		}
	}
}
