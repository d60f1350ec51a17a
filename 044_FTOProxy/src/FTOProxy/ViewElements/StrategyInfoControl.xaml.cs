/*
 * Hosts a WPF general-strategy table (dGrid) above three WinForms order grids hosted in
 * CustomGridView wrappers, and keeps their columns in step with the shared FTOGlobalSettings
 * singleton. Settings changes flow in through GlobalSettings_PropertyChanged, which rebinds the
 * TableInfo objects and re-lays out columns. User drags, resizes and scrolls flow back out: the
 * changes are written into those TableInfo objects and then mirrored onto every grid. OrdersGrid
 * is the reference grid whose widths and display order the other two copy. Many handlers detach
 * and re-attach around their own edits so that their writes do not re-enter the same layout code.
 */
using FTOProxy.EnumsType;
using FTOProxy.Helper;
using FTOProxy.Model;
using FTOProxy.Model.Settings;
using FTOProxy.ViewModel;
using BrineLia;
using BrineLia.SimplesWinForms;
using BrineLia.SimplesWPF;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using int32 = System.Int32;
using DataGridViewCell = System.Windows.Forms.DataGridViewCell;
using DataGridViewColumnEventArgs = System.Windows.Forms.DataGridViewColumnEventArgs;
using FontStyle = System.Windows.FontStyle;
using UserControl = System.Windows.Controls.UserControl;
using DataGrid = System.Windows.Controls.DataGrid;
using ScrollEventArgs = System.Windows.Controls.Primitives.ScrollEventArgs;
using Util = FTOProxy.Helper.Utils;

namespace FTOProxy.ViewElements
{
    /// <summary>
    /// Логика взаимодействия для StrategyInfoControl.xaml
    /// </summary>
    public partial class StrategyInfoControl: UserControl, IDisposable  {

        #region Fields
        //TableInfo's
        private TableInfo _tableInfo;
        /// <summary>
        /// Column list, order, visibility and widths for the three order grids; set from
        /// GlobalSettings.TableOrders, and written back to when the user reorders or resizes an
        /// order column.
        /// </summary>
        private TableInfo _tableOrdersInfo;

        //first paint's
        bool _isFirstGeneratedOrdersGridPaint = true;
        /// <summary>
        /// Each of these flags is set to false when its grid gets a data source, then back to true
        /// on that grid's next Paint. This makes the deferred column layout in CustomDgv_Paint run
        /// once per binding; while a flag is true, painting does nothing.
        /// </summary>
        bool _isFirstActiveOrdersGridPaint = true;
        bool _isFirstOrdersGridPaint = true;
        #endregion

        #region Properties
        public FTOVM ContextVM => DataContext as FTOVM;
        public FTOGlobalSettings GlobalSettings => FTOGlobalSettings.Instance;
        /// <summary>
        /// OrdersGrid comes first, so loops over Grids lay it out before the two grids that copy
        /// its widths and indexes. A new array is built on each access.
        /// </summary>
        IEnumerable<CustomGridView> Grids => new CustomGridView[] { OrdersGrid, GeneratedOrdersGrid, ActiveOrdersGrid };
        SynchronizationContext _syncContext { get; set; }
        #endregion

        #region DependencyProperties
        /// <summary>
        /// Bound from XAML; true while at least one visible grid shows its custom vertical
        /// scrollbar. The setter is private because only CheckVerticalScrollSpace updates it.
        /// </summary>
        public static readonly DependencyProperty IsAnyVerticalScrollViewProperty = DependencyProperty.Register(
            "IsAnyVerticalScrollView", typeof(bool), typeof(StrategyInfoControl),
            new UIPropertyMetadata(true));
        public bool IsAnyVerticalScrollView
        {
            get { return (bool)GetValue(IsAnyVerticalScrollViewProperty); }
            private set { SetValue(IsAnyVerticalScrollViewProperty, value); }
        }

        #region Themes
        /// <summary>
        /// Choices offered for Theme. The null entries are never matched when a saved GUID is
        /// resolved, because the lookup in GlobalSettings_PropertyChanged filters them out.
        /// </summary>
        public static readonly DependencyProperty ThemesProperty = DependencyProperty.Register(
            "Themes", typeof(ObservableCollection<IThemeDataGridView>), typeof(StrategyInfoControl),
            new UIPropertyMetadata(new ObservableCollection<IThemeDataGridView>()
            {
                new VisualLibrary.Controls.DataGridView.CustomGridBlueGradientTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridBrownGradientTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridGreenGradientTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridTealGradientTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridWhiteGradientTheme(),
                null,
                new VisualLibrary.Controls.DataGridView.CustomGridBlackTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridWhiteTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridBlueTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridGreenTheme(),
                new VisualLibrary.Controls.DataGridView.CustomGridBrownTheme(),
                null,
                new VisualLibrary.Controls.DataGridView.CustomGridWetAsphaltStripesTheme()
            },
            new PropertyChangedCallback(ThemesPropertyChanged)
            ));
        public ObservableCollection<IThemeDataGridView> Themes
        {
            get { return (ObservableCollection<IThemeDataGridView>)GetValue(ThemesProperty); }
            set { SetValue(ThemesProperty, value); }
        }
        /// <summary>
        /// When the collection instance is replaced, the CollectionChanged subscription moves from
        /// the old collection to the new one. A selected theme that is missing from the new list is
        /// cleared, which writes an empty GUID to the settings.
        /// </summary>
        private static void ThemesPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var test = d as StrategyInfoControl;
            if (test != null)
            {
                if (e.OldValue is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= test.Themes_CollectionChanged;
                }
                if (e.NewValue is INotifyCollectionChanged)
                {
                    ((INotifyCollectionChanged)e.NewValue).CollectionChanged += test.Themes_CollectionChanged;
                }
                if (test.Theme != null && !test.Themes.Contains(test.Theme))
                {
                    test.Theme = null;
                }
            }
        }

        public static readonly DependencyProperty ThemeProperty = DependencyProperty.Register(
            "Theme", typeof(IThemeDataGridView), typeof(StrategyInfoControl),
            new UIPropertyMetadata(null,
            new PropertyChangedCallback(ThemePropertyChanged)));
        public IThemeDataGridView Theme
        {
            get { return (IThemeDataGridView)GetValue(ThemeProperty); }
            set { SetValue(ThemeProperty, value); }
        }
        /// <summary>
        /// Pushes the selected theme's ID to GlobalSettings.ThemeGuid, or an empty string for no
        /// theme. The ThemeGuid branch of GlobalSettings_PropertyChanged maps it back. Both
        /// directions compare before writing, so the round trip stops after one pass.
        /// </summary>
        private static void ThemePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var test = d as StrategyInfoControl;
            if (test != null)
            {
                string newGuid = test.Theme == null ? "" : test.Theme.ID.ToString();
                if (test.GlobalSettings.ThemeGuid != newGuid)
                {
                    test.GlobalSettings.ThemeGuid = newGuid;
                }
            }
        }

        #endregion Themes

        #region TypeTextSize
        public static readonly DependencyProperty TypeTextSizeProperty = DependencyProperty.Register(
            "TypeTextSize", typeof(ETypeTextSize), typeof(StrategyInfoControl),
            new UIPropertyMetadata(ETypeTextSize.Main, new PropertyChangedCallback(TypeTextSizePropertyChanged)));
        public ETypeTextSize TypeTextSize
        {
            get { return (ETypeTextSize)GetValue(TypeTextSizeProperty); }
            set { SetValue(TypeTextSizeProperty, value); }
        }
        /// <summary>
        /// Copies the new size into the settings only when it differs. The settings change then
        /// comes back through GlobalSettings_PropertyChanged, which re-lays out the order grids.
        /// </summary>
        private static void TypeTextSizePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var test = d as StrategyInfoControl;
            if (test != null && test.GlobalSettings.TypeTextSize != test.TypeTextSize)
            {
                test.GlobalSettings.TypeTextSize = test.TypeTextSize;
            }
        }
        #endregion  TypeTextSize

        #endregion  DependencyProperties

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first, because the synthetic settings events below touch
        /// dGrid's named columns and the order grids.
        /// </summary>
        public StrategyInfoControl()
        {
            InitializeComponent();
            _syncContext = BaseViewModel.GetSynchronizationContext();

            // GlobalSettings is a process-wide singleton, so this subscription keeps the control
            // reachable until Dispose removes it.
            GlobalSettings.PropertyChanged += GlobalSettings_PropertyChanged;
            //fire event to set settings
            GlobalSettings_PropertyChanged(GlobalSettings, new PropertyChangedEventArgs(Notify.GetPropertyName(() => GlobalSettings.TableGeneral)));
            // Replaying one PropertyChanged per setting loads the current tables, text size and
            // theme through the same code path that handles later changes. TableGeneral comes
            // first, so the WPF columns are arranged before the order grids are checked.
            GlobalSettings_PropertyChanged(GlobalSettings, new PropertyChangedEventArgs(Notify.GetPropertyName(() => GlobalSettings.TableOrders)));
            GlobalSettings_PropertyChanged(GlobalSettings, new PropertyChangedEventArgs(Notify.GetPropertyName(() => GlobalSettings.TypeTextSize)));
            GlobalSettings_PropertyChanged(GlobalSettings, new PropertyChangedEventArgs(Notify.GetPropertyName(() => GlobalSettings.ThemeGuid)));

            dGrid.ColumnReordered += DGrid_ColumnReordered;
            dGrid.SelectedCellsChanged += DGrid_SelectedCellsChanged;
            var dpd = DependencyPropertyDescriptor.FromProperty(DataGrid.ItemsSourceProperty, typeof(DataGrid));
            // The descriptor reports ItemsSource changes for this one DataGrid instance; it is
            // removed again in Dispose.
            dpd.AddValueChanged(dGrid, OnItemsSourceChanged);

            OrdersGrid.HorizontalScrolling += OrdersGrid_HorizontalScrolling;
            // Per-grid wiring: DataSourceChanged and Paint together trigger the first layout after
            // binding. Width, scrollbar and visibility events keep the other grids and
            // IsAnyVerticalScrollView up to date.
            foreach (var grid in Grids) {
                grid.CustomDgv.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.NotSet;
                grid.CustomDgv.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Black;
                grid.CustomDgv.DataSourceChanged += CustomDgv_DataSourceChanged;
                grid.CustomDgv.Paint += CustomDgv_Paint;
                grid.ColumnWidthChanged += Grid_ColumnWidthChanged;
                grid.IsVerticalScrollingVisibleChanged += Grid_IsVerticalScrollingVisibleChanged;
                grid.IsVisibleChanged += Grid_IsVisibleChanged;
            }
        }
        #endregion Constructor

        #region Methods

        /// <summary>
        /// For every ETypeGeneralColumn value that maps to a named XAML column, the column is
        /// removed from dGrid when the table has no entry for it. Otherwise it is re-inserted if
        /// missing, shown or collapsed by IsChecked, and placed by its index in ShowColumns. Enum
        /// values with no case in the switch leave dgColumn null and are skipped.
        /// </summary>
        private void CheckGeneralColumns() {
            System.Windows.Controls.DataGridColumn dgColumn;
            ColumnInfo iColumn;
            foreach (ETypeGeneralColumn column in Enum.GetValues(typeof(ETypeGeneralColumn))) {
                dgColumn = null;
                iColumn = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(column.ToString()));
                switch (column) {
                    case ETypeGeneralColumn.StrategyStartTime:
                        dgColumn = StrategyStartTimeColumn;
                        break;
                    case ETypeGeneralColumn.StrategyStopTime:
                        dgColumn = StrategyStopTimeColumn;
                        break;
                    case ETypeGeneralColumn.Inputs:
                        dgColumn = InputsColumn;
                        break;
                    case ETypeGeneralColumn.Mode:
                        dgColumn = ModeColumn;
                        break;
                    case ETypeGeneralColumn.NetProfit:
                        dgColumn = NetProfitColumn;
                        break;
                    case ETypeGeneralColumn.Equity:
                        dgColumn = EquityColumn;
                        break;
                    case ETypeGeneralColumn.MarketPosition:
                        dgColumn = MarketPositionColumn;
                        break;
                    case ETypeGeneralColumn.AverageEntryPrice:
                        dgColumn = AverageEntryPriceColumn;
                        break;
                    case ETypeGeneralColumn.OpenProfit:
                        dgColumn = OpenProfitColumn;
                        break;
                }

                if (dgColumn != null) {
                    if (iColumn == null) {
                        dGrid.Columns.Remove(dgColumn);
                    }
                    else {
                        if (!dGrid.Columns.Contains(dgColumn)) {
                            // All positions are shifted by one because display slot 0 holds a
                            // column outside the table; DGrid_ColumnReordered keeps that slot too
                            // by clamping to at least 1. For example, ShowColumns index 2 maps to
                            // DisplayIndex 3.
                            dGrid.Columns.Insert(_tableInfo.ShowColumns.IndexOf(iColumn) + 1, dgColumn);
                        }
                        // StrategyStopTime stays collapsed even when it is checked; its position
                        // is still set below.
                        if (iColumn.IsChecked && column != ETypeGeneralColumn.StrategyStatus && column != ETypeGeneralColumn.StrategyStopTime) {
                            dgColumn.Visibility = Visibility.Visible;
                        }
                        else {
                            dgColumn.Visibility = Visibility.Collapsed;
                        }
                        if (iColumn.IsChecked) {
                            dgColumn.DisplayIndex = _tableInfo.ShowColumns.IndexOf(iColumn) + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Brings one order grid in line with _tableOrdersInfo. It first syncs each column's
        /// Visible flag with IsChecked. Then, if anything changed or a layout is requested, it sets
        /// widths and display order. The width and display-index handlers are detached for the
        /// whole run, because the writes here would otherwise fire them and call back into
        /// CheckAllOrderGridsColumns.
        /// </summary>
        private void CheckOrdersColumns(CustomGridView grid, bool changeIndex, bool isAutoFill, bool isLoad = false) {
            grid.ColumnWidthChanged -= Grid_ColumnWidthChanged;
            grid.ColumnDisplayIndexChanged -= OrdersGrid_ColumnDisplayIndexChanged;
            grid.SuspendLayout();

            bool isChangeColumns = false;
            bool isVisible;
            ColumnInfo iColumn;
            bool isChecked;
            for (int32 i = 0; i < grid.CustomDgv.Columns.Count; i++) {
                var column = grid.CustomDgv.Columns[i];
                isVisible = column.Visible;
                iColumn = _tableOrdersInfo.Columns.SingleOrDefault(item => item.Name.Equals(column.Name));
                if (iColumn != null) {
                    isChecked = iColumn.IsChecked;
                    if (isVisible != isChecked) {
                        column.Visible = isChecked;
                        isChangeColumns = true;
                    }
                }
            }

            //Колонки нужные
            TableInfo tableChecked = _tableOrdersInfo.Copy();
            for (int32 i = 0; i < tableChecked.Columns.Count; i++) {
                ColumnInfo iColumn2 = tableChecked.Columns[i];
                if (!grid.CustomDgv.Columns.Cast<DataGridViewColumn>().Any(c => c.Name.Equals(iColumn2.Name))) {
                    tableChecked.Columns.RemoveAt(i);
                    i--;
                }
            }
            tableChecked.SyncIndexColumns();

            if (isChangeColumns || isLoad || changeIndex) {
                bool isFilled = _tableOrdersInfo.Columns.Any(c => c.IsChecked);
                // The grid is hidden when no order column is checked at all.
                if (grid.GridVisible != isFilled) {
                    grid.GridVisible = isFilled;
                }

                // Auto-fill applies only to OrdersGrid. Columns are sized to their displayed
                // content, and Fill mode is switched on only when the total of the visible columns
                // plus the row header fits the grid width. The mode goes back to None at the end,
                // so the resulting widths stay fixed afterwards.
                if (isAutoFill && grid == OrdersGrid) {
                    grid.CustomDgv.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    if (grid.CustomDgv.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + grid.CustomDgv.RowHeadersWidth
                        <= grid.CustomDgv.Width) {
                        grid.CustomDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    }
                }
                // In WinForms, setting one column's DisplayIndex shifts other columns, so a single
                // pass may not leave every column at its RealIndex. The pass repeats until
                // GetIsSyncDisplayIndexes confirms the order.
                do {
                    if (grid == OrdersGrid) {
                        foreach (DataGridViewColumn column in grid.CustomDgv.Columns) {
                            // The result is used without a null check, so every OrdersGrid column
                            // is expected to have an entry in the table copy.
                            ColumnInfo tColumn = tableChecked.Columns.SingleOrDefault(item => item.Name.Equals(column.Name));
                            // On load, a stored positive width wins. A width of zero or less means
                            // none is stored yet, and the column's current width is recorded into
                            // the copy instead.
                            if (isLoad) {
                                if (tColumn.Width > 0) {
                                    column.Width = tColumn.Width;
                                }
                                else {
                                    tColumn.Width = column.Width;
                                }
                            }
                            column.DisplayIndex = tColumn.RealIndex;
                        }
                    }
                    else {
                        // The secondary grids do not read the table. They copy width and position
                        // from the OrdersGrid column with the same name, so OrdersGrid must hold a
                        // column for each of their names.
                        foreach (DataGridViewColumn tColumn in grid.CustomDgv.Columns) {
                            DataGridViewColumn mainOrdersGridColumn = OrdersGrid.CustomDgv.Columns[tColumn.Name];
                            tColumn.Width = mainOrdersGridColumn.Width;
                            tColumn.DisplayIndex = mainOrdersGridColumn.DisplayIndex;
                        }
                    }
                } while (!GetIsSyncDisplayIndexes(grid, tableChecked));
            }
            //end some changes

            grid.ResumeLayout();
            grid.CustomDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            grid.ColumnDisplayIndexChanged += OrdersGrid_ColumnDisplayIndexChanged;
            grid.ColumnWidthChanged += Grid_ColumnWidthChanged;
        }
        /// <summary>
        /// Returns false at the first grid column whose DisplayIndex differs from the RealIndex of
        /// its entry in ShowColumns. Columns with no such entry are ignored, so a grid with none of
        /// them counts as in sync.
        /// </summary>
        private bool GetIsSyncDisplayIndexes(CustomGridView grid, TableInfo tableInfo) {
            bool isSync = true;
            ColumnInfo iColumn;

            foreach (DataGridViewColumn column in grid.CustomDgv.Columns) {   //проверка параллельности колонок и их положения
                iColumn = tableInfo.ShowColumns.SingleOrDefault(item => item.Name.Equals(column.Name));
                if (iColumn != null) {
                    isSync = iColumn.RealIndex == column.DisplayIndex;
                    if (!isSync) {
                        break;
                    }
                }
            }
            return isSync;
        }
        /// <summary>
        /// SyncIndexColumns is run once on the shared table. Its result is passed to each grid as
        /// changeIndex, so the reorder step runs even when no column's visibility changed.
        /// </summary>
        private void CheckAllOrderGridsColumns(bool isAutoFill, bool isLoad = false) {
            bool isGridVisible = _tableOrdersInfo.SyncIndexColumns();
            foreach (var grid in Grids) {
                CheckOrdersColumns(grid, isGridVisible, isAutoFill, isLoad);
            }
        }

        /// <summary>
        /// Maps a WPF column back to its settings entry by the ETypeGeneralColumn name. It returns
        /// null for any other column, including the column in slot 0, and for names missing from
        /// the table.
        /// </summary>
        private ColumnInfo GetActualColumnInfoByDGColumn(System.Windows.Controls.DataGridColumn dgColumn) {
            ColumnInfo column = null;
            if (dgColumn == StrategyStartTimeColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.StrategyStartTime.ToString()));
            }
            else if (dgColumn == StrategyStopTimeColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.StrategyStopTime.ToString()));
            }
            else if (dgColumn == InputsColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString()));
            }
            else if (dgColumn == ModeColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Mode.ToString()));
            }
            else if (dgColumn == NetProfitColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.NetProfit.ToString()));
            }
            else if (dgColumn == EquityColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Equity.ToString()));
            }
            else if (dgColumn == MarketPositionColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.MarketPosition.ToString()));
            }
            else if (dgColumn == AverageEntryPriceColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.AverageEntryPrice.ToString()));
            }
            else if (dgColumn == OpenProfitColumn) {
                column = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.OpenProfit.ToString()));
            }

            return column;
        }

        /// <summary>
        /// Comparing before assigning avoids a dependency-property write, and the bindings it would
        /// notify, when nothing changed.
        /// </summary>
        private void CheckVerticalScrollSpace() {
            bool isAnyVerticalScroll = Grids.Any(g => g.Visibility == Visibility.Visible && g.CustomVerticalScroll.Visibility == Visibility.Visible);
            if (isAnyVerticalScroll != IsAnyVerticalScrollView) {
                IsAnyVerticalScrollView = isAnyVerticalScroll;
            }
        }

        private void OnItemsSourceChanged(object sender, EventArgs e) {
        }
        #endregion Methods

        #region Events

        /// <summary>
        /// Keeps Theme a member of Themes: removing the selected theme from the collection clears
        /// the selection and, through ThemePropertyChanged, the saved GUID.
        /// </summary>
        private void Themes_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (Theme != null && !Themes.Contains(Theme)) {
                Theme = null;
            }
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
        }

        /// <summary>
        /// Binding a data source arms the one-time layout on the grid's next paint and starts
        /// listening for user column drags. Clearing the data source stops that listening.
        /// </summary>
        private void CustomDgv_DataSourceChanged(object sender, EventArgs e) {
            if (sender == GeneratedOrdersGrid.CustomDgv) {
                if (GeneratedOrdersGrid.CustomDgv.DataSource != null) {
                    _isFirstGeneratedOrdersGridPaint = false;
                    GeneratedOrdersGrid.ColumnDisplayIndexChanged += OrdersGrid_ColumnDisplayIndexChanged;
                }
                else {
                    GeneratedOrdersGrid.ColumnDisplayIndexChanged -= OrdersGrid_ColumnDisplayIndexChanged;
                }
            }
            else if (sender == ActiveOrdersGrid.CustomDgv) {
                if (ActiveOrdersGrid.CustomDgv.DataSource != null) {
                    _isFirstActiveOrdersGridPaint = false;
                    ActiveOrdersGrid.ColumnDisplayIndexChanged += OrdersGrid_ColumnDisplayIndexChanged;
                }
                else {
                    ActiveOrdersGrid.ColumnDisplayIndexChanged -= OrdersGrid_ColumnDisplayIndexChanged;
                }
            }
            else if (sender == OrdersGrid.CustomDgv) {
                if (OrdersGrid.CustomDgv.DataSource != null) {
                    _isFirstOrdersGridPaint = false;
                    OrdersGrid.ColumnDisplayIndexChanged += OrdersGrid_ColumnDisplayIndexChanged;
                }
                else {
                    OrdersGrid.ColumnDisplayIndexChanged -= OrdersGrid_ColumnDisplayIndexChanged;
                }
            }
        }

        /// <summary>
        /// Layout is deferred to the first paint after binding because the grid's columns and sizes
        /// exist by then. It runs with auto-fill and load widths, and the flag reset makes it run
        /// only once per binding.
        /// </summary>
        private void CustomDgv_Paint(object sender, PaintEventArgs e) {
            if (_isFirstGeneratedOrdersGridPaint == false && sender == GeneratedOrdersGrid.CustomDgv) {
                _isFirstGeneratedOrdersGridPaint = true;
                CheckOrdersColumns(GeneratedOrdersGrid, false, true, true);
            }
            else if (_isFirstActiveOrdersGridPaint == false && sender == ActiveOrdersGrid.CustomDgv) {
                _isFirstActiveOrdersGridPaint = true;
                CheckOrdersColumns(ActiveOrdersGrid, false, true, true);
            }
            else if (_isFirstOrdersGridPaint == false && sender == OrdersGrid.CustomDgv) {
                _isFirstOrdersGridPaint = true;
                CheckOrdersColumns(OrdersGrid, false, true, true);
            }
        }

        /// <summary>
        /// Each generated column is centered and not sortable. It is kept only if its name is in
        /// the order table and also parses as an ETypeOrderColumn; otherwise it is removed at once.
        /// Kept columns get a localized header, visibility from IsChecked and a 50-pixel minimum
        /// width.
        /// </summary>
        private void OrdersGrid_ColumnAdded(object sender, DataGridViewColumnEventArgs e) {
            e.Column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            e.Column.SortMode = DataGridViewColumnSortMode.NotSortable;

            string headerTest = String.Empty;

            // The grid's Tag is expected to hold the owning CustomGridView wrapper.
            CustomGridView grid = (sender as CustomDataGridView).Tag as CustomGridView;

            // Not re-attached here: CheckOrdersColumns re-attaches it when it finishes, and
            // CustomDgv_DataSourceChanged does so when a data source is set.
            grid.ColumnDisplayIndexChanged -= OrdersGrid_ColumnDisplayIndexChanged;

            ColumnInfo iColumn = _tableOrdersInfo.Columns.SingleOrDefault(col => col.Name == e.Column.Name);
            if (iColumn != null) {
                ETypeOrderColumn orderColumn = ETypeOrderColumn.Action;
                if (Enum.TryParse<ETypeOrderColumn>(e.Column.Name, out orderColumn)) {
                    headerTest = Util.ToResourceName(orderColumn);
                }
                else {
                    iColumn = null;
                }
            }

            if (iColumn != null) {
                e.Column.HeaderText = headerTest;
                e.Column.Visible = iColumn.IsChecked;
                e.Column.MinimumWidth = 50;
            }
            else {
                (sender as CustomDataGridView).Columns.Remove(e.Column);
            }
        }

        /// <summary>
        /// Clears any row selection at once, so rows in the general table never stay selected.
        /// </summary>
        private void DGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e) {
            if (dGrid.SelectedIndex > -1) {
                dGrid.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Writes a user drag in dGrid back into the general table. The CollectionChanged handler
        /// is detached while the Move runs, so CheckGeneralColumns does not rebuild the columns in
        /// the middle of the drag.
        /// </summary>
        private void DGrid_ColumnReordered(object sender, DataGridColumnEventArgs e) {
            _tableInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
            ColumnInfo iColumn = GetActualColumnInfoByDGColumn(e.Column);
            if (iColumn != null) {
                // The count of grid columns not in the table bounds the valid slots. With 10 grid
                // columns and 9 table entries, the count is 1, the index is clamped to the range 1
                // to 9, and slot 3 maps to table index 2.
                int32 invisibleColumnsCount = dGrid.Columns.Count - _tableInfo.Columns.Count;
                if (e.Column.DisplayIndex <= 0) {
                    e.Column.DisplayIndex = 1;
                }
                else if (e.Column.DisplayIndex > dGrid.Columns.Count - invisibleColumnsCount) {
                    e.Column.DisplayIndex = dGrid.Columns.Count - invisibleColumnsCount;
                }
                int32 oldIndex = _tableInfo.Columns.IndexOf(iColumn);
                int32 newIndex = e.Column.DisplayIndex - 1;
                if (oldIndex != newIndex) {
                    _tableInfo.Columns.Move(oldIndex, newIndex);
                }
            }
            _tableInfo.Columns.CollectionChanged += Columns_CollectionChanged;
        }

        /// <summary>
        /// Each branch acts on one settings property. The table branches move the CollectionChanged
        /// subscription from the old TableInfo to the new one before re-laying out, so a replaced
        /// table no longer drives this control.
        /// </summary>
        private void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            var settingsObj = sender as FTOGlobalSettings;
            if (settingsObj != null) {
                if (e.PropertyName.Equals(Notify.GetPropertyName(() => settingsObj.TableGeneral))) {
                    if (_tableInfo != null) {
                        _tableInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
                    }
                    _tableInfo = settingsObj.TableGeneral;
                    if (_tableInfo != null) {
                        _tableInfo.Columns.CollectionChanged += Columns_CollectionChanged;
                    }
                    CheckGeneralColumns();
                }
                else if (e.PropertyName.Equals(Notify.GetPropertyName(() => settingsObj.TableOrders))) {
                    if (_tableOrdersInfo != null) {
                        _tableOrdersInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
                    }
                    _tableOrdersInfo = settingsObj.TableOrders;
                    if (_tableOrdersInfo != null) {
                        _tableOrdersInfo.Columns.CollectionChanged += Columns_CollectionChanged;
                    }
                    // A newly assigned order table is applied as a load: stored widths are
                    // restored and OrdersGrid is auto-fitted.
                    CheckAllOrderGridsColumns(true, true);
                }
                else if (e.PropertyName.Equals(Notify.GetPropertyName(() => settingsObj.TypeTextSize))) {
                    if (TypeTextSize != settingsObj.TypeTextSize) {
                        TypeTextSize = settingsObj.TypeTextSize;
                    }
                    // A text size change alters the content widths, so the order grids are
                    // auto-fitted again, without restoring stored widths.
                    CheckAllOrderGridsColumns(true);
                }
                else if (e.PropertyName.Equals(Notify.GetPropertyName(() => settingsObj.ThemeGuid))) {
                    // The GUID match ignores case. An empty or unknown GUID resolves to no theme.
                    var newTheme = Themes.SingleOrDefault(th => th != null && th.ID.ToString().Equals(settingsObj.ThemeGuid,
                        StringComparison.InvariantCultureIgnoreCase));
                    if (Theme != newTheme) {
                        Theme = newTheme;
                    }
                }
            }
        }

        /// <summary>
        /// Only the general table triggers a rebuild here. Changes to the order table's collection
        /// pass through without effect; the order grids are refreshed by the handlers that edit
        /// that table.
        /// </summary>
        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (sender == _tableInfo.Columns) {
                CheckGeneralColumns();
            }
        }

        /// <summary>
        /// Turns a drag in any order grid into a new order for the full table. Columns the grid
        /// lacks keep their slots around the columns it has. Nothing happens unless the view model
        /// reports IsViewStrategy.
        /// </summary>
        private void OrdersGrid_ColumnDisplayIndexChanged(object sender, DataGridViewColumnEventArgs e) {
            CustomDataGridView dg = sender as CustomDataGridView;
            if (!ContextVM.IsViewStrategy || dg == null) {
                return;
            }
            _tableOrdersInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
            TableInfo tableChecked = _tableOrdersInfo.Copy();

            //Колонки нужные
            for (int32 i = 0; i < tableChecked.Columns.Count; i++) {
                ColumnInfo iTColumn = tableChecked.Columns[i];
                if (!dg.Columns.Cast<DataGridViewColumn>().Any(c => c.Name.Equals(iTColumn.Name))) {
                    tableChecked.Columns.RemoveAt(i);
                    i--;
                }
            }
            tableChecked.SyncIndexColumns();

            ColumnInfo iColumn = tableChecked.Columns.SingleOrDefault(c => c.Name.Equals(e.Column.Name));
            if (iColumn != null) {
                int32 actualIndex = tableChecked.Columns.IndexOf(iColumn);
                int32 newIndex = e.Column.DisplayIndex;
                if (actualIndex != newIndex) {
                    tableChecked.Columns.Move(actualIndex, newIndex);
                }
            }

            // Merges the hidden-from-this-grid columns back in. For example, a table A,B,C,D shown
            // as A,B,D, with D dragged to the front, gives D,A,B. The loop passes A and B, inserts
            // C at slot 2, then passes D, giving D,A,C,B.
            int32 tColumnIndex = 0;
            for (int32 i = 0; i < _tableOrdersInfo.Columns.Count; i++) {
                if (tableChecked.Columns.Any(c => c.Name.Equals(_tableOrdersInfo.Columns[i].Name))) {
                    tColumnIndex++;
                }
                else {
                    tableChecked.Columns.Insert(tColumnIndex, _tableOrdersInfo.Columns[i].Copy());
                    tColumnIndex++;
                }
            }
            // The table is refilled in place rather than replaced, so the TableInfo held by the
            // settings keeps the same collection instance. The handler is detached at this point,
            // so the Clear and Adds do not trigger a rebuild.
            _tableOrdersInfo.Columns.Clear();
            foreach (var column in tableChecked.Columns) {
                _tableOrdersInfo.Columns.Add(column);
            }
            _tableOrdersInfo.Columns.CollectionChanged += Columns_CollectionChanged;
            // The new order is pushed to every order grid, with stored widths applied but without
            // auto-fit.
            CheckAllOrderGridsColumns(false, true);
        }

        /// <summary>
        /// A resize in any order grid is stored as that column's width in the table. Running the
        /// full layout afterwards makes the other grids copy OrdersGrid's widths.
        /// </summary>
        private void Grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e) {
            DataGridView dgView = sender as DataGridView;
            if (e.Column == null || dgView == null) {
                return;
            }
            DataGridViewColumn mainColumn = e.Column;
            ColumnInfo iColumn = _tableOrdersInfo.Columns.Where(item => item.Name.Equals(e.Column.Name)).FirstOrDefault();
            if (iColumn != null) {
                iColumn.Width = mainColumn.Width;
                CheckAllOrderGridsColumns(false, true);
            }
        }

        /// <summary>
        /// Keeps the other grids scrolled together with OrdersGrid. Each grid's Maximum is aligned
        /// first, so the mirrored value fits its range.
        /// </summary>
        private void OrdersGrid_HorizontalScrolling(object sender, ScrollEventArgs e) {
            foreach (var grid in Grids) {
                if (grid != sender) {
                    if (grid.CustomHorizontalScroll.Maximum != OrdersGrid.CustomHorizontalScroll.Maximum) {
                        grid.CustomHorizontalScroll.Maximum = OrdersGrid.CustomHorizontalScroll.Maximum;
                    }
                    grid.SetHorisontalScrollValue(e);
                }
            }
        }

        private void Grid_IsVerticalScrollingVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            CheckVerticalScrollSpace();
        }

        private void Grid_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e) {
            CheckVerticalScrollSpace();
        }
        #endregion Events

        #region Dispose
        /// <summary>
        /// Undoes every subscription made in the constructor and in the settings handler, including
        /// the one on the long-lived settings singleton. It then disposes the three grid wrappers,
        /// so the control should not be used after this call.
        /// </summary>
        public void Dispose() {
            if (_tableInfo != null) {
                _tableInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
                _tableInfo = null;
            }
            if (_tableOrdersInfo != null) {
                _tableOrdersInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
                _tableOrdersInfo = null;
            }
            var dpd = DependencyPropertyDescriptor.FromProperty(DataGrid.ItemsSourceProperty, typeof(DataGrid));
            dpd.RemoveValueChanged(dGrid, OnItemsSourceChanged);
            dGrid.ColumnReordered -= DGrid_ColumnReordered;
            dGrid.SelectedCellsChanged -= DGrid_SelectedCellsChanged;

            GlobalSettings.PropertyChanged -= GlobalSettings_PropertyChanged;

            OrdersGrid.HorizontalScrolling -= OrdersGrid_HorizontalScrolling;
            foreach (var grid in Grids) {
                grid.CustomDgv.Paint -= CustomDgv_Paint;
                grid.ColumnDisplayIndexChanged -= OrdersGrid_ColumnDisplayIndexChanged;
                grid.CustomDgv.DataSourceChanged -= CustomDgv_DataSourceChanged;
                grid.ColumnWidthChanged -= Grid_ColumnWidthChanged;
                grid.IsVerticalScrollingVisibleChanged -= Grid_IsVerticalScrollingVisibleChanged;
                grid.IsVisibleChanged -= Grid_IsVisibleChanged;
                grid.Dispose();
            }
        }
        #endregion Dispose
    }
}
