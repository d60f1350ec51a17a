/*
 * Docked window that holds a portfolio grid and adds six hotkey menu items. InitializeComponent
 * creates the grid and the items and takes their text from resources. The constructor then appends
 * the items to the inherited hotkeysMenu and registers each one with hotkeysMenuUpdatable against
 * a UI command ID. Copy is registered as a plain item and the other five as conditional command
 * items. The parameterless Dispose resets that registry, then disposes the grid and the base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Threading;
using PortfolioCommon;
using DormeMex.Strings;
using DormeMex.commands;
using DormeMex.Properties;
using DormeMex.views;
using DormeMex.windows;
using DormeMex.Controls;
using DormeMex.viewmodels.grid;

namespace DormeMex {
    public class GridWindow : DockContentSpec, IDisposable {
        private IContainer components;
        private GridPortfolio grid;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem selectAllStToolStripMenuItem;
        private ToolStripMenuItem goToFirstStrategyRowToolStripMenuItem;
        private ToolStripMenuItem goToLastStrategyRowToolStripMenuItem;

        private void InitializeComponent() {
            Font = Program.GlobalFont;
            ComponentResourceManager resources = new ComponentResourceManager(typeof (GridWindow));
            grid = new GridPortfolio();
            deleteToolStripMenuItem = new ToolStripMenuItem();
            copyToolStripMenuItem = new ToolStripMenuItem();
            pasteToolStripMenuItem = new ToolStripMenuItem();
            selectAllStToolStripMenuItem = new ToolStripMenuItem();
            goToFirstStrategyRowToolStripMenuItem = new ToolStripMenuItem();
            goToLastStrategyRowToolStripMenuItem = new ToolStripMenuItem();
            SuspendLayout();
            // 
            // grid
            // 
            grid.Commands = null;
            resources.ApplyResources(grid, "grid");
            grid.Name = "grid";
            grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.TabStop = true;
            grid.ToolTipText = "";
            // 
            // deleteToolStripMenuItem
            // 
            deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            resources.ApplyResources(deleteToolStripMenuItem, "deleteToolStripMenuItem");
            // 
            // copyToolStripMenuItem
            // 
            copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            resources.ApplyResources(copyToolStripMenuItem, "copyToolStripMenuItem");
            // 
            // pasteToolStripMenuItem
            // 
            pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            resources.ApplyResources(pasteToolStripMenuItem, "pasteToolStripMenuItem");
            // 
            // selectAllStToolStripMenuItem
            // 
            selectAllStToolStripMenuItem.Name = "selectAllStToolStripMenuItem";
            resources.ApplyResources(selectAllStToolStripMenuItem, "selectAllStToolStripMenuItem");
            // 
            // goToFirstStrategyRowToolStripMenuItem
            // 
            goToFirstStrategyRowToolStripMenuItem.Name = "goToFirstStrategyRowToolStripMenuItem";
            resources.ApplyResources(goToFirstStrategyRowToolStripMenuItem, "goToFirstStrategyRowToolStripMenuItem");
            // 
            // goToLastStrategyRowToolStripMenuItem
            // 
            goToLastStrategyRowToolStripMenuItem.Name = "goToLastStrategyRowToolStripMenuItem";
            resources.ApplyResources(goToLastStrategyRowToolStripMenuItem, "goToLastStrategyRowToolStripMenuItem");
            // 
            // GridWindow
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grid);
            Name = "GridWindow";
            Controls.SetChildIndex(grid, 0);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Создаёт и инициализирует систему команд, адаптирует визул. элементы окна под разработку контроллера.
        /// </summary>
        public GridWindow(MainForm _mainForm) {
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentUICulture;
            InitializeComponent();
            BindCommandsToMenus(_mainForm);
            Icon = System.Drawing.Icon.FromHandle(ResourceImagesManager.Tab_InstrumentList.GetHicon());
        }

        public GridPortfolio Grid {
            get { return grid; }
        }

        private void BindCommandsToMenus(MainForm _mainForm) {
            this.hotkeysMenu.DropDownItems.AddRange(new ToolStripItem[] {
                this.deleteToolStripMenuItem,
                this.copyToolStripMenuItem,
                this.pasteToolStripMenuItem,
                this.selectAllStToolStripMenuItem,
                this.goToFirstStrategyRowToolStripMenuItem,
                this.goToLastStrategyRowToolStripMenuItem,
            });

            
            // Runs before the Register calls below, which all use hotkeysMenuUpdatable.
            InitGlobalHotKeys(_mainForm);
            hotkeysMenuUpdatable.RegisterItem(copyToolStripMenuItem, UICommandID.CopyByHotkey);
            hotkeysMenuUpdatable.RegisterConditionalCommandItem(deleteToolStripMenuItem, UICommandID.DeleteByHotkey);
            hotkeysMenuUpdatable.RegisterConditionalCommandItem(pasteToolStripMenuItem, UICommandID.PasteByHotkey);
            hotkeysMenuUpdatable.RegisterConditionalCommandItem(selectAllStToolStripMenuItem, UICommandID.GridSelectAllStrategySymbols);
            hotkeysMenuUpdatable.RegisterConditionalCommandItem(goToFirstStrategyRowToolStripMenuItem, UICommandID.GoToFirstStrategyRow);
            hotkeysMenuUpdatable.RegisterConditionalCommandItem(goToLastStrategyRowToolStripMenuItem, UICommandID.GoToEndStrategyRow);
        }

        private void UnbindCommandsToMenus() {
            // ResetObject takes the field by ref, so it can act on the field itself and not just a
            // copy.
            MainForm.ResetObject(ref hotkeysMenuUpdatable);
        }

        /// <summary>
        /// The class lists IDisposable again, so interface calls such as a using block map here. A
        /// call through a base-typed reference reaches the base Dispose instead.
        /// </summary>
        public new void Dispose() {
            UnbindCommandsToMenus();
            grid.Dispose();
            base.Dispose();
        }
    }
}
