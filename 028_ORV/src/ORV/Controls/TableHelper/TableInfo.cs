/*
 * Gathers a table's view settings: the columns, the active sort list and filters, and the sort
 * list and filters last loaded or saved as defaults. LoadFromRegistry reads each column subkey
 * under one path into an ItemSelector and, where a direction is stored, a SortHeader, then reads
 * the numbered filter subtree, ordering columns by stored position and filters by index; the
 * loaded sorts and filters also become the defaults. SaveFromRegistry renumbers columns from their
 * list order before writing them, and writes sorts and filters only when asked. The Sync and
 * Reorder methods move ordering between list position and the stored index fields in either
 * direction.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ORV.Properties;
using BrineLia;
using Trace = System.Diagnostics.Trace;

namespace ORV.Controls.TableHelper
{
    public class TableInfo : Notify
    {
        #region Constructors

        public TableInfo()
        {
            ShowColumns = new System.Collections.ObjectModel.ObservableCollection<ItemSelector>();
            SortHeaders = new System.Collections.ObjectModel.ObservableCollection<SortHeader>();
            Filters = new System.Collections.ObjectModel.ObservableCollection<ItemFilter>();
        }

        /// <summary>
        /// Deep copy: every column, sort entry and filter is copied so edits to the copy leave the
        /// source unchanged; the default lists start empty from their initializers and receive
        /// copies too.
        /// </summary>
        public TableInfo(TableInfo tableInfo)
        {
            ShowColumns = new System.Collections.ObjectModel.ObservableCollection<ItemSelector>();
            SortHeaders = new System.Collections.ObjectModel.ObservableCollection<SortHeader>();
            Filters = new System.Collections.ObjectModel.ObservableCollection<ItemFilter>();
            if (tableInfo.ShowColumns != null)
            {
                foreach (ItemSelector item in tableInfo.ShowColumns)
                    ShowColumns.Add(item.Copy());
            }
            if (tableInfo.SortHeaders != null)
            {
                foreach (SortHeader item in tableInfo.SortHeaders)
                    SortHeaders.Add(item.Copy());
            }
            if (tableInfo.SortHeadersDefault != null)
            {
                foreach (SortHeader item in tableInfo.SortHeadersDefault)
                    SortHeadersDefault.Add(item.Copy());
            }
            if (tableInfo.Filters != null)
            {
                foreach (ItemFilter item in tableInfo.Filters)
                        Filters.Add(item.Copy());
            }
            if (tableInfo.FiltersDefault != null)
            {
                foreach (ItemFilter item in tableInfo.FiltersDefault)
                        FiltersDefault.Add(item.Copy());
            }
        }

        #endregion

        #region Fields

        public ObservableCollection<ItemSelector> ShowColumns { get; set; }
        public ObservableCollection<SortHeader> SortHeaders { get; set; }
        public ObservableCollection<ItemFilter> Filters { get; set; }
        /// <summary>
        /// Plain fields without notification; they hold the state last loaded or saved as defaults
        /// so SaveFromRegistry can clear sort entries dropped since then.
        /// </summary>
        public List<SortHeader> SortHeadersDefault = new List<SortHeader>();
        public List<ItemFilter> FiltersDefault = new List<ItemFilter>();


        #endregion

        #region Public methods

        /// <summary>
        /// Writes each column's list position into RealIndex and reports whether any differed. E.g.
        /// columns [A with 2, B with 0] become A 0 and B 1 and the call returns true. IndexOf finds
        /// columns by reference because ItemSelector keeps default equality.
        /// </summary>
        public bool SyncIndexColumns()
        {
            bool isChanged = false;
            foreach (ItemSelector columnInfo in ShowColumns)
            {
                if (!isChanged) isChanged = columnInfo.RealIndex != ShowColumns.IndexOf(columnInfo);
                columnInfo.RealIndex = ShowColumns.IndexOf(columnInfo);
            }
            return isChanged;
        }

        /// <summary>
        /// Inverse of SyncIndexColumns: sorts columns by RealIndex, keeping list order for ties,
        /// and only if some column's position differs from its RealIndex assigns a new collection
        /// in that order. The auto-property raises no change notification and the old collection is
        /// left untouched, so holders of the old reference keep the old order.
        /// </summary>
        public bool ReorderColumnsByIndexes()
        {
            bool isChanged = false;
            ObservableCollection<ItemSelector> reorderCols = new ObservableCollection<ItemSelector>();
            foreach (ItemSelector columnInfo in ShowColumns.OrderBy(c=>c.RealIndex).ToList())
            {
                if (!isChanged) isChanged = columnInfo.RealIndex != ShowColumns.IndexOf(columnInfo);
                reorderCols.Add(columnInfo);
            }
            if(isChanged) ShowColumns = reorderCols;
            return isChanged;
        }

        /// <summary>
        /// Filter counterpart of SyncIndexColumns; ItemFilter compares by value, so IndexOf returns
        /// the first of identical filters and they end up with the same Index.
        /// </summary>
        public bool SyncIndexFilterColumns()
        {
            bool isChanged = false;
            foreach (ItemFilter columnInfo in Filters)
            {
                if (!isChanged) isChanged = columnInfo.Index != Filters.IndexOf(columnInfo);
                columnInfo.Index = Filters.IndexOf(columnInfo);
            }
            return isChanged;
        }

        /// <summary>
        /// Orders filters by Index the same way as ReorderColumnsByIndexes, replacing Filters only
        /// when the order changes.
        /// </summary>
        public bool ReorderColumnsByFilterIndexes()
        {
            bool isChanged = false;
            ObservableCollection<ItemFilter> reorderCols = new ObservableCollection<ItemFilter>();
            foreach (ItemFilter columnInfo in Filters.OrderBy(c => c.Index).ToList())
            {
                if (!isChanged) isChanged = columnInfo.Index != Filters.IndexOf(columnInfo);
                reorderCols.Add(columnInfo);
            }
            if (isChanged) Filters = reorderCols;
            return isChanged;
        }

        /// <summary>
        /// Each subkey under path is read as a column name. When no subkey names come back, an
        /// empty TableInfo is returned and filters are not read at all.
        /// </summary>
        public static TableInfo LoadFromRegistry(string path)
        {
            TableInfo ti = new TableInfo();
            string[] names = null;
            RegHelpers.ReadRegistryKeysBySubPath(path, ref names);
            if (names != null)
            {
                List<ItemSelector> tempList = new List<ItemSelector>();
                foreach (string name in names)
                {
                    tempList.Add(ItemSelector.LoadFromRegistry(path, name));
                    SortHeader sortHeader = SortHeader.LoadFromRegistry(path, name);
                    if(sortHeader != null) ti.SortHeaders.Add(sortHeader);
                }
                // Columns are added in stored position order; columns without IndexView keep -1
                // and come first.
                foreach (ItemSelector column in tempList.OrderBy(col=>col.RealIndex).ToList())
                {
                    ti.ShowColumns.Add(column);
                }
                List<ItemFilter> fc = ItemFilter.LoadFromRegistry(path);
                foreach (ItemFilter col in fc.OrderBy(filter => filter.Index).ToList())
                {
                    ti.Filters.Add(col);
                }
                // ToList makes new lists but shares the item objects, so the defaults point at the
                // same SortHeader and ItemFilter instances as the active lists.
                ti.SortHeadersDefault = ti.SortHeaders.ToList();
                ti.FiltersDefault = ti.Filters.ToList();
            }
            return ti;
        }

        /// <summary>
        /// Always writes column index and width; visibility and digits only as default view.
        /// Sorting and filters are written only when their flags are set.
        /// </summary>
        /// <summary>Writes the column layout only (the report window's closing).</summary>
        public void SaveFromRegistry(string path)
        {
            SaveFromRegistry(path, false, false, false);
        }

        public void SaveFromRegistry(string path, bool asDefaultView, bool asDefaultSorting, bool asDefaultFilters)
        {
            // Runs first so each column saves its current list position as IndexView.
            SyncIndexColumns();
            foreach (ItemSelector columnInfo in ShowColumns)
            {
                columnInfo.SaveFromRegistry(path, asDefaultView);
            }
            if (asDefaultSorting)
            {
                // Deletes the stored direction of every removable entry from the previous default
                // sort, then writes the current list; entries still sorted are rewritten right
                // after, dropped ones stay cleared, and entries with CanRemove false keep their
                // stored value.
                foreach (SortHeader sortHeader in SortHeadersDefault)
                {
                    if(sortHeader.CanRemove) sortHeader.SaveFromRegistry(path, true);
                }
                SortHeadersDefault = SortHeaders.ToList();
                foreach (SortHeader sortHeader in SortHeaders)
                {
                    sortHeader.SaveFromRegistry(path, false);
                }
            }
            if (asDefaultFilters)
            {
                // Filters are put in Index order, then the whole filter subtree is rewritten and
                // the saved list becomes the new default.
                ReorderColumnsByFilterIndexes();
                ItemFilter.SaveFromRegistry(path, Filters);
                FiltersDefault = Filters.ToList();
            }
        }

        /// <summary>
        /// Номера выделенных колонок
        /// </summary>
        public List<int> GetShowIndexColumsVisible()
        {
            // Returns, for the checked columns, their positions among placed columns (RealIndex
            // above -1, taken in RealIndex order), not their RealIndex values. E.g. RealIndexes 0
            // checked, 3 unchecked, 5 checked and -1 give [0, 2].
            List<int> list = new List<int>();

            ItemSelector[] itemsSelected = ShowColumns
                .Where(c => c.RealIndex > -1)
                .OrderBy(r => r.RealIndex).ToArray();
            
            for (int i = 0; i < itemsSelected.Length; i++)
            {
                if (itemsSelected[i].IsChecked)
                {
                    list.Add(i);
                }
            }

            return list;
        }

        #endregion


        public TableInfo Copy()
        {
            return new TableInfo(this);
        }
    }
}
