// Stand-in for SourceGrid (with the DevAge types it uses; neither is served here): a grid of text
// cells with a cell selection, cell controllers for mouse and edit events, and a plain drawing of the
// cells. Only the members that 035 calls are written.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevAge.ComponentModel
{
    public class ValueEventArgs : EventArgs
    {
        public ValueEventArgs(object _value) { Value = _value; }
        public object Value { get; set; }
    }
}

namespace DevAge.Windows.Forms
{
    /// <summary>Border style of the grid's editors.</summary>
    public enum EditableMode { None = 0, Focus = 1, DoubleClick = 2, AnyKey = 4, SingleClick = 8, Default = DoubleClick | AnyKey }
}

namespace SourceGrid
{
    public enum CellOptimizeMode { None, ForRows, ForColumns }
    public enum GridSelectionMode { Cell, Row, Column }

    public struct Position : IEquatable<Position>
    {
        public Position(int _row, int _column) { Row = _row; Column = _column; }
        public int Row;
        public int Column;
        public bool Equals(Position o) { return Row == o.Row && Column == o.Column; }
        public override bool Equals(object o) { return o is Position && Equals((Position)o); }
        public override int GetHashCode() { return Row * 397 ^ Column; }
        public static readonly Position Empty = new Position(-1, -1);
    }

    public struct Range
    {
        public Range(Position _start, Position _end)
        {
            Start = new Position(Math.Min(_start.Row, _end.Row), Math.Min(_start.Column, _end.Column));
            End = new Position(Math.Max(_start.Row, _end.Row), Math.Max(_start.Column, _end.Column));
        }
        public Range(int _r1, int _c1, int _r2, int _c2) : this(new Position(_r1, _c1), new Position(_r2, _c2)) { }
        public Position Start;
        public Position End;
        public int RowsCount { get { return End.Row - Start.Row + 1; } }
        public int ColumnsCount { get { return End.Column - Start.Column + 1; } }
        public bool Contains(Position p) { return p.Row >= Start.Row && p.Row <= End.Row && p.Column >= Start.Column && p.Column <= End.Column; }
    }

    public class RangeRegion : List<Range>
    {
        public bool Contains(Position p) { return Exists(r => r.Contains(p)); }
    }

    public class SelectionBase
    {
        private readonly Grid m_grid;
        private readonly RangeRegion m_region = new RangeRegion();

        internal SelectionBase(Grid _grid) { m_grid = _grid; }

        public Position ActivePosition { get; private set; } = Position.Empty;
        public event EventHandler SelectionChanged;

        public RangeRegion GetSelectionRegion() { return m_region; }
        public bool IsSelectedCell(Position p) { return m_region.Contains(p); }

        public void ResetSelection(bool _keepFocus)
        {
            m_region.Clear();
            if (!_keepFocus) ActivePosition = Position.Empty;
            Changed();
        }

        public void SelectCell(Position p, bool _select)
        {
            if (_select) SelectRange(new Range(p, p), true);
        }

        public void SelectRange(Range r, bool _select)
        {
            if (!_select) return;
            if (m_grid.SelectionMode == GridSelectionMode.Row)
                r = new Range(r.Start.Row, 0, r.End.Row, Math.Max(0, m_grid.ColumnsCount - 1));
            m_region.Add(r);
            Changed();
        }

        public bool Focus(Position p, bool _resetSelection)
        {
            if (_resetSelection) m_region.Clear();
            ActivePosition = p;
            Changed();
            return true;
        }

        private void Changed()
        {
            m_grid.Invalidate();
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
    }

    public struct CellContext
    {
        public CellContext(Grid _grid, Position _position)
        {
            Grid = _grid;
            Position = _position;
        }
        public Grid Grid;
        public Position Position;
        public Range CellRange { get { return new Range(Position, Position); } }
        public object Value { get { return Grid[Position.Row, Position.Column]; } }
    }

    /// <summary>A grid of text cells; each row and column has a size, the first rows can be fixed headers.</summary>
    public class Grid : Control
    {
        private readonly List<object[]> m_rows = new List<object[]>();
        private int m_columns;
        private readonly List<Cells.Controllers.IController> m_controllers = new List<Cells.Controllers.IController>();

        public Grid()
        {
            Selection = new SelectionBase(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            RowHeight = 18;
            ColumnWidth = 110;
        }

        public CellOptimizeMode OptimizeMode { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public string ToolTipText { get; set; }
        public int FixedRows { get; set; }
        public int RowHeight { get; set; }
        public int ColumnWidth { get; set; }
        public SelectionBase Selection { get; private set; }
        public IList<Cells.Controllers.IController> Controllers { get { return m_controllers; } }

        public int RowsCount
        {
            get { return m_rows.Count; }
            set
            {
                while (m_rows.Count > value) m_rows.RemoveAt(m_rows.Count - 1);
                while (m_rows.Count < value) m_rows.Add(new object[m_columns]);
                Invalidate();
            }
        }

        public int ColumnsCount
        {
            get { return m_columns; }
            set
            {
                m_columns = value;
                for (int i = 0; i < m_rows.Count; i++) { object[] r = m_rows[i]; Array.Resize(ref r, value); m_rows[i] = r; }
                Invalidate();
            }
        }

        public object this[int row, int column]
        {
            get { return m_rows[row][column]; }
            set { m_rows[row][column] = value; Invalidate(); }
        }

        public Position PositionAtPoint(Point p)
        {
            int r = p.Y / RowHeight, c = p.X / ColumnWidth;
            return r < RowsCount && c < ColumnsCount ? new Position(r, c) : Position.Empty;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Position p = PositionAtPoint(e.Location);
            if (p.Equals(Position.Empty)) return;
            CellContext ctx = new CellContext(this, p);
            foreach (Cells.Controllers.IController c in m_controllers.ToArray()) c.OnMouseDown(ctx, e);
            if (e.Button == MouseButtons.Left && p.Row >= FixedRows)
            {
                if ((ModifierKeys & Keys.Control) == 0) Selection.ResetSelection(true);
                Selection.SelectCell(p, true);
                Selection.Focus(p, false);
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Position p = PositionAtPoint(e.Location);
            if (p.Equals(Position.Empty)) return;
            CellContext ctx = new CellContext(this, p);
            foreach (Cells.Controllers.IController c in m_controllers.ToArray()) c.OnMouseUp(ctx, e);
        }

        /// <summary>A double click edits the cell's text in a box over it; Enter applies, Escape cancels.</summary>
        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Position p = PositionAtPoint(e.Location);
            if (p.Equals(Position.Empty) || p.Row < FixedRows)
                return;
            TextBox box = new TextBox { Text = Convert.ToString(this[p.Row, p.Column]), Bounds = new Rectangle(p.Column * ColumnWidth, p.Row * RowHeight, ColumnWidth, RowHeight) };
            Controls.Add(box);
            box.Focus();
            box.KeyDown += (s, k) =>
            {
                if (k.KeyCode == Keys.Enter) { Controls.Remove(box); EditCell(p, box.Text); }
                else if (k.KeyCode == Keys.Escape) Controls.Remove(box);
            };
            box.LostFocus += (s, k) => Controls.Remove(box);
        }

        /// <summary>Sets a cell's value through an edit: controllers hear EditStarted, ValueChanging and EditEnded.</summary>
        public void EditCell(Position p, object _value)
        {
            CellContext ctx = new CellContext(this, p);
            foreach (Cells.Controllers.IController c in m_controllers.ToArray()) c.OnEditStarted(ctx, EventArgs.Empty);
            DevAge.ComponentModel.ValueEventArgs va = new DevAge.ComponentModel.ValueEventArgs(_value);
            foreach (Cells.Controllers.IController c in m_controllers.ToArray()) c.OnValueChanging(ctx, va);
            this[p.Row, p.Column] = va.Value;
            foreach (Cells.Controllers.IController c in m_controllers.ToArray()) c.OnEditEnded(ctx, EventArgs.Empty);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int r = 0; r < RowsCount; r++)
                for (int c = 0; c < ColumnsCount; c++)
                {
                    Rectangle rc = new Rectangle(c * ColumnWidth, r * RowHeight, ColumnWidth, RowHeight);
                    if (r < FixedRows) e.Graphics.FillRectangle(SystemBrushes.Control, rc);
                    else if (Selection.IsSelectedCell(new Position(r, c))) e.Graphics.FillRectangle(SystemBrushes.Highlight, rc);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rc);
                    object v = this[r, c];
                    if (v != null) TextRenderer.DrawText(e.Graphics, v.ToString(), Font, rc, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
        }
    }
}

namespace SourceGrid.Cells.Controllers
{
    public interface IController
    {
        void OnMouseDown(CellContext sender, MouseEventArgs e);
        void OnMouseUp(CellContext sender, MouseEventArgs e);
        void OnEditStarted(CellContext sender, EventArgs e);
        void OnEditEnded(CellContext sender, EventArgs e);
        void OnValueChanging(CellContext sender, DevAge.ComponentModel.ValueEventArgs e);
    }

    public class ControllerBase : IController
    {
        public virtual void OnMouseDown(CellContext sender, MouseEventArgs e) { }
        public virtual void OnMouseUp(CellContext sender, MouseEventArgs e) { }
        public virtual void OnEditStarted(CellContext sender, EventArgs e) { }
        public virtual void OnEditEnded(CellContext sender, EventArgs e) { }
        public virtual void OnValueChanging(CellContext sender, DevAge.ComponentModel.ValueEventArgs e) { }
    }

    public class Controller : ControllerBase { }

    /// <summary>Resizing of rows and columns by dragging their border.</summary>
    public class Resizable : ControllerBase
    {
        public static readonly Resizable ResizeWidth = new Resizable();
        public bool IsWidthResizing { get; internal set; }
    }
}
