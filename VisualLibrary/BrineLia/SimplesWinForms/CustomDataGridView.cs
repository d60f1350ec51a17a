/*
 * Makes a read-only, full-row-select grid whose colours come from an optional theme and whose
 * cells an optional owner can style. Setting Theme copies its colours into the header and cell
 * default styles, and setting TypeTextSize swaps the grid font. When an owner or a gradient theme
 * is set, OnCellPainting paints each cell itself. It builds a background brush, lets the owner
 * replace the row brush and then the cell's colour, brush and font, and fills the cell. It then
 * paints the content and draws the border lines.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BrineLia.SimplesWinForms
{
    /// <summary>
    /// A read-only DataGridView whose cells are drawn as its owner (ICustomDataGridView) and its theme say.
    /// </summary>
    public class CustomDataGridView : DataGridView
    {
        private IThemeDataGridView _theme;
        private ETypeTextSize _typeTextSize = ETypeTextSize.Main;
        private Font _mainFont;

        public CustomDataGridView()
        {
            DoubleBuffered = true;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            AllowUserToOrderColumns = true;
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            RowHeadersVisible = false;
            BackgroundColor = SystemColors.Window;
            BorderStyle = BorderStyle.None;
            // The font at construction is kept as the base for every TypeTextSize, so going back
            // to Main restores it.
            _mainFont = Font;
        }

        /// <summary>The owner asked for cell styles; none draws the grid as a plain DataGridView.</summary>
        public ICustomDataGridView CustomDataGrid { get; set; }

        public IThemeDataGridView Theme
        {
            get { return _theme; }
            set
            {
                _theme = value;
                ApplyTheme();
            }
        }

        public ETypeTextSize TypeTextSize
        {
            get { return _typeTextSize; }
            set
            {
                _typeTextSize = value;
                Font = GetFont(value);
                Invalidate();
            }
        }

        /// <summary>
        /// Main returns the kept font; S, M, L and XL build a new font of the same family at 8, 9,
        /// 10 and 12 points.
        /// </summary>
        private Font GetFont(ETypeTextSize size)
        {
            switch (size)
            {
                case ETypeTextSize.S: return new Font(_mainFont.FontFamily, 8f);
                case ETypeTextSize.M: return new Font(_mainFont.FontFamily, 9f);
                case ETypeTextSize.L: return new Font(_mainFont.FontFamily, 10f);
                case ETypeTextSize.XL: return new Font(_mainFont.FontFamily, 12f);
                default: return _mainFont;
            }
        }

        private void ApplyTheme()
        {
            // Header visual styles are off while a theme is set, since the header colours below
            // would otherwise not show.
            EnableHeadersVisualStyles = _theme == null;
            if (_theme != null)
            {
                ColumnHeadersDefaultCellStyle.BackColor = _theme.HeaderBackColor;
                ColumnHeadersDefaultCellStyle.ForeColor = _theme.HeaderForeColor;
                DefaultCellStyle.BackColor = _theme.RowBackColor;
                DefaultCellStyle.ForeColor = _theme.ForeColor;
                DefaultCellStyle.SelectionBackColor = _theme.SelectionBackColor;
                DefaultCellStyle.SelectionForeColor = _theme.SelectionForeColor;
                AlternatingRowsDefaultCellStyle.BackColor = _theme.AlternatingRowBackColor;
                GridColor = _theme.GridColor;
                BackgroundColor = _theme.RowBackColor;
            }
            else
            {
                // Without a theme the styles return to system colours; an empty alternating colour
                // gives no alternation.
                ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
                ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
                DefaultCellStyle.BackColor = SystemColors.Window;
                DefaultCellStyle.ForeColor = SystemColors.ControlText;
                DefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
                DefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
                AlternatingRowsDefaultCellStyle.BackColor = Color.Empty;
                GridColor = SystemColors.ControlDark;
                BackgroundColor = SystemColors.Window;
            }
            Invalidate();
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            base.OnCellPainting(e);
            // Cells paint the default way unless an owner is set or the theme asks for a gradient;
            // a cell already handled elsewhere is left alone.
            if (e.Handled || (CustomDataGrid == null && (_theme == null || !_theme.IsGradient)))
                return;

            var isTemplateApplied = _theme != null;
            var isSelected = (e.State & DataGridViewElementStates.Selected) != 0;
            var columnName = e.ColumnIndex >= 0 ? Columns[e.ColumnIndex].Name : string.Empty;
            // Header cells (row index -1) use the normal colours even when marked selected.
            var backColor = isSelected && e.RowIndex >= 0 ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            var foreColor = isSelected && e.RowIndex >= 0 ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;

            // The gradient runs top to bottom from the cell colour to the alternating colour. It
            // is skipped for selected cells and for zero-height bounds, where LinearGradientBrush
            // cannot be built.
            Brush backBrush = _theme != null && _theme.IsGradient && !isSelected && e.CellBounds.Height > 0
                ? new LinearGradientBrush(e.CellBounds, backColor, _theme.AlternatingRowBackColor, LinearGradientMode.Vertical)
                : (Brush)new SolidBrush(backColor);
            var font = e.CellStyle.Font ?? Font;

            if (CustomDataGrid != null)
            {
                // Header rows get no row brush; a null answer keeps the current brush, which then
                // goes to GetCellStyle as its default.
                if (e.RowIndex >= 0)
                    backBrush = CustomDataGrid.GetRowBackBrush(this, e.RowIndex, isSelected, backBrush, isTemplateApplied) ?? backBrush;
                CustomDataGrid.GetCellStyle(this, e.CellBounds, columnName, e.Value, e.ColumnIndex, e.RowIndex, isSelected,
                    out foreColor, out backBrush, out font, foreColor, backBrush, font, _typeTextSize, isTemplateApplied);
            }

            e.Graphics.FillRectangle(backBrush, e.CellBounds);

            var style = e.CellStyle;
            style.ForeColor = foreColor;
            style.SelectionForeColor = foreColor;
            if (font != null) style.Font = font;
            // PaintContent draws only the content, with the chosen colour and font, over the
            // background filled above.
            e.PaintContent(e.CellBounds);

            using (var gridBrush = new SolidBrush(GridColor))
            {
                var defaultBrush = new Thickness<Brush>(gridBrush);
                // By default a cell draws only its right and bottom lines, so neighbouring cells
                // do not draw a shared edge twice.
                var defaultWidth = new Thickness<float>(0f, 0f, 1f, 1f);
                var pens = CustomDataGrid != null
                    ? CustomDataGrid.GetBorderLine(this, columnName, e.ColumnIndex, e.RowIndex, isSelected, defaultBrush, defaultWidth, isTemplateApplied)
                    : new Thickness<Pen>(new Pen(gridBrush, 0f), new Pen(gridBrush, 0f), new Pen(gridBrush, 1f), new Pen(gridBrush, 1f));
                var r = e.CellBounds;
                // Lines sit at Right - 1 and Bottom - 1 so they stay inside the cell: a cell at X
                // 0 with width 100 draws its right line at 99. A null Thickness draws no border.
                DrawBorder(e.Graphics, pens?.Top, r.Left, r.Top, r.Right - 1, r.Top);
                DrawBorder(e.Graphics, pens?.Left, r.Left, r.Top, r.Left, r.Bottom - 1);
                DrawBorder(e.Graphics, pens?.Right, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                DrawBorder(e.Graphics, pens?.Bottom, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
            }
            // Marking the event handled stops the base grid from painting over this cell.
            e.Handled = true;
        }

        private static void DrawBorder(Graphics g, Pen pen, int x1, int y1, int x2, int y2)
        {
            // A null pen or a width of 0 draws nothing, so the default top and left widths of 0
            // leave those edges blank.
            if (pen != null && pen.Width > 0)
                g.DrawLine(pen, x1, y1, x2, y2);
        }
    }
}
