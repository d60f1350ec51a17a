/*
 * Builds the progress grid's cells and keeps their look in step with a GridSettingsRegistry.
 * Column headers share one view and strategy headers another, while data cells share one view per
 * column-colour settings object, so a font or colour change is made once per view and reaches
 * every cell using it. CreateDataCell links each PerformanceCellData to its new cell so later
 * updates land in the grid. Column widths are either measured from the displayed text or restored
 * from a saved ColWidth list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrineLia.GridUISettings;
using SimplesNET.GridUISettings;
using SourceGrid.Cells;

namespace PortfolioCommon.dialogs
{
    /// <summary>
    /// The progress grid: column headers, spanning strategy headers and data cells coloured by their
    /// column's settings, with the header and data fonts and column widths fitted to the text.
    /// </summary>
    public class GridControls : SourceGrid.Grid
    {
        public static readonly Color DefaultHeaderBackColor = SystemColors.Control;

        private readonly GridSettingsRegistry m_settings;
        private readonly SourceGrid.Cells.Views.Cell m_header_view = new SourceGrid.Cells.Views.Cell { BackColor = DefaultHeaderBackColor };
        /// <summary>
        /// A view is added the first time a data cell's Colors object is seen; later cells with the
        /// same object reuse it.
        /// </summary>
        private readonly Dictionary<GridColumnSettingsRegistry, SourceGrid.Cells.Views.Cell> m_data_views = new Dictionary<GridColumnSettingsRegistry, SourceGrid.Cells.Views.Cell>();
        /// <summary>
        /// Given to data views created later; the FontData setter also applies it to views already
        /// made.
        /// </summary>
        private Font m_font_data;
        private bool m_last_row_border;

        public GridControls(GridSettingsRegistry settings)
        {
            m_settings = settings;
            // Any settings change recolours all data views; Dispose removes this handler so the
            // settings stop calling into a disposed grid.
            m_settings.PropertyChanged += UpdateColors;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                m_settings.PropertyChanged -= UpdateColors;
            base.Dispose(disposing);
        }

        public SourceGrid.Cells.Views.Cell StrategyHeaderView { get; } = new SourceGrid.Cells.Views.Cell { BackColor = DefaultHeaderBackColor };

        public Font FontHeader
        {
            get { return m_header_view.Font; }
            set { m_header_view.Font = value; StrategyHeaderView.Font = value; }
        }

        public Font FontData
        {
            get { return m_font_data; }
            set { m_font_data = value; foreach (SourceGrid.Cells.Views.Cell v in m_data_views.Values) v.Font = value; }
        }

        public new Cell this[int row, int column]
        {
            get { return base[row, column] as Cell; }
            set { base[row, column] = value; }
        }

        public Cell CreateHeader(RTProgress.ePerformanceDataType type)
        {
            return new Cell(RTProgress.Name(type)) { View = m_header_view };
        }

        public Cell CreateStrategyHeader(string caption)
        {
            return new Cell(caption) { View = StrategyHeaderView };
        }

        /// <summary>A cell showing the data's value; the data updates it from then on.</summary>
        public Cell CreateDataCell(RTProgress.ePerformanceDataType type, PerformanceCellData data)
        {
            SourceGrid.Cells.Views.Cell view;
            if (!m_data_views.TryGetValue(data.Colors, out view))
            {
                view = new SourceGrid.Cells.Views.Cell { Font = m_font_data };
                m_data_views.Add(data.Colors, view);
                SetColors(view, data.Colors);
            }
            Cell cell = new DataCell(type) { View = view, Value = data.GetValue() };
            // Later UpdateCellValue calls write into this cell; calling again for the same data
            // moves the link to the newer cell.
            data.Cell = cell;
            return cell;
        }

        private void UpdateColors(object sender, EventArgs e)
        {
            foreach (KeyValuePair<GridColumnSettingsRegistry, SourceGrid.Cells.Views.Cell> v in m_data_views)
                SetColors(v.Value, v.Key);
            Invalidate();
        }

        private static void SetColors(SourceGrid.Cells.Views.Cell view, GridColumnSettingsRegistry colors)
        {
            // The settings hold 0xRRGGBB; OR-ing in 0xFF000000 makes it opaque, e.g. 0xFFFFFF
            // becomes opaque white. The constant exceeds int.MaxValue, hence unchecked.
            view.ForeColor = Color.FromArgb(unchecked((int)0xFF000000) | colors.Foreground);
            view.BackColor = Color.FromArgb(unchecked((int)0xFF000000) | colors.Background);
        }

        /// <summary>A line under the last row closes the table.</summary>
        public void DrawLastRowBorder()
        {
            m_last_row_border = true;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_last_row_border && RowsCount > 0)
            {
                // Rows.GetTop(RowsCount) is the top of the row past the last, i.e. the table's
                // bottom edge; the line spans to the right edge of the last column.
                int y = Rows.GetTop(RowsCount) - 1;
                using (Pen pen = new Pen(SystemColors.ControlDarkDark, 2))
                    e.Graphics.DrawLine(pen, 0, y, Columns.GetLeft(ColumnsCount), y);
            }
        }

        /// <summary>Each column as wide as its widest text; cells that span columns are left out.</summary>
        public void AutoResizeColumns()
        {
            for (int c = 0; c < ColumnsCount; c++)
            {
                // Minimum width; each text adds 8 pixels of padding, e.g. text measuring 50 gives
                // 58.
                int width = 20;
                for (int r = 0; r < RowsCount; r++)
                {
                    Cell cell = this[r, c];
                    // A spanning cell would otherwise widen one column to fit text that covers
                    // several.
                    if (cell == null || cell.ColumnSpan > 1)
                        continue;
                    Font font = cell.View != null && cell.View.Font != null ? cell.View.Font : Font;
                    // ToString gives DataCell's formatted text, so that is what gets measured.
                    width = Math.Max(width, TextRenderer.MeasureText(cell.ToString(), font).Width + 8);
                }
                Columns[c].Width = width;
            }
        }

        /// <summary>The saved widths, or the widths of the text when none are saved.</summary>
        public void AutoResizeColumns(List<ColWidth> widths)
        {
            if (widths == null || widths.Count == 0)
            {
                AutoResizeColumns();
                return;
            }
            // Entries at or past the column count are skipped; columns not listed keep their
            // width.
            foreach (ColWidth w in widths.Where(w => w.Column < ColumnsCount))
                Columns[w.Column].Width = w.Width;
        }

        public List<ColWidth> CalcColsWidths()
        {
            return Columns.Select((c, i) => new ColWidth { Column = i, Width = c.Width }).ToList();
        }

        /// <summary>Paused shows as a word, Close only where there is a position to close, money with two decimals.</summary>
        private class DataCell : Cell
        {
            private readonly RTProgress.ePerformanceDataType m_type;
            public DataCell(RTProgress.ePerformanceDataType type) { m_type = type; }

            public override string ToString()
            {
                switch (m_type)
                {
                    // Only a boxed true shows the word; false, null or anything else shows empty.
                    case RTProgress.ePerformanceDataType.ePaused: return true.Equals(Value) ? Strings.ResourceStr.Paused : "";
                    case RTProgress.ePerformanceDataType.eClose: return true.Equals(Value) ? Strings.ResourceStr.Close : "";
                    // A double gets two decimals with group separators in the current culture,
                    // e.g. 1234.5 shows as 1,234.50 in en-US.
                    default: return Value is double ? ((double)Value).ToString("N2") : base.ToString();
                }
            }
        }
    }
}
