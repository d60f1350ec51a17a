/*
 * Shows a WPF data grid of MCBaseData rows, keeps its optional columns in step with the column
 * table in FTOGlobalSettings.TableGeneral, and writes the user's column drags back into that
 * table. The constructor loads the table and builds the columns at once. The Loaded handler then
 * hooks the view model's collection events and the grid's ScrollViewer, so the vertical offset
 * survives collection rebuilds. Row selection is done by hand: a mouse-down snapshot and a
 * mouse-up pass choose the items, then propagate selection down to children and up to parents.
 * Dispose removes the handlers that were added.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using FTOProxy.EnumsType;
using FTOProxy.Helper;
using FTOProxy.Model;
using FTOProxy.Model.MCData;
using FTOProxy.Model.Settings;
using FTOProxy.ViewModel;
using BrineLia;
using BrineLia.SimplesWPF;

namespace FTOProxy.ViewElements
{
    public partial class GeneralInfoControl : System.Windows.Controls.UserControl, IDisposable
    {
        #region Properties

        /// <summary>
        /// Reads the singleton on every access; the constructor subscribes to its PropertyChanged,
        /// and Dispose removes that subscription.
        /// </summary>
        private FTOGlobalSettings GlobalSettings
        { get { return FTOGlobalSettings.Instance; } }

        /// <summary>
        /// Null whenever DataContext is not an FTOVM.
        /// </summary>
        private FTOVM VMContext { get { return this.DataContext as FTOVM; } }

        /// <summary>
        /// Captured on the UI thread in the constructor; the background task in
        /// ItemContainerGenerator_StatusChanged uses Send to run grid changes back on this context.
        /// </summary>
        private SynchronizationContext _syncContext { get; set; }

        #endregion

        #region Fields

        /// <summary>
        /// Current column table; Columns_CollectionChanged is attached to its Columns collection,
        /// and that subscription moves whenever the table is replaced.
        /// </summary>
        private TableInfo _tableInfo;
        private ScrollViewer _dGridScrollViewer;
        /// <summary>
        /// Offset saved while no strategy is viewed; it is restored after collection rebuilds and
        /// while a strategy is viewed.
        /// </summary>
        private double _dGridScrollVerticalOffset;
        /// <summary>
        /// Holds the selection seen at mouse-down; mouse-up replaces it with the newly chosen
        /// items.
        /// </summary>
        private MCBaseData[] _selectedItemsWithDown;
        /// <summary>
        /// Row under the press; mouse-up compares it with the released row to tell a click from a
        /// drag across rows.
        /// </summary>
        private DataGridRow _downRow;

        #endregion
        
        #region LastViewStrategy DependencyProperty

        /// <summary>
        /// Set to the strategy picked by a plain single click (no Ctrl or Shift), and null after
        /// any other mouse-up.
        /// </summary>
        public MCStrategy LastViewStrategy
        {
            get { return (MCStrategy)this.GetValue(LastViewStrategyProperty); }
            set { this.SetValue(LastViewStrategyProperty, value); }
        }

        // Using a DependencyProperty as the backing store for LastViewStrategy.  This enables animation, styling, binding, etc.
        public static readonly DependencyProperty LastViewStrategyProperty =
            DependencyProperty.Register("LastViewStrategy", typeof(MCStrategy),
            typeof(GeneralInfoControl), new UIPropertyMetadata(null));

        #endregion


        #region IsAnySelected DependencyProperty

        /// <summary>
        /// Refreshed after each mouse-up from the number of items picked, not from their IsSelected
        /// flags.
        /// </summary>
        public bool IsAnySelected
        {
            get { return (bool)this.GetValue(IsAnySelectedProperty); }
            set { this.SetValue(IsAnySelectedProperty, value); }
        }

        // Using a DependencyProperty as the backing store for IsAnySelected.  This enables animation, styling, binding, etc.
        public static readonly DependencyProperty IsAnySelectedProperty =
            DependencyProperty.Register("IsAnySelected", typeof(bool),
            typeof(GeneralInfoControl), new UIPropertyMetadata(false));

        #endregion


        #region Ctor

        public GeneralInfoControl()
        {
            // Must run first, because dGrid and the named column fields only exist after it.
            this.InitializeComponent();
            _syncContext = BaseViewModel.GetSynchronizationContext();

            // The handler is also called directly with the TableGeneral property name, so
            // _tableInfo is loaded and the columns are built now rather than only after the first
            // settings change.
            GlobalSettings.PropertyChanged += new PropertyChangedEventHandler(GlobalSettings_PropertyChanged);
            GlobalSettings_PropertyChanged(GlobalSettings,
                new PropertyChangedEventArgs(Notify.GetPropertyName<TableInfo>(() => GlobalSettings.TableGeneral)));


            this.dGrid.ColumnReordered += new EventHandler<DataGridColumnEventArgs>(DGrid_ColumnReordered);
            // Used once, to force a layout pass after row containers are first generated.
            this.dGrid.ItemContainerGenerator.StatusChanged += new EventHandler(ItemContainerGenerator_StatusChanged);
            // Deferred to Loaded because the view model and the grid's templated ScrollViewer are
            // not yet available here.
            this.Loaded += new RoutedEventHandler(GeneralInfoControl_Loaded);
        }

        /// <summary>
        /// Requires _tableInfo to be set. For each ETypeGeneralColumn value, finds the ColumnInfo
        /// with the same name: if there is none, the grid column is removed; otherwise it is
        /// re-inserted if missing, shown or collapsed by IsChecked, and placed after
        /// StrategyColumn. Example: ShowColumns [Mode, NetProfit] gives Mode display index 1 and
        /// NetProfit 2.
        /// </summary>
        private void CheckGeneralColumns()
        {
            // The grid stays in Cell selection while columns are removed, inserted and reordered,
            // and is returned to FullRow at the end.
            this.dGrid.SelectionUnit = DataGridSelectionUnit.Cell;
            DataGridColumn dGColumnTmp = null;
            ColumnInfo columnInfoTmp = null;
            foreach (ETypeGeneralColumn column in Enum.GetValues(typeof(ETypeGeneralColumn)))
            {
                dGColumnTmp = null;
                // SingleOrDefault throws if two ColumnInfo entries share the same name.
                columnInfoTmp = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(column.ToString()));
                switch (column)
                {
                    case ETypeGeneralColumn.StrategyStartTime:
                        dGColumnTmp = this.StrategyStartTimeColumn;
                        break;
                    case ETypeGeneralColumn.StrategyStopTime:
                        dGColumnTmp = this.StrategyStopTimeColumn;
                        break;
                    case ETypeGeneralColumn.Inputs:
                        dGColumnTmp = this.InputsColumn;
                        break;
                    case ETypeGeneralColumn.Mode:
                        dGColumnTmp = this.ModeColumn;
                        break;
                    case ETypeGeneralColumn.NetProfit:
                        dGColumnTmp = this.NetProfitColumn;
                        break;
                    case ETypeGeneralColumn.Equity:
                        dGColumnTmp = this.EquityColumn;
                        break;
                    case ETypeGeneralColumn.MarketPosition:
                        dGColumnTmp = this.MarketPositionColumn;
                        break;
                    case ETypeGeneralColumn.AverageEntryPrice:
                        dGColumnTmp = this.AverageEntryPriceColumn;
                        break;
                    case ETypeGeneralColumn.OpenProfit:
                        dGColumnTmp = this.OpenProfitColumn;
                        break;
                }
                if (dGColumnTmp != null)
                {
                    if (columnInfoTmp == null)
                    {
                        this.dGrid.Columns.Remove(dGColumnTmp);
                    }
                    else
                    {
                        if (!this.dGrid.Columns.Contains(dGColumnTmp))
                        {
                            // The +1 leaves slot 0 to StrategyColumn; a ColumnInfo not in
                            // ShowColumns gives IndexOf -1, so the column is inserted at 0.
                            this.dGrid.Columns.Insert(_tableInfo.ShowColumns.IndexOf(columnInfoTmp) + 1, dGColumnTmp);
                        }
                        if (!columnInfoTmp.IsChecked)
                        {
                            dGColumnTmp.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        else
                        {
                            dGColumnTmp.Visibility = System.Windows.Visibility.Visible;
                        }
                        // Only checked columns get a new display index; collapsed ones keep their
                        // current one.
                        if (columnInfoTmp.IsChecked)
                        {
                            dGColumnTmp.DisplayIndex = _tableInfo.ShowColumns.IndexOf(columnInfoTmp) + 1;
                        }
                    }
                }
            }
            // Reordering the other columns can push StrategyColumn right, so it is forced back to
            // the first slot.
            if (this.StrategyColumn.DisplayIndex > 0)
            {
                this.StrategyColumn.DisplayIndex = 0;
            }
            this.dGrid.SelectionUnit = DataGridSelectionUnit.FullRow;
        }

        /// <summary>
        /// Maps a grid column back to its ColumnInfo by enum name; returns null for any column not
        /// listed, such as StrategyColumn, so DGrid_ColumnReordered ignores drags of those.
        /// </summary>
        private ColumnInfo GetActualColumnInfoByDGColumn(DataGridColumn dgColumn)
        {
            ColumnInfo columnInfo = null;

            if (dgColumn == StrategyStartTimeColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.StrategyStartTime.ToString()));
            }
            else if (dgColumn == StrategyStopTimeColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.StrategyStopTime.ToString()));
            }
            else if (dgColumn == InputsColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString()));
            }
            else if (dgColumn == ModeColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Mode.ToString()));
            }
            else if (dgColumn == NetProfitColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.NetProfit.ToString()));
            }
            else if (dgColumn == EquityColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.Equity.ToString()));
            }
            else if (dgColumn == MarketPositionColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.MarketPosition.ToString()));
            }
            else if (dgColumn == AverageEntryPriceColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.AverageEntryPrice.ToString()));
            }
            else if (dgColumn == OpenProfitColumn)
            {
                columnInfo = _tableInfo.Columns.SingleOrDefault(c => c.Name.Equals(ETypeGeneralColumn.OpenProfit.ToString()));
            }
            return columnInfo;
        }

        /// <summary>
        /// Detached so that scroll events during the rebuild do not overwrite the saved offset.
        /// </summary>
        void VMContext_PreChangeCollection(object sender, EventArgs e)
        {
            if (this._dGridScrollViewer != null)
            {
                this._dGridScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(_dGridScrollViewer_ScrollChanged);
            }
        }

        /// <summary>
        /// The saved offset is applied first, and the handler that records offsets is attached
        /// again afterwards.
        /// </summary>
        void VMContext_PostChangeCollection(object sender, EventArgs e)
        {
            if (this._dGridScrollViewer != null)
            {
                this._dGridScrollViewer.ScrollToVerticalOffset(this._dGridScrollVerticalOffset);
                this._dGridScrollViewer.ScrollChanged += new ScrollChangedEventHandler(_dGridScrollViewer_ScrollChanged);
            }
        }

        #endregion

        #region Event Handlings

        /// <summary>
        /// Removes itself so a second Loaded does not subscribe twice. VMContext must be set by
        /// now, or the next lines throw.
        /// </summary>
        void GeneralInfoControl_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= GeneralInfoControl_Loaded;
            this.VMContext.PreChangeCollection += new EventHandler(VMContext_PreChangeCollection);
            this.VMContext.PostChangeCollection += new EventHandler(VMContext_PostChangeCollection);
            // First ScrollViewer in the grid's visual tree; if none is found, no scroll tracking
            // or restoring takes place.
            _dGridScrollViewer = this.dGrid.Descendants<ScrollViewer>().FirstOrDefault();
            if (_dGridScrollViewer != null)
            {
                _dGridScrollViewer.ScrollChanged += new ScrollChangedEventHandler(_dGridScrollViewer_ScrollChanged);
            }
        }

        /// <summary>
        /// With no ViewStrategy the current offset is recorded; once one is set, every scroll snaps
        /// back to the recorded offset, which pins the view.
        /// </summary>
        void _dGridScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (_dGridScrollViewer != null)
            {
                if (this.VMContext.ViewStrategy == null)
                {
                    _dGridScrollVerticalOffset = _dGridScrollViewer.VerticalOffset;
                }
                else
                {
                    this._dGridScrollViewer.ScrollToVerticalOffset(this._dGridScrollVerticalOffset);
                }
            }
        }

        /// <summary>
        /// CollectionChanged is detached for the whole method so the Move below does not rerun
        /// CheckGeneralColumns during the drag, then attached again at the end.
        /// </summary>
        void DGrid_ColumnReordered(object sender, DataGridColumnEventArgs e)
        {
            _tableInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
            var columnInfo = GetActualColumnInfoByDGColumn(e.Column);
            if (columnInfo != null)
            {
                // Grid columns that have no table entry, such as the strategy column, occupy the
                // leading slots.
                var notGeneralColumnsCount = dGrid.Columns.Count - _tableInfo.Columns.Count;

                // Clamps the drop to 1..(number of table columns). Example: with 10 grid columns
                // and 9 table entries, a drop at 0 becomes 1.
                if (e.Column.DisplayIndex <= 0)
                {
                    e.Column.DisplayIndex = 1;
                }
                else if (e.Column.DisplayIndex > (dGrid.Columns.Count - notGeneralColumnsCount))
                {
                    e.Column.DisplayIndex = dGrid.Columns.Count - notGeneralColumnsCount;
                }

                var generalColumnIndex = _tableInfo.Columns.IndexOf(columnInfo);
                // Display index minus the strategy slot gives the table position, so a drop at
                // display index 3 moves the entry to table index 2.
                var newGeneralColumnIndex = e.Column.DisplayIndex - 1;

                if (generalColumnIndex != newGeneralColumnIndex)
                {
                    _tableInfo.Columns.Move(generalColumnIndex, newGeneralColumnIndex);
                }
            }
            _tableInfo.Columns.CollectionChanged += Columns_CollectionChanged;
        }

        /// <summary>
        /// Reacts only to TableGeneral: moves the collection subscription from the old table to the
        /// new one, so the old table no longer drives this grid, then rebuilds the columns.
        /// </summary>
        void GlobalSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var globalSettings = sender as FTOGlobalSettings;
            if (globalSettings != null
                && e.PropertyName.Equals(Notify.GetPropertyName<TableInfo>(() => globalSettings.TableGeneral)))
            {
                if (_tableInfo != null)
                {
                    _tableInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
                }
                _tableInfo = globalSettings.TableGeneral;
                if (_tableInfo != null)
                {
                    _tableInfo.Columns.CollectionChanged += Columns_CollectionChanged;
                }
                CheckGeneralColumns();
            }
        }

        /// <summary>
        /// Any add, remove, move or reset in the column list triggers a full column rebuild.
        /// </summary>
        void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            CheckGeneralColumns();
        }

        /// <summary>
        /// Runs at most once, on the first ContainersGenerated status while a view model exists.
        /// </summary>
        private void ItemContainerGenerator_StatusChanged(object sender, EventArgs e)
        {
            if (dGrid.ItemContainerGenerator.Status == GeneratorStatus.ContainersGenerated && VMContext != null)
            {
                this.dGrid.ItemContainerGenerator.StatusChanged -= ItemContainerGenerator_StatusChanged;

                // On a worker thread: waits 100 ms, widens the grid by 100 and forces layout;
                // waits again, toggles the first column's visibility off and back, returns Width
                // to NaN (auto) and forces layout again. Send blocks the worker until each UI step
                // has finished. Columns[0] must exist.
                var runWorker = new Action(
                () =>
                {
                    Thread.Sleep(100);
                    _syncContext.Send(_ =>
                    {
                        this.dGrid.Width = this.dGrid.ActualWidth + 100;
                        this.dGrid.InvalidateArrange();
                        this.dGrid.UpdateLayout();
                    }, null);

                    Thread.Sleep(100);
                    _syncContext.Send(_ =>
                    {
                        var vis = this.dGrid.Columns[0].Visibility;
                        this.dGrid.Columns[0].Visibility = vis == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                        this.dGrid.Columns[0].Visibility = vis;
                        this.dGrid.Width = Double.NaN;
                        this.dGrid.InvalidateArrange();
                        this.dGrid.UpdateLayout();
                    }, null);
                });

                new Task(runWorker).Start();
            }
        }

        #endregion

        /// <summary>
        /// Reads the live keyboard state at the moment of the call, either left or right key.
        /// </summary>
        private Boolean IsCtrlDown
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            }
        }

        private Boolean IsShiftDown
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
            }
        }

        /// <summary>
        /// A sender that is not a DataGridRow leaves _downRow null, and the following mouse-up then
        /// does nothing.
        /// </summary>
        private void DataGridRow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _downRow = sender as DataGridRow;
            if (_downRow != null)
            {
                // Snapshot taken from the grid's items before the click can change them.
                _selectedItemsWithDown = dGrid.Items.OfType<MCBaseData>().Where(d => d.IsSelected).ToArray();
            }
        }

        /// <summary>
        /// Clears IsSelected on every item in VMContext.Data, then picks the new set. On a click
        /// (same row) the set is the row item's flat list from GetFlatList. If that item was
        /// already selected, Ctrl removes this set from the previous selection, and without Ctrl
        /// the set alone is used. If it was not selected, Ctrl adds the set, and otherwise the set
        /// alone is used.
        /// </summary>
        private void DataGridRow_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (_downRow != null)
            {
                var upRow = sender as DataGridRow;
                if (upRow != null)
                {
                    var items = this.VMContext.Data.OfType<MCBaseData>();

                    items.ForEach(d =>
                    {
                        d.IsSelected = false;
                    });

                    if (upRow == _downRow)
                    {
                        var downFlatItems = (_downRow.DataContext as ITreeBase).GetFlatList().OfType<MCBaseData>().ToArray();
                        if (_selectedItemsWithDown.Contains(_downRow.DataContext))
                        {
                            _selectedItemsWithDown =
                                IsCtrlDown ? _selectedItemsWithDown.Where(item => !downFlatItems.Contains(item)).ToArray() : downFlatItems;
                        }
                        else
                        {
                            _selectedItemsWithDown =
                                IsCtrlDown ? _selectedItemsWithDown.Union(downFlatItems).ToArray() : downFlatItems;
                        }
                    }
                    else
                    {
                        // A press and release on different rows selects the inclusive range
                        // between them. Example: down at index 5 and up at 2 gives
                        // Skip(2).Take(4), which is items 2 to 5, flattened and deduplicated.
                        var downIndex = items.IndexOf(_downRow.DataContext as MCBaseData);
                        var upIndex = items.IndexOf(upRow.DataContext as MCBaseData);

                        var minIndex = Math.Min(downIndex, upIndex);
                        var maxIndex = Math.Max(downIndex, upIndex);

                        _selectedItemsWithDown = items.Skip(minIndex).Take(maxIndex - minIndex + 1).GetFlatList().Distinct().OfType<MCBaseData>().ToArray();

                    }

                    // The three passes must run in this order: mark everything; unmark any parent
                    // whose descendants are not all selected or read-only; then walk up each
                    // item's ancestors, marking a parent when all of its flat list is selected or
                    // read-only, and stopping at the first parent that is not.
                    _selectedItemsWithDown.ForEach(d =>
                    {
                        d.IsSelected = true;
                    });
                    _selectedItemsWithDown.ForEach(d =>
                    {
                        if (d.HasChildren)
                        {
                            if (!d.Children.GetFlatList().OfType<MCBaseData>().All(cd => cd.IsSelected || cd.IsReadOnly))
                            {
                                d.IsSelected = false;
                            }
                        }
                    });
                    _selectedItemsWithDown.ForEach(d =>
                    {
                        var parent = d.Parent;
                        while (parent != null)
                        {
                            // The flat list includes the parent itself, so the parent is left out
                            // of the check.
                            if (parent.GetFlatList().OfType<MCBaseData>().All(cd => cd == parent || cd.IsSelected || cd.IsReadOnly))
                            {
                                (parent as MCBaseData).IsSelected = true;
                            }
                            else
                            {
                                break;
                            }
                            parent = parent.Parent;
                        }
                    });

                    // Only a plain click on the single selected strategy sets ViewStrategy; in
                    // every other case LastViewStrategy is cleared and ViewStrategy is left as it
                    // was.
                    var strats = items.OfType<MCStrategy>().Where(s => s.IsSelected).ToArray();
                    if (strats.Length == 1 && upRow.DataContext == strats[0] && !IsCtrlDown && !IsShiftDown)
                    {
                        this.VMContext.ViewStrategy = strats[0];
                        this.SetCurrentValue(LastViewStrategyProperty, this.VMContext.ViewStrategy);
                    }
                    else
                    {
                        this.SetCurrentValue(LastViewStrategyProperty, null);
                    }
                }
                // Computed from the picked array, which still contains parents that were unmarked
                // above; if the release was not on a row, the array is the mouse-down snapshot.
                this.SetCurrentValue(IsAnySelectedProperty, _selectedItemsWithDown.Any());
            }
        }

        /// <summary>
        /// Removes the handlers added to the table, view model, scroll viewer, settings singleton
        /// and grid. The singleton would otherwise keep this control reachable through its
        /// PropertyChanged event.
        /// </summary>
        public void Dispose()
        {
            if (_tableInfo != null)
            {
                _tableInfo.Columns.CollectionChanged -= Columns_CollectionChanged;
                _tableInfo = null;
            }
            this.SetCurrentValue(LastViewStrategyProperty, null);

            if (this.VMContext != null)
            {
                this.VMContext.PreChangeCollection -= VMContext_PreChangeCollection;
                this.VMContext.PostChangeCollection -= VMContext_PostChangeCollection;
            }
            if (this._dGridScrollViewer != null)
            {
                this._dGridScrollViewer.ScrollChanged -= new ScrollChangedEventHandler(_dGridScrollViewer_ScrollChanged);
                this._dGridScrollViewer = null;
            }
            GlobalSettings.PropertyChanged -= GlobalSettings_PropertyChanged;
            dGrid.ColumnReordered -= DGrid_ColumnReordered;
        }
    }
}
