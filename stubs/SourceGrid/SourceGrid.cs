// Stand-in for SourceGrid (with the DevAge types it uses; neither is served here): a grid of text
// cells with a cell selection, cell controllers for mouse and edit events, rows and columns with their
// own sizes, cells that span columns, and a plain drawing of the cells. Only the members that 035 and
// 023's progress grid call are written.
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
        public bool IsEmpty() { return Equals(Empty); }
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

        /// <summary>The rows that the ranges cover, each once, in order.</summary>
        public int[] GetRowsIndex()
        {
            SortedSet<int> rows = new SortedSet<int>();
            foreach (Range r in this)
                for (int i = r.Start.Row; i <= r.End.Row; i++) rows.Add(i);
            return new List<int>(rows).ToArray();
        }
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
        public bool IsEmpty() { return m_region.Count == 0; }

        public void ResetSelection(bool _keepFocus)
        {
            m_region.Clear();
            if (!_keepFocus) ActivePosition = Position.Empty;
            Changed();
        }

        /// <summary>
        /// Unlike SourceGrid, where passing false removes the cell from the selection, this stub
        /// ignores a false _select and leaves the selection unchanged.
        /// </summary>
        public void SelectCell(Position p, bool _select)
        {
            if (_select) SelectRange(new Range(p, p), true);
        }

        public void SelectRange(Range r, bool _select)
        {
            if (!_select) return;
            if (m_grid.SelectionMode == GridSelectionMode.Row)
                r = new Range(r.Start.Row, 0, r.End.Row, Math.Max(0, m_grid.ColumnsCount - 1));
            else if (m_grid.SelectionMode == GridSelectionMode.Column)
                r = new Range(0, r.Start.Column, Math.Max(0, m_grid.RowsCount - 1), r.End.Column);
            m_region.Add(r);
            Changed();
        }

        /// <summary>
        /// This stub always returns true and accepts any position; in SourceGrid, Focus returns
        /// false when the focus cannot be moved.
        /// </summary>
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

    /// <summary>A row: its height, whether it is a header row, and what its owner tags it with.</summary>
    public class RowInfo
    {
        internal object[] Cells;
        public int Height { get; set; }
        public bool IsHeader { get; internal set; }
        public object Tag { get; set; }
    }

    public class ColumnInfo
    {
        private readonly Grid m_grid;
        private int m_width;
        internal ColumnInfo(Grid _grid, int _width) { m_grid = _grid; m_width = _width; }

        public int Index { get { return m_grid.Columns.IndexOf(this); } }

        public int Width
        {
            get { return m_width; }
            set
            {
                if (m_width == value) return;
                m_width = value;
                m_grid.Invalidate();
                m_grid.Columns.OnWidthChanged(this);
            }
        }
    }

    public class ColumnInfoEventArgs : EventArgs
    {
        public ColumnInfoEventArgs(ColumnInfo _column) { Column = _column; }
        public ColumnInfo Column { get; private set; }
    }

    public delegate void ColumnInfoEventHandler(object sender, ColumnInfoEventArgs e);

    /// <summary>The rows of a grid; the visible ones are those inside the control's height.</summary>
    public class GridRows : IEnumerable<RowInfo>
    {
        private readonly Grid m_grid;
        internal readonly List<RowInfo> List = new List<RowInfo>();
        internal GridRows(Grid _grid) { m_grid = _grid; }

        public int Count { get { return List.Count; } }
        public RowInfo this[int index] { get { return List[index]; } }

        public void Insert(int index) { Insert(index, false); }

        public void Insert(int index, bool header)
        {
            List.Insert(index, new RowInfo { Cells = new object[m_grid.ColumnsCount], Height = m_grid.RowHeight, IsHeader = header });
            m_grid.Invalidate();
        }

        public int GetTop(int row)
        {
            int top = 0;
            for (int i = 0; i < row; i++) top += List[i].Height;
            return top;
        }

        /// <summary>
        /// The stub grid does not scroll, so this gives FixedRows whenever that row exists and
        /// starts above the bottom of the client area, and null otherwise; in SourceGrid, the
        /// visible scrollable rows follow the scroll position.
        /// </summary>
        public int? FirstVisibleScrollableRow
        {
            get { return m_grid.FixedRows < Count && GetTop(m_grid.FixedRows) < m_grid.ClientSize.Height ? m_grid.FixedRows : (int?)null; }
        }

        public int? LastVisibleScrollableRow
        {
            get
            {
                int? first = FirstVisibleScrollableRow;
                if (!first.HasValue) return null;
                int last = first.Value;
                while (last + 1 < Count && GetTop(last + 1) < m_grid.ClientSize.Height) last++;
                return last;
            }
        }

        public IEnumerator<RowInfo> GetEnumerator() { return List.GetEnumerator(); }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class GridColumns : List<ColumnInfo>
    {
        private readonly Grid m_grid;
        internal GridColumns(Grid _grid) { m_grid = _grid; }

        public event ColumnInfoEventHandler ColumnWidthChanged;

        public void SetCount(int count) { m_grid.ColumnsCount = count; }

        public int GetLeft(int column)
        {
            int left = 0;
            for (int i = 0; i < column; i++) left += this[i].Width;
            return left;
        }

        internal void OnWidthChanged(ColumnInfo c)
        {
            if (ColumnWidthChanged != null) ColumnWidthChanged(m_grid, new ColumnInfoEventArgs(c));
        }
    }

    /// <summary>A grid of cells; each row and column has its own size, the first rows can be fixed headers.</summary>
    public class Grid : Control
    {
        private readonly List<Cells.Controllers.IController> m_controllers = new List<Cells.Controllers.IController>();

        public Grid()
        {
            Rows = new GridRows(this);
            Columns = new GridColumns(this);
            Selection = new SelectionBase(this);
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            RowHeight = 18;
            ColumnWidth = 110;
        }

        public CellOptimizeMode OptimizeMode { get; set; }
        public GridSelectionMode SelectionMode { get; set; }
        public string ToolTipText { get; set; }
        public BorderStyle BorderStyle { get; set; }
        public int FixedRows { get; set; }
        /// <summary>The height of new rows and width of new columns.</summary>
        public int RowHeight { get; set; }
        public int ColumnWidth { get; set; }
        public GridRows Rows { get; private set; }
        public GridColumns Columns { get; private set; }
        public SelectionBase Selection { get; private set; }
        public IList<Cells.Controllers.IController> Controllers { get { return m_controllers; } }

        public int RowsCount
        {
            get { return Rows.Count; }
            set
            {
                while (Rows.Count > value) Rows.List.RemoveAt(Rows.Count - 1);
                while (Rows.Count < value) Rows.Insert(Rows.Count);
                Invalidate();
            }
        }

        public int ColumnsCount
        {
            get { return Columns.Count; }
            set
            {
                while (Columns.Count > value) Columns.RemoveAt(Columns.Count - 1);
                while (Columns.Count < value) Columns.Add(new ColumnInfo(this, ColumnWidth));
                foreach (RowInfo r in Rows.List) Array.Resize(ref r.Cells, value);
                Invalidate();
            }
        }

        /// <summary>A cell's value: a text, or a Cells.Cell with its own view and span.</summary>
        public object this[int row, int column]
        {
            get { return Rows[row].Cells[column]; }
            set
            {
                Rows[row].Cells[column] = value;
                if (value is Cells.Cell) ((Cells.Cell)value).Grid = this;
                Invalidate();
            }
        }

        public Position PositionAtPoint(Point p)
        {
            for (int r = 0, top = 0; r < RowsCount; top += Rows[r].Height, r++)
                if (p.Y >= top && p.Y < top + Rows[r].Height)
                    for (int c = 0, left = 0; c < ColumnsCount; left += Columns[c].Width, c++)
                        if (p.X >= left && p.X < left + Columns[c].Width) return new Position(r, c);
            return Position.Empty;
        }

        private Rectangle CellRectangle(int r, int c)
        {
            return new Rectangle(Columns.GetLeft(c), Rows.GetTop(r), Columns[c].Width, Rows[r].Height);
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
            TextBox box = new TextBox { Text = Convert.ToString(this[p.Row, p.Column]), Bounds = CellRectangle(p.Row, p.Column) };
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
                    object v = this[r, c];
                    Cells.Cell cell = v as Cells.Cell;
                    Rectangle rc = CellRectangle(r, c);
                    for (int i = 1; cell != null && i < cell.ColumnSpan && c + 1 < ColumnsCount; i++)
                        rc.Width += Columns[++c].Width;
                    if (cell != null && cell.View != null) e.Graphics.FillRectangle(new SolidBrush(cell.View.BackColor), rc);
                    else if (r < FixedRows) e.Graphics.FillRectangle(SystemBrushes.Control, rc);
                    if (r >= FixedRows && Selection.IsSelectedCell(new Position(r, c))) e.Graphics.FillRectangle(SystemBrushes.Highlight, rc);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rc);
                    if (v != null)
                        TextRenderer.DrawText(e.Graphics, v.ToString(), cell != null && cell.View != null && cell.View.Font != null ? cell.View.Font : Font, rc,
                            cell != null && cell.View != null ? cell.View.ForeColor : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
            if (BorderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
        }
    }
}

namespace SourceGrid.Cells.Views
{
    /// <summary>How a cell is drawn: its colours and font.</summary>
    public class Cell
    {
        public Color BackColor { get; set; } = SystemColors.Window;
        public Color ForeColor { get; set; } = SystemColors.WindowText;
        public Font Font { get; set; }
    }
}

namespace SourceGrid.Cells
{
    /// <summary>A cell with a value, a view and the number of columns it spans.</summary>
    public class Cell
    {
        public Cell() { }
        public Cell(object _value) { Value = _value; }
        private object m_value;

        /// <summary>A new value redraws the grid the cell is in.</summary>
        public object Value
        {
            get { return m_value; }
            set
            {
                if (Equals(m_value, value)) return;
                m_value = value;
                if (Grid != null) Grid.Invalidate();
            }
        }

        public Grid Grid { get; internal set; }
        public Views.Cell View { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public override string ToString() { return Convert.ToString(Value); }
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
        /// <summary>
        /// This stub's Resizable overrides no event, so adding ResizeWidth to Controllers lets no
        /// border be dragged and IsWidthResizing stays false; in SourceGrid, ResizeWidth lets the
        /// user resize a column by dragging its border.
        /// </summary>
        public static readonly Resizable ResizeWidth = new Resizable();
        public bool IsWidthResizing { get; internal set; }
    }
}
