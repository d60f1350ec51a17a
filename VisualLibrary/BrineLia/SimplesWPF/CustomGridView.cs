using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using BrineLia.SimplesWinForms;

namespace BrineLia.SimplesWPF
{
    /// <summary>
    /// A WPF element that shows a CustomDataGridView. The grid's events are the grid's own (their sender is
    /// the CustomDataGridView, whose Tag is this element); the grid draws cells through CustomDataGrid, or
    /// through the DataContext when that is an ICustomDataGridView.
    /// </summary>
    public class CustomGridView : WindowsFormsHost
    {
        public static readonly DependencyProperty DataSourceProperty = DependencyProperty.Register(
            "DataSource", typeof(object), typeof(CustomGridView),
            new PropertyMetadata(null, (d, e) => ((CustomGridView)d).CustomDgv.DataSource = e.NewValue));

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

        public static readonly DependencyProperty IsVerticalScrollingVisibleProperty = DependencyProperty.Register(
            "IsVerticalScrollingVisible", typeof(bool), typeof(CustomGridView),
            new PropertyMetadata(false, (d, e) => ((CustomGridView)d).IsVerticalScrollingVisibleChanged?.Invoke(d, e)));

        private int _layoutSuspends;

        public CustomGridView()
        {
            CustomDgv = new CustomDataGridView { Tag = this, Dock = DockStyle.Fill };
            Child = CustomDgv;
            CustomDgv.Scroll += (s, e) =>
            {
                if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
                    HorizontalScrolling?.Invoke(this, e);
            };
            CustomDgv.CustomVerticalScroll.VisibleChanged += (s, e) =>
                IsVerticalScrollingVisible = CustomDgv.CustomVerticalScroll.Visible;
            DataContextChanged += (s, e) => UpdateCustomDataGrid();
        }

        public CustomDataGridView CustomDgv { get; }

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

        public bool IsVerticalScrollingVisible
        {
            get { return (bool)GetValue(IsVerticalScrollingVisibleProperty); }
            private set { SetValue(IsVerticalScrollingVisibleProperty, value); }
        }

        public event DependencyPropertyChangedEventHandler IsVerticalScrollingVisibleChanged;

        /// <summary>Raised (with this element as sender) when the grid scrolls horizontally.</summary>
        public event ScrollEventHandler HorizontalScrolling;

        public DataGridViewColumnCollection Columns => CustomDgv.Columns;

        public bool RowHeadersVisible
        {
            get { return CustomDgv.RowHeadersVisible; }
            set { CustomDgv.RowHeadersVisible = value; }
        }

        public System.Windows.Forms.ScrollBar CustomHorizontalScroll => CustomDgv.CustomHorizontalScroll;

        public System.Windows.Forms.ScrollBar CustomVerticalScroll => CustomDgv.CustomVerticalScroll;

        public bool IsLayoutSuspended => _layoutSuspends > 0;

        public void SuspendLayout()
        {
            _layoutSuspends++;
            CustomDgv.SuspendLayout();
        }

        public void ResumeLayout()
        {
            if (_layoutSuspends > 0) _layoutSuspends--;
            CustomDgv.ResumeLayout();
        }

        /// <summary>Scrolls the grid to the position another grid's scroll event reports.</summary>
        public void SetHorisontalScrollValue(ScrollEventArgs e)
        {
            if (e.NewValue >= 0)
                CustomDgv.HorizontalScrollingOffset = e.NewValue;
        }

        private void UpdateCustomDataGrid()
        {
            CustomDgv.CustomDataGrid = CustomDataGrid ?? DataContext as ICustomDataGridView;
            CustomDgv.Invalidate();
        }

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
