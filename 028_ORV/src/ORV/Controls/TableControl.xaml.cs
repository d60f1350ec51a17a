/*
 * Hosts a Windows Forms DataGridView (grid.CustomDgv) inside a WPF user control and keeps it in
 * step with the TableInfoObj of the TableViewDataContext view model. Per-column settings are
 * ItemSelector entries in ShowColumns, looked up by header text. Grid events create or update
 * these entries: column added, formatting, width change and display-index change.
 * ApplyShownColumns writes the entries back as visibility, width and column order. Sorting runs on
 * the default collection view of grid.DataSource and is mirrored into TableInfoObj.SortHeaders,
 * while filtering is handed to the view model as the QueryFilter delegate. The column named sRowID
 * is hidden and skipped by every pass, and a double-click or Enter raises SelectRow with a row
 * index.
 */
using BrineLia;
using BrineLia.SimplesWPF;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Input;
using System.Text;
using System.Windows.Controls.Primitives;
using ORV.Controls.TableHelper;

using ListSortDirection = System.ComponentModel.ListSortDirection;
using MouseEventArgs = System.Windows.Input.MouseEventArgs;
using UserControl = System.Windows.Controls.UserControl;

namespace ORV.Controls
{
    /// <summary>
    /// Логика взаимодействия для TableControl.xaml
    /// </summary>
    public partial class TableControl : UserControl, IDisposable
    {
        /// <summary>
        /// Null when DataContext is not a TableViewDataContext. Only
        /// CheckSortHeadersDefaultIsRemove tests for that; the other members dereference it
        /// directly, so DataContext must be set before they run.
        /// </summary>
        public TableViewDataContext VMContext { get { return DataContext as TableViewDataContext; } }

        /// <summary>
        /// True only while ApplyShownColumns runs. grid_ColumnDisplayIndexChanged reads it so the
        /// reordering that method does itself is not written back into the RealIndex values it is
        /// copying into the grid.
        /// </summary>
        private Boolean isAppliedShownColumns = false;
        /// <summary>
        /// Stays false until the first ApplyShownColumns(true) finishes. Until then, display-index
        /// changes (for example while columns are being added) are not recorded.
        /// </summary>
        private Boolean isLoaded = false;

        /// <summary>
        /// selected_row is a grid row index. When it comes from a double-click on the column header
        /// row it is -1.
        /// </summary>
        public delegate void SelectRowEventHandler(Object sender, Int32 selected_row);
        public event SelectRowEventHandler SelectRow;
        
        public TableControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marks as removable each default sort header whose name exactly equals the header of a
        /// non-ROW_ID column now in the grid. Defaults with no such column keep their CanRemove
        /// value. Does nothing when VMContext, TableInfoObj or the default list is null or empty.
        /// </summary>
        public void CheckSortHeadersDefaultIsRemove()
        {
            if (VMContext != null && VMContext.TableInfoObj != null && VMContext.TableInfoObj.SortHeadersDefault != null
                && VMContext.TableInfoObj.SortHeadersDefault.Any())
            {
                TableInfo tableInfo = VMContext.TableInfoObj;
                foreach (DataGridViewColumn column in grid.CustomDgv.Columns)
                {
                    //если это ROW_ID то это поле необходимо скрыть (цикл здесь как первая операция отыгрывает скрытые колонки)
                    if (column.HeaderText == TableViewDataContext.sRowID)
                    { continue; }

                    // SingleOrDefault throws if more than one default sort header has the
                    // same name as the header.
                    SortHeader sortHeaderDefault = tableInfo.SortHeadersDefault.SingleOrDefault(item => column.HeaderText.ToString().Equals(item.Name));
                    if (sortHeaderDefault != null)
                    {
                        sortHeaderDefault.CanRemove = true;
                    }
                }
            }
        }

        /// <summary>
        /// Removes ShowColumns entries that have no exactly named non-ROW_ID column in the grid.
        /// Requiring more than one grid column means a grid holding at most one column, for example
        /// only ROW_ID, leaves the list untouched.
        /// </summary>
        public void SynchronizeColumnsInfo()
        {
            TableInfo tableInfo = VMContext.TableInfoObj;
            if (tableInfo.ShowColumns.Count > 0 && grid.CustomDgv.Columns.Count > 1)
            {
                grid.SuspendLayout();
                for (Int32 i = 0; i < tableInfo.ShowColumns.Count; i++)
                {
                    Boolean hasColumn = false;
                    for (Int32 j = 0; j < grid.CustomDgv.Columns.Count; j++)
                    {
                        DataGridViewColumn column = grid.CustomDgv.Columns[j];
                        if (column.HeaderText == TableViewDataContext.sRowID)
                        { continue; }

                        // Exact, case-sensitive comparison of selector name and header text.
                        if (tableInfo.ShowColumns.ElementAt(i).Name == column.HeaderText.ToString())
                        {
                            hasColumn = true;
                            break;
                        }
                    }
                    
                    if (!hasColumn)
                    {
                        // Example: ShowColumns [A, B, C] and grid columns [ROW_ID, A, C]. B is
                        // removed at i = 1, and i-- makes the next iteration test index 1 again,
                        // which now holds C; without it C would be skipped.
                        tableInfo.ShowColumns.RemoveAt(i);
                        i--;
                    }
                }
                grid.ResumeLayout();
            }
        }

        /// <summary>
        /// Pushes the saved selectors into the grid. It sets each column's visibility from
        /// IsChecked, then, when something changed or isLoad is set, autosizes, restores or clears
        /// widths, and moves each column to its selector's RealIndex. With isLoad, stale selectors
        /// are removed first.
        /// </summary>
        public void ApplyShownColumns(Boolean isLoad = false)
        {
            // Set before any reordering so the DisplayIndexChanged events raised below are
            // ignored.
            isAppliedShownColumns = true;
            TableInfo tableInfo = VMContext.TableInfoObj;
            if (tableInfo.ShowColumns.Any())
            {
                // On load, selectors for columns that no longer exist are dropped before the
                // visibility pass, so only live columns remain in ShowColumns.
                if (isLoad)
                { SynchronizeColumnsInfo(); }
                grid.SuspendLayout();
                Boolean executeLayout = false;
                for (Int32 i = 0; i < grid.CustomDgv.Columns.Count; i++)
                {
                    DataGridViewColumn column = grid.CustomDgv.Columns[i];
                    //если это ROW_ID то это поле необходимо скрыть (цикл здесь как первая операция отыгрывает скрытые колонки)
                    if (column.HeaderText == TableViewDataContext.sRowID)
                    { continue; }
                    
                    String sColumnName = column.HeaderText.ToString();

                    //определяем видимость колонки
                    Boolean isVisible = column.Visible;

                    // Matching is by exact name. A missing selector is created visible, so
                    // new columns appear by default.
                    ItemSelector item_selector = tableInfo.ShowColumns.Where(item => sColumnName.Equals(item.Name)).FirstOrDefault();

                    if(item_selector == null)
                    {
                        item_selector = new ItemSelector
                        {
                            IsChecked = true,
                            Name = sColumnName
                        };
                        tableInfo.ShowColumns.Add(item_selector);
                    }
                    
                    //определяем видимость
                    Boolean currentVisible = item_selector.IsChecked;

                    //если новая видимость сообщения отличается от видимости колонки, то пересчитываем нужные поля (путтем вызова грида DataGridView.AutoResizeColumns)
                    if (isVisible != currentVisible)
                    {
                        column.Visible = currentVisible;
                        executeLayout = true;
                    }
                }

                // When SyncIndexColumns returns true, the layout pass below runs even if no
                // visibility changed.
                Boolean syncIndexColumns = tableInfo.SyncIndexColumns();
                if (executeLayout || syncIndexColumns || isLoad)
                {
                    // Row headers are shown only while at least one column is visible.
                    grid.RowHeadersVisible = grid.CustomDgv.Columns.GetColumnCount(DataGridViewElementStates.Visible) > 0;
                    
                    grid.CustomDgv.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
                    if (grid.CustomDgv.Columns.GetColumnsWidth(DataGridViewElementStates.Visible) + grid.CustomDgv.RowHeadersWidth <= grid.CustomDgv.Width)
                    {
                        grid.CustomDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
                    }

                    //цикл применения расположения столбцов, в случае actionAfterLoad пересчета ширины колонок не происходит
                    do
                    {
                        // Setting one column's DisplayIndex shifts the others, so a single pass
                        // can leave earlier columns off their RealIndex. The pass repeats until
                        // GetIsSyncDisplayIndexes finds every non-ROW_ID column at its RealIndex,
                        // so the loop ends only once the RealIndex values can all hold at the same
                        // time.
                        foreach (DataGridViewColumn column in grid.CustomDgv.Columns)
                        {
                            //если это ROW_ID то это поле необходимо скрыть
                            if (column.HeaderText == TableViewDataContext.sRowID)
                            { continue; }
                            
                            String sColumnName = column.HeaderText.ToString();

                            ItemSelector item_selector = tableInfo.ShowColumns.Where(item => sColumnName.Equals(item.Name)).FirstOrDefault();

                            //если исполняемое действие при загрузки - запомнить ранее сохраненные ширины столбцов
                            if (isLoad)
                            {
                                // Only positive saved widths are copied into the column; a zero
                                // leaves the autosized width.
                                if (item_selector != null && item_selector.Width > 0) //если в сохраненных данных ширина является нулевым значением, значит ширина за текущей сессией не была измененена
                                { column.Width = item_selector.Width; }
                            }
                            //при как вызове метода при смене вкладки пересчет ширины - обязательский, обязательно нулевое значение ширины (за текущей сессией)
                            else
                            {
                                // Outside a load, the saved width is cleared after autosizing, so
                                // a later load keeps the autosized width unless the user resizes
                                // again, which grid_ColumnWidthChanged writes back.
                                item_selector.Width = 0;
                            }
                            
                            // item_selector is looked up by exact name here, as in the visibility
                            // pass above. A column reaches this line only if
                            // a selector with its exact name exists.
                            column.DisplayIndex = item_selector.RealIndex;
                        }                        
                    } while (!GetIsSyncDisplayIndexes()); //sync indexes
                }
                grid.ResumeLayout();

                // Fill mode is only temporary; from here on, manual resizing works column by
                // column.
                grid.CustomDgv.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
            }
            isAppliedShownColumns = false;
            // isLoaded turns true after the first load call, even when ShowColumns was empty, and
            // from then on user reorders are recorded.
            if (isLoad && !isLoaded)
            { isLoaded = true; }
        }

        /// <summary>
        /// Returns true when every non-ROW_ID column's DisplayIndex equals its selector's
        /// RealIndex, and stops at the first mismatch. Names are matched ignoring case here, unlike
        /// the exact lookups in ApplyShownColumns.
        /// </summary>
        private bool GetIsSyncDisplayIndexes()
        {
            bool isEqualAll = true;
            TableInfo tableInfo = VMContext.TableInfoObj;
            foreach (DataGridViewColumn column in grid.CustomDgv.Columns)
            {
                //если это ROW_ID то это поле необходимо скрыть
                if (column.HeaderText == TableViewDataContext.sRowID)
                { continue; }

                ItemSelector item = tableInfo.ShowColumns.Where(item2 => column.HeaderText.ToString().Equals(item2.Name, StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                isEqualAll = item.RealIndex == column.DisplayIndex;
                if (!isEqualAll)
                { break; }
            }
            return isEqualAll;
        }

        /// <summary>
        /// Installs GetFilters as the view model's QueryFilter; the actual filtering happens later,
        /// when the view model calls it with a table.
        /// </summary>
        public void ApplyFilters(Boolean isLoad)
        {
            VMContext.QueryFilter = GetFilters;
        }

        /// <summary>
        /// Builds the row view for a table. Returns null for a null table, and table.DefaultView
        /// when no filter applies to a grid column. Otherwise it returns a LINQ DataView of the
        /// rows that pass the filter chain.
        /// </summary>
        private DataView GetFilters(DataTable table)
        {
            DataView dataView = null;
            if (table != null)
            {
                List<ItemFilter> actualFilters = new List<ItemFilter>();

                TableInfo tableInfo = VMContext.TableInfoObj;
                tableInfo.SyncIndexFilterColumns();
                // A filter takes part only when its name matches a non-ROW_ID column header,
                // ignoring case. Filters for absent columns are skipped for this call; the Filters
                // list itself is not changed.
                foreach (ItemFilter filter in tableInfo.Filters)
                {
                    Boolean isExistThis = false;
                    foreach (DataGridViewColumn column in grid.CustomDgv.Columns)
                    {
                        if (column.HeaderText == TableViewDataContext.sRowID)
                        { continue; }

                        isExistThis = column.HeaderText.ToString().Equals(filter.Name, StringComparison.InvariantCultureIgnoreCase);
                        if (isExistThis)
                        { break; }
                    }
                    if (isExistThis)
                    { actualFilters.Add(filter); }
                }

                if (actualFilters.Any())
                {
                    // The chain is evaluated with And binding tighter than Or. With filter logics
                    // F0:And, F1:Or the row passes when (F0 && F1) || F2. With F0:Or, F1:And it
                    // passes when F0 || (F1 && F2).
                    dataView = table.AsEnumerable().Where(o => {
                        Boolean result = true;
                        EFilterLogic currentLogic = EFilterLogic.Or;
                        for (Int32 i = 0; i < actualFilters.Count; i++)
                        {
                            ItemFilter itemFilter = actualFilters[i];
                            // A true result followed by an Or ends the chain, because the row
                            // already passes whatever follows.
                            if (i > 0)
                            {
                                if (result && currentLogic == EFilterLogic.Or)
                                { break; }
                            }

                            // Parsed as (result && And) || Or. When the link is And and result is
                            // already false, the term is skipped and the conjunction stays false
                            // until the next Or starts a new one.
                            if (result && currentLogic == EFilterLogic.And || currentLogic == EFilterLogic.Or)
                            { result = GetResultFilterOperation(itemFilter.Operation, o.Field<double>(itemFilter.Name), itemFilter.Value); }

                            // A filter's Logic joins it to the next filter; the last filter's
                            // Logic is never used.
                            currentLogic = itemFilter.Logic;
                        }
                        return result;
                    }).AsDataView();
                }
                else
                { dataView = table.DefaultView; }
            }

            return dataView;
        }

        /// <summary>
        /// Compares value1 (the cell) with value2 (the filter value). An unrecognised operation
        /// returns true, so that filter lets every row through.
        /// </summary>
        private Boolean GetResultFilterOperation(EFilterOperation operation, Double value1, Double value2)
        {
            switch (operation)
            {
                case EFilterOperation.Equally: return value1 == value2;
                case EFilterOperation.NotEqually: return value1 != value2;
                case EFilterOperation.More: return value1 > value2;
                case EFilterOperation.MoreEqually: return value1 >= value2;
                case EFilterOperation.Less: return value1 < value2;
                case EFilterOperation.LessEqually: return value1 <= value2;
                default: return true;
            }
        }
        
        /// <summary>
        /// Rebuilds the sort of the grid's data view from TableInfoObj.SortHeaders in their stored
        /// order, then sets the header sort glyphs to match.
        /// </summary>
        public void ApplySortHeaders(Boolean isLoad)
        {
            ObservableCollection<SortHeader> sortHeaders = VMContext.TableInfoObj.SortHeaders;

            // Sorting goes through the default collection view of the data source, the same view
            // grid_ColumnHeaderMouseClick edits, because the columns use Programmatic sort mode.
            ICollectionView column_view = CollectionViewSource.GetDefaultView(grid.DataSource);
            
            column_view.SortDescriptions.Clear();
            
            foreach (SortHeader header in sortHeaders)
            {
                Boolean isExist = false;
                foreach (DataGridViewColumn column in grid.CustomDgv.Columns)
                {
                    if (column.HeaderText == TableViewDataContext.sRowID)
                    { continue; }

                    // This is a substring test: a header named "Temp" matches a column
                    // "Temperature". The SortDescription that is added still uses header.Name.
                    isExist = column.HeaderText.ToString().Contains(header.Name);
                    if (isExist)
                    { break; }
                }
                if (isExist)
                { column_view.SortDescriptions.Add(new SortDescription(header.Name, header.Direction)); }
            }
            column_view.Refresh(); //применяем сортировки к отображению данных (не производим сортировку по отображению)

            // Glyphs are set only on columns whose header text exactly equals a sort property;
            // other columns' glyphs are left as they are.
            for (Int32 i = 0; i < grid.CustomDgv.Columns.Count; i++)
            {
                if (column_view.SortDescriptions.Any(sortCol => sortCol.PropertyName.Equals(grid.CustomDgv.Columns[i].HeaderText)))
                {
                    // Single throws if more than one sort description has this header text.
                    grid.CustomDgv.Columns[i].HeaderCell.SortGlyphDirection = column_view.SortDescriptions.Single(sc => sc.PropertyName.Equals(grid.CustomDgv.Columns[i].HeaderText)).Direction == ListSortDirection.Ascending ?
                        SortOrder.Ascending : SortOrder.Descending;
                }
            }
        }
        
        /// <summary>
        /// Prepares each new column. ROW_ID is hidden; any other column gets programmatic sorting,
        /// a selector (created visible if missing), an optional auto digit count, its saved
        /// visibility, right alignment and a minimum width.
        /// </summary>
        private void grid_ColumnAdded(object sender, DataGridViewColumnEventArgs e)
        {
            DataGridViewColumn column = e.Column;
            String sHeader = column.HeaderText.ToString();

            //если это ROW_ID то это поле необходимо скрыть
            if (sHeader == TableViewDataContext.sRowID)
            {
                column.Visible = false;
                return;
            }

            //отключаем стандартную сортировку DataGridView, сортировка применяется через отображенные данные коллекции и событие на заголовки columnHeaderMouseClick
            column.SortMode = DataGridViewColumnSortMode.Programmatic;

            DataGridView dGV = sender as DataGridView;

            try
            {
                TableInfo tableInfo = VMContext.TableInfoObj;
                ItemSelector itemSelector = tableInfo.ShowColumns.Where(item => sHeader.Equals(item.Name)).FirstOrDefault();
                if (itemSelector == null)
                {
                    itemSelector = new ItemSelector
                    {
                        IsChecked = true,
                        Name = sHeader
                    };
                    tableInfo.ShowColumns.Add(itemSelector);
                }

                //проверяем, является ли формат отображения динамичные (зависит от данных - количество знаков после запятой)
                if (itemSelector.Range.Contains(EDigitFormatType.Auto))
                {
                    //получаем данные коллекции
                    DataView dataView = dGV.DataSource as DataView;
                    // Values are taken from every row of the underlying table, not only the rows
                    // in the view. The cast requires each cell in the column to be a double.
                    double[] ArrayData = new double[dataView.Table.Rows.Count];
                    for (Int32 i = 0; i < dataView.Table.Rows.Count; i++)
                    {
                        ArrayData[i] = (Double)dataView.Table.Rows[i][e.Column.HeaderText];
                    }

                    itemSelector.CountSimbolsHelper = StringHelpers.GetOptimizeStringFormatDoubleCountForValues(ArrayData, false, null, true);
                }

                //определяем видимость
                column.Visible = itemSelector.IsChecked;
            }
            catch (Exception) { }
            
            column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            column.MinimumWidth = 50;
        }

        /// <summary>
        /// Formats every non-ROW_ID cell through its column's selector, creating a visible selector
        /// if none exists yet. For data cells it also rebuilds the tooltip from the row's values.
        /// </summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            DataGridView dGV = sender as DataGridView;
            if (dGV != null)
            {
                String sHeader = dGV.Columns[e.ColumnIndex].HeaderText.ToString();

                //если это ROW_ID то это поле необходимо скрыть
                if (sHeader == TableViewDataContext.sRowID)
                { return; }

                TableInfo tableInfo = VMContext.TableInfoObj;
                ItemSelector itemSelector = tableInfo.ShowColumns.Where(item => sHeader.Equals(item.Name)).FirstOrDefault();
                if (itemSelector == null)
                {
                    itemSelector = new ItemSelector
                    {
                        IsChecked = true,
                        Name = sHeader
                    };
                    tableInfo.ShowColumns.Add(itemSelector);
                }
                    
                // FormattingApplied tells the grid that e.Value is final, so no further type-based
                // formatting is applied.
                e.FormattingApplied = true;
                e.Value = itemSelector.GetValueToStringFormat(e.Value);

                if (e.RowIndex > -1 && e.ColumnIndex > -1)
                {
                    StringBuilder sb = new StringBuilder();

                    // Tooltip lines cover columns from index 19 up to, but not including, the last
                    // column. Rows with 20 or fewer cells get an empty tooltip.
                    for (Int32 i = 19; i < dGV.Rows[e.RowIndex].Cells.Count - 1; i++)
                    { sb.AppendLine(string.Format("{0}: {1}", dGV.Columns[i].HeaderText, dGV.Rows[e.RowIndex].Cells[i].Value)); }

                    DataGridViewCell cell = dGV.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    // Trim drops the trailing line break left by the last AppendLine.
                    cell.ToolTipText = sb.ToString().Trim();
                }
            }
        }

        /// <summary>
        /// Raises SelectRow with the clicked row index. The delegate is copied to a local so the
        /// null test and the call use the same instance, and the call is made while holding a lock
        /// on that instance.
        /// </summary>
        private void grid_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            SelectRowEventHandler iHandler = SelectRow;
            if (iHandler == null)
            { return; }
            lock (iHandler)
            { iHandler(this, e.RowIndex); }
        }

        /// <summary>
        /// Handles Enter (select the current row), Ctrl+C (copy as text), Ctrl+S (save command) and
        /// plain Tab. Each handled key is marked Handled so the grid's default action for it does
        /// not run.
        /// </summary>
        private void grid_GridKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.Handled)
            { return; }

            if (e.KeyCode == System.Windows.Forms.Keys.Return || e.KeyData.Equals(System.Windows.Input.Key.Return))
            {
                SelectRowEventHandler iHandler = SelectRow;
                // With no subscriber, Enter is not marked handled, so the grid's own Enter
                // behaviour still runs.
                if (iHandler == null)
                { return; }
                lock (iHandler)
                {
                    // Only the first selected row is reported; with no selection the event is not
                    // raised, but the key is still marked handled.
                    if (grid.CustomDgv.SelectedRows.Count > 0)
                    { iHandler(this, grid.CustomDgv.SelectedRows[0].Index); }
                }
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == System.Windows.Forms.Keys.C)
            {
                DataGridView dGV = sender as DataGridView;
                if (dGV != null)
                { VMContext.Copy2ClipBoardAsText(dGV); }
                e.Handled = true;
            }
            else if (e.Control && e.KeyCode == System.Windows.Forms.Keys.S)
            {
                if (VMContext.OrvVM != null)
                { VMContext.OrvVM.SaveContentCommand.Execute(this); }
                e.Handled = true;
            }
            else if (!e.Control && e.KeyCode == System.Windows.Forms.Keys.Tab)
            {
                // Plain Tab is swallowed; Ctrl+Tab is left to the default handling.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Cycles the clicked column's sort through none, ascending, descending and back to none.
        /// Without Shift, other columns' descriptions are removed as the loop reaches them; with
        /// Shift they are kept for a multi-column sort. The glyphs and TableInfoObj.SortHeaders are
        /// then updated to match.
        /// </summary>
        private void grid_ColumnHeaderMouseClick(object sender, System.Windows.Forms.DataGridViewCellMouseEventArgs e)
        {
            if (e.ColumnIndex < 0)
            { return; }

            DataGridView dGV = sender as DataGridView;
            if (dGV == null)
            { return; }

            //ключевой метод для отключения автоматического stacking-я столбцов (каждый раз при применении сортировки - меняется расположение столбцов)
            grid.SuspendLayout();
            
            ICollectionView column_view = CollectionViewSource.GetDefaultView(grid.DataSource);
            if (column_view != null)
            {
                if (column_view.SortDescriptions.Any())
                {
                    Boolean greateSortDesc = true;
                    for (Int32 j = 0; j < column_view.SortDescriptions.Count; j++)
                    {
                        if (column_view.SortDescriptions[j].PropertyName.Equals(dGV.Columns[e.ColumnIndex].HeaderText))
                        {
                            // Example: with A ascending, a click on A turns it to descending, and
                            // it is reinserted at the same position. A further click on A turns it
                            // to ascending, and it is not reinserted, so A drops out of the sort.
                            ListSortDirection sortDirection = (column_view.SortDescriptions[j].Direction == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending);
                            column_view.SortDescriptions.RemoveAt(j);
                            if (sortDirection == ListSortDirection.Descending)
                            { column_view.SortDescriptions.Insert(j, new SortDescription(dGV.Columns[e.ColumnIndex].HeaderText, sortDirection)); }
                            greateSortDesc = false;
                            continue;
                        }

                        // Shift is read from the WPF keyboard state, since these mouse event
                        // arguments carry no modifier keys.
                        if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift)
                        {
                            column_view.SortDescriptions.RemoveAt(j);
                            j--;
                        }
                    }
                    // When the clicked column had no description, it is appended as ascending
                    // after any descriptions kept with Shift.
                    if (greateSortDesc)
                    { column_view.SortDescriptions.Add(new SortDescription(dGV.Columns[e.ColumnIndex].HeaderText, ListSortDirection.Ascending)); }
                }
                else
                {
                    column_view.SortDescriptions.Add(new SortDescription(dGV.Columns[e.ColumnIndex].HeaderText, ListSortDirection.Ascending));
                }
            }

            for (Int32 i = 0; i < dGV.Columns.Count; i++)
            {
                if (column_view.SortDescriptions.Any(sortCol => sortCol.PropertyName.Equals(dGV.Columns[i].HeaderText)))
                {
                    dGV.Columns[i].HeaderCell.SortGlyphDirection = column_view.SortDescriptions.Single(sc => sc.PropertyName.Equals(dGV.Columns[i].HeaderText)).Direction == ListSortDirection.Ascending ?
                        SortOrder.Ascending : SortOrder.Descending;
                }
            }

            // SortHeaders is rebuilt in view order so ApplySortHeaders can restore the same sort
            // later.
            VMContext.TableInfoObj.SortHeaders.Clear();
            foreach (SortDescription item in column_view.SortDescriptions)
            { VMContext.TableInfoObj.SortHeaders.Add(new SortHeader { Name = item.PropertyName, Direction = item.Direction }); }

            grid.ResumeLayout();
        }

        /// <summary>
        /// Records each width change of a non-ROW_ID column into its selector, creating a visible
        /// selector if missing. That stored width is what ApplyShownColumns(true) restores.
        /// Exceptions are swallowed.
        /// </summary>
        private void grid_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            DataGridView dGV = sender as DataGridView;
            if (e.Column == null || dGV == null)
            { return; }
            
            DataGridViewColumn column = e.Column;
            String sHeader = column.HeaderText.ToString();

            //если это ROW_ID то это поле необходимо скрыть
            if (sHeader == TableViewDataContext.sRowID)
            { return; }
                
            try
            {
                TableInfo tableInfo = VMContext.TableInfoObj;
                ItemSelector itemSelector = tableInfo.ShowColumns.Where(item => sHeader.Equals(item.Name)).FirstOrDefault();
                if (itemSelector == null)
                {
                    itemSelector = new ItemSelector
                    {
                        IsChecked = true,
                        Name = sHeader
                    };
                    tableInfo.ShowColumns.Add(itemSelector);
                }

                itemSelector.Width = column.Width;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Records a column's new DisplayIndex as its selector's RealIndex. This happens only after
        /// the first load and never while ApplyShownColumns is reordering, so only later moves such
        /// as user drags are stored. The selector is found by exact name.
        /// </summary>
        private void grid_ColumnDisplayIndexChanged(object sender, System.Windows.Forms.DataGridViewColumnEventArgs e)
        {
            if (!isAppliedShownColumns && isLoaded)
            {
                DataGridView dGV = sender as DataGridView;
                if (e.Column == null || dGV == null)
                { return; }

                DataGridViewColumn column = e.Column;
                String sHeader = column.HeaderText.ToString();

                //если это ROW_ID то это поле необходимо скрыть
                if (sHeader == TableViewDataContext.sRowID)
                { return; }

                TableInfo tableInfo = VMContext.TableInfoObj;
                ItemSelector itemSelector = tableInfo.ShowColumns.Where(item => sHeader.Equals(item.Name)).FirstOrDefault();

                itemSelector.RealIndex = column.DisplayIndex;
            }
        }

        /// <summary>
        /// Disposes the hosted grid.
        /// </summary>
        public void Dispose()
        {
            grid.Dispose();
        }
    }
}
