/*
 * Shows a WinForms CustomDataGridView inside WPF through a WindowsFormsHost, laid out in a
 * two-by-two Grid with WPF scroll bars in the right column and the bottom row. Dependency
 * properties push their new values into the grid from change callbacks. Scroll state flows both
 * ways. Grid events that change size, rows, columns or position call UpdateScrollBars, which
 * copies ranges and positions onto the bars with _isSyncing set, so the bars' ValueChanged
 * handlers do not write back. Moving a bar runs ApplyHorizontal or ApplyVertical, which set the
 * grid's pixel offset or first row. SuspendLayout and ResumeLayout calls pair up, and bar updates
 * wait until every suspend is resumed.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using BrineLia.SimplesWinForms;
using WpfScrollBar = System.Windows.Controls.Primitives.ScrollBar;
using WpfScrollEventArgs = System.Windows.Controls.Primitives.ScrollEventArgs;
using WpfScrollEventHandler = System.Windows.Controls.Primitives.ScrollEventHandler;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// A WPF element that shows a CustomDataGridView with WPF scroll bars beside it (the grid's own are
    /// off). The grid's events are the grid's own: their sender is the CustomDataGridView, whose Tag is this
    /// element. The grid draws its cells through CustomDataGrid, or through the DataContext when that is an
    /// ICustomDataGridView.
    /// </summary>
    public class CustomGridView : System.Windows.Controls.UserControl, IDisposable
    {
        /// <summary>
        /// Change callbacks run only when the value changes, so a default such as null here, or
        /// Main and true below, is never pushed; the grid keeps its own setting until one is
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(object), typeof(CustomGridView),
            new PropertyMetadata(null, (d, e) => ((CustomGridView)d).CustomDgv.DataSource = e.NewValue));

        /// <summary>
        /// An explicit CustomDataGrid takes precedence over a DataContext that implements
        /// ICustomDataGridView; a change of either one re-evaluates the choice.
        /// </summary>
        public static readonly DependencyProperty CustomDataGridProperty = DependencyProperty.Register(
            "CustomDataGrid", typeof(ICustomDataGridView), typeof(CustomGridView),
            new PropertyMetadata(null, (d, e) => ((CustomGridView)d).UpdateCustomDataGrid()));

        public static readonly DependencyProperty ThemeProperty = DependencyProperty.Register(
            "Theme", typeof(IThemeDataGridView), typeof(CustomGridView),
            new PropertyMetadata(null, (d, e) => ((CustomGridView)d).CustomDgv.Theme = (IThemeDataGridView)e.NewValue));

        public static readonly DependencyProperty TypeTextSizeProperty = DependencyProperty.Register(
            "TypeTextSize", typeof(ETypeTextSize), typeof(CustomGridView),
            new PropertyMetadata(ETypeTextSize.Main, (d, e) => ((CustomGridView)d).CustomDgv.TypeTextSize = (ETypeTextSize)e.NewValue));

        public static readonly DependencyProperty GridVisibleProperty = DependencyProperty.Register(
            "GridVisible", typeof(bool), typeof(CustomGridView),
            new PropertyMetadata(true, (d, e) => ((CustomGridView)d).CustomDgv.Visible = (bool)e.NewValue));

        private readonly WindowsFormsHost _host;
        /// <summary>
        /// The nesting depth of SuspendLayout calls.
        /// </summary>
        private int _layoutSuspends;
        /// <summary>
        /// Set while UpdateScrollBars copies the grid's state onto the bars, so the ValueChanged
        /// handlers it triggers do not scroll the grid back.
        /// </summary>
        private bool _isSyncing;

        public CustomGridView()
        {
            // Tag lets grid event handlers reach this element; the grid's own scroll bars are
            // turned off in favour of the WPF ones.
            CustomDgv = new CustomDataGridView { Tag = this, Dock = DockStyle.Fill, ScrollBars = ScrollBars.None };
            _host = new WindowsFormsHost { Child = CustomDgv };
            // The vertical value counts rows, so a small step is one row; the horizontal value
            // counts pixels and steps by 20. Both bars start collapsed until UpdateScrollBars
            // finds content that overflows.
            CustomVerticalScroll = new WpfScrollBar { Orientation = System.Windows.Controls.Orientation.Vertical, Visibility = Visibility.Collapsed, SmallChange = 1 };
            CustomHorizontalScroll = new WpfScrollBar { Orientation = System.Windows.Controls.Orientation.Horizontal, Visibility = Visibility.Collapsed, SmallChange = 20 };

            // Column 0 and row 0 take the remaining space, and the auto-sized column 1 and row 1
            // hold the bars. A collapsed bar gives its space back to the grid, and the
            // bottom-right corner stays empty.
            var root = new Grid();
            root.ColumnDefinitions.Add(new ColumnDefinition());
            root.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            root.RowDefinitions.Add(new RowDefinition());
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid.SetColumn(CustomVerticalScroll, 1);
            Grid.SetRow(CustomHorizontalScroll, 1);
            root.Children.Add(_host);
            root.Children.Add(CustomVerticalScroll);
            root.Children.Add(CustomHorizontalScroll);
            Content = root;

            // Scroll is raised for user moves of the bar and passed on as HorizontalScrolling, so
            // a second CustomGridView can follow through SetHorisontalScrollValue. ApplyHorizontal
            // may then run twice, but its equality check makes the second call do nothing.
            CustomHorizontalScroll.Scroll += (s, e) =>
            {
                SetHorisontalScrollValue(e);
                HorizontalScrolling?.Invoke(this, e);
            };
            CustomHorizontalScroll.ValueChanged += (s, e) => ApplyHorizontal();
            CustomVerticalScroll.ValueChanged += (s, e) => ApplyVertical();
            // Each of these grid events can change the scrollable range or position, so the bars
            // are recomputed.
            CustomDgv.Scroll += (s, e) => UpdateScrollBars();
            CustomDgv.Resize += (s, e) => UpdateScrollBars();
            CustomDgv.RowsAdded += (s, e) => UpdateScrollBars();
            CustomDgv.RowsRemoved += (s, e) => UpdateScrollBars();
            CustomDgv.ColumnWidthChanged += (s, e) => UpdateScrollBars();
            CustomDgv.ColumnStateChanged += (s, e) => UpdateScrollBars();
            CustomDgv.DataBindingComplete += (s, e) => UpdateScrollBars();
            CustomDgv.MouseWheel += (s, e) =>
            {
                // Each wheel notch moves the first row by the system's lines-per-notch setting,
                // upward for a positive Delta, clamped to the bar's range. With Delta 120, 3 lines
                // and value 10, the new value is 7. Setting Value raises ValueChanged, which
                // scrolls the grid.
                if (CustomVerticalScroll.Visibility == Visibility.Visible)
                    CustomVerticalScroll.Value = Math.Max(0, Math.Min(CustomVerticalScroll.Maximum,
                        CustomVerticalScroll.Value - Math.Sign(e.Delta) * SystemInformation.MouseWheelScrollLines));
            };
            DataContextChanged += (s, e) => UpdateCustomDataGrid();
        }

        public CustomDataGridView CustomDgv { get; }

        /// <summary>The vertical bar: its value is the first row shown.</summary>
        public WpfScrollBar CustomVerticalScroll { get; }

        /// <summary>The horizontal bar: its value is the grid's horizontal offset in pixels.</summary>
        public WpfScrollBar CustomHorizontalScroll { get; }

        public object DataSource
        {
            get { return GetValue(DataSourceProperty); }
            set { SetValue(DataSourceProperty, value); }
        }

        public ICustomDataGridView CustomDataGrid
        {
            get { return (ICustomDataGridView)GetValue(CustomDataGridProperty); }
            set { SetValue(CustomDataGridProperty, value); }
        }

        public IThemeDataGridView Theme
        {
            get { return (IThemeDataGridView)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }

        public ETypeTextSize TypeTextSize
        {
            get { return (ETypeTextSize)GetValue(TypeTextSizeProperty); }
            set { SetValue(TypeTextSizeProperty, value); }
        }

        public bool GridVisible
        {
            get { return (bool)GetValue(GridVisibleProperty); }
            set { SetValue(GridVisibleProperty, value); }
        }

        /// <summary>Raised when the vertical bar is shown or hidden.</summary>
        public event DependencyPropertyChangedEventHandler IsVerticalScrollingVisibleChanged
        {
            // IsVisibleChanged also fires when the bar becomes invisible because an ancestor is
            // hidden, not only when UpdateScrollBars collapses it.
            add { CustomVerticalScroll.IsVisibleChanged += value; }
            remove { CustomVerticalScroll.IsVisibleChanged -= value; }
        }

        /// <summary>Raised (with this element as sender) when the user scrolls the horizontal bar.</summary>
        public event WpfScrollEventHandler HorizontalScrolling;

        public DataGridViewColumnCollection Columns => CustomDgv.Columns;

        public bool RowHeadersVisible
        {
            get { return CustomDgv.RowHeadersVisible; }
            set { CustomDgv.RowHeadersVisible = value; }
        }

        public bool IsLayoutSuspended => _layoutSuspends > 0;

        public void SuspendLayout()
        {
            _layoutSuspends++;
            CustomDgv.SuspendLayout();
        }

        public void ResumeLayout()
        {
            // Extra ResumeLayout calls cannot drive the count below zero, and UpdateScrollBars
            // does nothing until the count is back to zero.
            if (_layoutSuspends > 0) _layoutSuspends--;
            CustomDgv.ResumeLayout();
            UpdateScrollBars();
        }

        /// <summary>Scrolls the grid to the position a scroll event reports (this grid's or another's).</summary>
        public void SetHorisontalScrollValue(WpfScrollEventArgs e)
        {
            // The incoming value is clamped to this bar's range, so 500 from a wider grid becomes
            // this bar's Maximum of 340. Assigning Value already runs ApplyHorizontal through
            // ValueChanged when the value changes; the direct call covers an unchanged value whose
            // grid offset still differs.
            CustomHorizontalScroll.Value = Math.Max(CustomHorizontalScroll.Minimum, Math.Min(CustomHorizontalScroll.Maximum, e.NewValue));
            ApplyHorizontal();
        }

        private void ApplyHorizontal()
        {
            if (_isSyncing) return;
            var offset = (int)Math.Round(CustomHorizontalScroll.Value);
            // Only a non-negative offset that differs from the grid's current one is assigned.
            if (offset >= 0 && CustomDgv.HorizontalScrollingOffset != offset)
                CustomDgv.HorizontalScrollingOffset = offset;
        }

        private void ApplyVertical()
        {
            // With no rows there is no first row to show, so nothing is set.
            if (_isSyncing || CustomDgv.RowCount == 0) return;
            // The row is clamped to the grid's row indexes, so a value of 57 on a 40-row grid
            // gives 39.
            var row = Math.Max(0, Math.Min(CustomDgv.RowCount - 1, (int)Math.Round(CustomVerticalScroll.Value)));
            if (CustomDgv.FirstDisplayedScrollingRowIndex != row)
                CustomDgv.FirstDisplayedScrollingRowIndex = row;
        }

        /// <summary>Sets the bars' ranges and positions from the grid, and shows only the bars needed.</summary>
        private void UpdateScrollBars()
        {
            if (IsLayoutSuspended) return;
            _isSyncing = true;
            try
            {
                // Example: visible columns 900 px wide plus 40 px of row headers in a 600 px
                // client area give Maximum 340 and ViewportSize 600, so the value spans exactly
                // the hidden 340 px. The value is clamped because a shrunken range can fall below
                // the grid's current offset.
                var columnsWidth = CustomDgv.Columns.GetColumnsWidth(DataGridViewElementStates.Visible)
                                   + (CustomDgv.RowHeadersVisible ? CustomDgv.RowHeadersWidth : 0);
                var width = Math.Max(0, CustomDgv.ClientSize.Width);
                CustomHorizontalScroll.Maximum = Math.Max(0, columnsWidth - width);
                CustomHorizontalScroll.ViewportSize = width;
                CustomHorizontalScroll.LargeChange = Math.Max(1, width);
                CustomHorizontalScroll.Value = Math.Min(CustomHorizontalScroll.Maximum, CustomDgv.HorizontalScrollingOffset);
                CustomHorizontalScroll.Visibility = columnsWidth > width ? Visibility.Visible : Visibility.Collapsed;

                var rows = CustomDgv.Rows.GetRowCount(DataGridViewElementStates.Visible);
                // DisplayedRowCount(false) counts only fully shown rows, and at least one counts,
                // so the viewport is never zero. Example: 100 visible rows with 20 fully displayed
                // give Maximum 80. A FirstDisplayedScrollingRowIndex of -1, as on an empty grid,
                // becomes 0.
                var shown = Math.Max(1, CustomDgv.DisplayedRowCount(false));
                CustomVerticalScroll.Maximum = Math.Max(0, rows - shown);
                CustomVerticalScroll.ViewportSize = shown;
                CustomVerticalScroll.LargeChange = shown;
                CustomVerticalScroll.Value = Math.Min(CustomVerticalScroll.Maximum, Math.Max(0, CustomDgv.FirstDisplayedScrollingRowIndex));
                CustomVerticalScroll.Visibility = rows > shown ? Visibility.Visible : Visibility.Collapsed;
            }
            finally
            {
                _isSyncing = false;
            }
        }

        private void UpdateCustomDataGrid()
        {
            // Without an explicit CustomDataGrid, the DataContext is used when it implements
            // ICustomDataGridView, otherwise null; Invalidate repaints the grid with the new
            // source.
            CustomDgv.CustomDataGrid = CustomDataGrid ?? DataContext as ICustomDataGridView;
            CustomDgv.Invalidate();
        }

        public void Dispose()
        {
            _host.Dispose();
            CustomDgv.Dispose();
        }

        /// <summary>
        /// These events are attached straight to the grid. For ColumnWidthChanged the constructor's
        /// handler was added first, so the bars are updated before outside handlers run.
        /// </summary>
        public event DataGridViewColumnEventHandler ColumnAdded
        {
            add { CustomDgv.ColumnAdded += value; }
            remove { CustomDgv.ColumnAdded -= value; }
        }

        public event DataGridViewColumnEventHandler ColumnWidthChanged
        {
            add { CustomDgv.ColumnWidthChanged += value; }
            remove { CustomDgv.ColumnWidthChanged -= value; }
        }

        public event DataGridViewColumnEventHandler ColumnDisplayIndexChanged
        {
            add { CustomDgv.ColumnDisplayIndexChanged += value; }
            remove { CustomDgv.ColumnDisplayIndexChanged -= value; }
        }

        public event DataGridViewCellFormattingEventHandler CellFormatting
        {
            add { CustomDgv.CellFormatting += value; }
            remove { CustomDgv.CellFormatting -= value; }
        }

        public event DataGridViewCellMouseEventHandler CellMouseDoubleClick
        {
            add { CustomDgv.CellMouseDoubleClick += value; }
            remove { CustomDgv.CellMouseDoubleClick -= value; }
        }

        public event DataGridViewCellMouseEventHandler ColumnHeaderMouseClick
        {
            add { CustomDgv.ColumnHeaderMouseClick += value; }
            remove { CustomDgv.ColumnHeaderMouseClick -= value; }
        }

        public event DataGridViewCellEventHandler CellMouseEnter
        {
            add { CustomDgv.CellMouseEnter += value; }
            remove { CustomDgv.CellMouseEnter -= value; }
        }

        public event DataGridViewCellEventHandler CellMouseLeave
        {
            add { CustomDgv.CellMouseLeave += value; }
            remove { CustomDgv.CellMouseLeave -= value; }
        }

        /// <summary>
        /// Separate from the WPF KeyDown this element inherits: it carries the grid's WinForms
        /// KeyDown, with WinForms key data.
        /// </summary>
        public event System.Windows.Forms.KeyEventHandler GridKeyDown
        {
            add { CustomDgv.KeyDown += value; }
            remove { CustomDgv.KeyDown -= value; }
        }

        public event System.Windows.Forms.MouseEventHandler GridMouseClick
        {
            add { CustomDgv.MouseClick += value; }
            remove { CustomDgv.MouseClick -= value; }
        }
    }
}
