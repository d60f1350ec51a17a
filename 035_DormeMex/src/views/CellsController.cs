/*
 * Decides which context menu a right-click on the grid opens and keeps the selection and edit
 * state in step with it. A right-button press on a cell outside the selection first makes that
 * cell the only selection, so the menu chosen on release acts on the clicked cell. On release the
 * menu depends on whether several cells are selected and on the column. Edit start and end toggle
 * a flag that is passed to the grid view with every value change.
 */
using System;
using SourceGrid;
using DevAge.ComponentModel;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using PMAdapterInterface.portfolio;
using System.Windows.Forms;
using System.Drawing;
using DormeMex.menus;
using DormeMex.commands;
using DormeMex.Common;
using DormeMex.Strings;
using DevAge.Windows.Forms;
using Aga.Controls;
using PMAdapterInterface.environment;
using Controller = SourceGrid.Cells.Controllers.Controller;

namespace DormeMex.views
{
    class CellsController : ControllerBase
    {
        private IEnvironment environment;
        private GridTrSymbolPopupMenu trSymbolMenu;
        private GridInfSymbolPopupMenu infSymbolMenu;
        private GridSymbolMultiSelectPopupMenu multiSelectPopupMenu;
        private GridView gridView;
        bool isEditingNow;

        public CellsController(IEnvironment _environment, ICommandsCollection _commands, GridView _gridView)
        {
            environment = _environment;
            trSymbolMenu = new GridTrSymbolPopupMenu(environment, _commands);
            infSymbolMenu = new GridInfSymbolPopupMenu(environment, _commands);
            multiSelectPopupMenu = new GridSymbolMultiSelectPopupMenu(environment, _commands);
            gridView = _gridView;
        }

        public override void OnMouseUp(SourceGrid.CellContext sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            // Only cells for which SymbolCellType returns null get a context menu.
            if (e.Button == MouseButtons.Right && gridView.SymbolCellType(sender.Position) == null)
            {
                // A selection counts as multiple when it has more than one range, or a single
                // range spanning more than one row or column; for example, a selection of A1:A3
                // opens the multi-select menu.
                if (IsMultiselection(sender, e))
                    multiSelectPopupMenu.Show(sender.Grid, new Point(e.X, e.Y));
                else
                    if (sender.Position.Column == 0)
                        trSymbolMenu.Show(sender.Grid, new Point(e.X, e.Y));
                    else
                        infSymbolMenu.Show(sender.Grid, new Point(e.X, e.Y));
            }
        }

        private bool IsMultiselection(SourceGrid.CellContext sender, MouseEventArgs e)
        {
            // Each check calls GetSelectionRegion again rather than reusing one result.
            if (sender.Grid.Selection.GetSelectionRegion().Count > 1)
                return true;
            else
                if (sender.Grid.Selection.GetSelectionRegion().Count == 1)
                {
                    var range = sender.Grid.Selection.GetSelectionRegion()[0];
                    if (range.RowsCount > 1 || sender.Grid.Selection.GetSelectionRegion()[0].ColumnsCount > 1)
                        return true;
                }
                 
            return false;
        }

        public override void OnMouseDown(SourceGrid.CellContext sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (e.Button == MouseButtons.Right && gridView.SymbolCellType(sender.Position) == null)
            {
                // If the right-pressed cell is already selected, the existing selection is kept so
                // that the multi-select menu can act on all of it.
                if (!sender.Grid.Selection.IsSelectedCell(sender.CellRange.Start))
                {
                    sender.Grid.Selection.ResetSelection(false);
                    sender.Grid.Selection.SelectCell(sender.CellRange.Start, true);
                    sender.Grid.Selection.Focus(sender.CellRange.Start, false);
                }
            }
        }

        public override void OnEditStarted(SourceGrid.CellContext sender, EventArgs e)
        {
            isEditingNow = true;
            // Clears the selection when editing begins.
            sender.Grid.Selection.ResetSelection(true);
        }

        public override void OnEditEnded(SourceGrid.CellContext sender, EventArgs e)
        {
            // The grid view is notified before the flag is cleared, so it still sees the editing
            // state.
            gridView.OnCellEditEnded(sender.Position);
            isEditingNow = false;
        }

        public override void OnValueChanging(SourceGrid.CellContext sender, ValueEventArgs e)
        {
            base.OnValueChanging(sender, e);
            // The flag lets the grid view tell values typed in the editor apart from changes made
            // while no edit is active.
            gridView.OnValueChanging(sender, e, isEditingNow);
        }
    }
}
