/*
 * Holds an ordered, copyable set of ColumnInfo entries for a table view, where each column's
 * RealIndex stores its position and IsChecked its visibility. Loading reads one registry subkey
 * per column and sorts by RealIndex. Saving first writes current positions back into RealIndex.
 * ReorderColumnsByIndexes goes the other way, rebuilding the order from RealIndex, and
 * CheckColumns reconciles the set against a list of names.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using BrineLia;

namespace FTOProxy.Model.Settings
{
    public class TableInfo : Notify
    {
        public ObservableCollection<ColumnInfo> Columns { get; private set; }

        public IEnumerable<ColumnInfo> ShowColumns
        {
            get
            {
                if (Columns == null)
                    return null;
                // The filter is lazy and reruns on each enumeration, so it follows later IsChecked
                // changes.
                return Columns.Where(c => c.IsChecked);
            }
        }

        public TableInfo()
        {
            Columns = new ObservableCollection<ColumnInfo>();
        }

        /// <summary>
        /// Makes a deep copy, duplicating each column through ColumnInfo.Copy.
        /// </summary>
        public TableInfo(TableInfo tableInfo)
        {
            Columns = new ObservableCollection<ColumnInfo>();
            if (tableInfo.Columns != null)
            {
                foreach (var column in tableInfo.Columns)
                {
                    Columns.Add(column.Copy());
                }
            }
        }

        /// <summary>
        /// Sets each RealIndex to its current position and reports whether any differed; e.g.
        /// RealIndex 0, 2, 5 becomes 0, 1, 2 and returns true. IndexOf searches linearly, so the
        /// cost grows with the square of the column count.
        /// </summary>
        public bool SyncIndexColumns()
        {
            bool isNeedToSave = false;

            foreach (var column in Columns)
            {
                if (!isNeedToSave)
                {
                    isNeedToSave = column.RealIndex != Columns.IndexOf(column);
                }
                column.RealIndex = Columns.IndexOf(column);
            }

            return isNeedToSave;
        }

        /// <summary>
        /// Sorts by RealIndex and replaces Columns with the sorted copy only if some RealIndex
        /// differed from its current position. E.g. X(1), Y(0) becomes Y, X and returns true.
        /// RealIndex values themselves are not renumbered.
        /// </summary>
        public bool ReorderColumnsByIndexes()
        {
            bool isNeedToSave = false;
            ObservableCollection<ColumnInfo> columnsNew = new ObservableCollection<ColumnInfo>();
            foreach (var column in Columns.OrderBy(c => c.RealIndex))
            {
                if (!isNeedToSave)
                {
                    isNeedToSave = column.RealIndex != Columns.IndexOf(column);
                }
                columnsNew.Add(column);
            }
            if (isNeedToSave)
            {
                Columns = columnsNew;
            }
            return isNeedToSave;
        }

        public static TableInfo LoadFromRegistry(string path)
        {
            var tableInfo = new TableInfo();
            string[] subkeys = null;
            // subkeys stays null when nothing is read, which gives an empty table. Otherwise each
            // subkey becomes one column, added in RealIndex order.
            RegHelpers.ReadRegistryKeysBySubPath(path, ref subkeys);
            if (subkeys != null)
            {
                List<ColumnInfo> columnsTmp = new List<ColumnInfo>();
                foreach (var subkey in subkeys)
                {
                    columnsTmp.Add(ColumnInfo.LoadFromRegistry(path, subkey));
                }
                foreach (var column in columnsTmp.OrderBy(col => col.RealIndex))
                {
                    tableInfo.Columns.Add(column);
                }
            }
            return tableInfo;
        }

        public void SaveFromRegistry(string path, bool asDefaultView)
        {
            // Positions are synced into RealIndex first, so the saved indexes match the current
            // order.
            SyncIndexColumns();
            foreach (var column in Columns)
            {
                column.SaveFromRegistry(path, asDefaultView);
            }
        }

        /// <summary>
        /// Among columns with RealIndex of 0 or more, sorted by RealIndex, returns the positions of
        /// the checked ones. E.g. RealIndex -1 checked, 0 checked, 3 unchecked and 5 checked gives
        /// [0, 2], because the -1 column is excluded before counting.
        /// </summary>
        public List<int> GetShowIndexColumsVisible()
        {
            List<int> ret = new List<int>();
            var columnsSync = Columns.Where(c => c.RealIndex > -1).OrderBy(r => r.RealIndex).ToArray();
            for (int i = 0; i < columnsSync.Length; i++)
			{
			    if (columnsSync[i].IsChecked)
                {
                    ret.Add(i);
                }
			}
            return ret;
        }

        public TableInfo Copy()
        {
            return new TableInfo(this);
        }

        /// <summary>
        /// Makes the column set exactly match the names given: unknown names are appended checked,
        /// columns not named are removed. Adding and removal both match names ignoring
        /// case, and a kept column takes the name's case as given.
        /// </summary>
        public void CheckColumns(string[] columns)
        {
            if (columns == null)
                return;

            foreach (var columnTmp in columns)
            {
                // SingleOrDefault throws if two existing columns differ only by case.
                var column = Columns.SingleOrDefault(c => c.Name.Equals(columnTmp, StringComparison.InvariantCultureIgnoreCase));
                if (column == null)
                {
                    // A new column's RealIndex is the current count, which places it at the end.
                    Columns.Add(new ColumnInfo { Name = columnTmp, RealIndex = Columns.Count, IsChecked = true } );
                }
                else
                {
                    column.Name = columnTmp;
                }
            }
            for (int i = 0; i < Columns.Count; i++)
            {
                if (!columns.Contains(Columns[i].Name, StringComparer.InvariantCultureIgnoreCase))
                {
                    Columns.RemoveAt(i);
                    // Stepping back after RemoveAt makes sure the column shifted into this slot is
                    // checked as well.
                    i--;
                }
            }
        }
    }
}
