/*
 * Holds one export table's settings: whether it is checked and expanded, plus the ordered columns
 * it exports with their sort directions, all kept under a registry key per table type. The view
 * edits Columns through drag and drop, insert, remove and commands. AvailableColumns is recomputed
 * from the table's full column set minus the types in use, so each change to Columns must be
 * followed by a notice for it. Bulk edits detach the CollectionChanged handler, make their
 * changes, reattach it and then call it once by hand. Copy gives an editable duplicate with fresh
 * column objects.
 */
using BrineLia;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using FTOProxy.EnumsType;
using FTOProxy.Helper;
using FTOProxy.Properties;
using System.Windows.Input;

namespace FTOProxy.Model.Settings
{
    public class ExportTable : Notify
    {
        string _name;
        ETypeTableExport _typeTableExport;

        public string Name { get { return _name; } }

        public ETypeTableExport TypeTableExport
        {
            get { return _typeTableExport; }
            private set { _typeTableExport = value; OnPropertyChanged(() => TypeTableExport); }
        }

        bool _isChecked = true;

        public bool IsChecked
        {
            get { return _isChecked; }
            set { _isChecked = value; OnPropertyChanged(() => IsChecked); }
        }

        bool _isExpand = true;

        public bool IsExpand
        {
            get { return _isExpand; }
            set { _isExpand = value; OnPropertyChanged(() => IsExpand); }
        }

        private int _index = Int32.MaxValue;

        public ObservableCollection<ExportColumn> Columns { get; private set; }

        /// <summary>
        /// Every column type this table can export. It limits which stored columns load and which
        /// are offered for adding.
        /// </summary>
        ETypeExport[] _availableColumns;
        public IEnumerable<ExportColumn> AvailableColumns
        {
            get
            {
                // The Empty placeholder always comes first, so it stays addable any number of
                // times. Every other type is offered only while Columns lacks it, and each read
                // builds new ExportColumn objects.
                return new ExportColumn[] { new ExportColumn(ETypeExport.Empty, ETypeSorting.None) } .Union(
                    _availableColumns.Where(ac => !Columns.Any(c => c.TypeExport == ac)).Select(c => new ExportColumn(c, ETypeSorting.None))
                    );
            }
        }

        /// <summary>
        /// The table type's enum name is appended as a subkey of the global export path, giving
        /// each table its own key.
        /// </summary>
        public string RegistryDataExportPath { get { return string.Format("{0}\\{1}", FTOGlobalSettings.RegistryDataExportPath, TypeTableExport); } }

        public int Index { get { return _index; } }

        /// <summary>
        /// Assigned from the view's list selections. AddCommand and RemoveCommand read them, so
        /// they must be set before those commands run.
        /// </summary>
        public IList AvailableSelected { get; set; }
        public IList ColumnsSelected { get; set; }

        public ExportTable(ETypeTableExport typeTableExport)
        {
            _typeTableExport = typeTableExport;
            _name = Utils.ToResourceName(typeTableExport);
            _availableColumns = Utils.GetTypeExportAllColumns(typeTableExport);

            // res starts at 1, so a missing value keeps the default true; when a value is read,
            // only 1 counts as true.
            int res = 1;
            if (RegHelpers.ReadRegistryDWORD(RegistryDataExportPath, "IsChecked", ref res)) { IsChecked = res == 1; }
            res = 1;
            if (RegHelpers.ReadRegistryDWORD(RegistryDataExportPath, "IsExpand", ref res)) { IsExpand = res == 1; }
            string str = "";
            // From here res says whether the stored column list is used, and it stays 0 unless a
            // Columns string is read.
            res = 0;
            List<ExportColumn> cols = new List<ExportColumn>();
            if (RegHelpers.ReadRegistryString(RegistryDataExportPath, "Columns", ref str))
            {
                // Once a string is read the list counts as valid, so an empty stored string gives
                // a table with no columns rather than the defaults.
                res = 1;
                // The stored form is the one Save writes: entries joined by ';', each
                // 'TypeExport|TypeSorting', e.g. 'AvgFillPrice|Descending;Empty|None'.
                var arr = str.Split(new char[] { ';' });
                foreach (var s in arr)
                {
                    // Blank entries, such as one after a trailing ';', are skipped.
                    if (string.IsNullOrWhiteSpace(s))
                        continue;
                    var fields = s.Split(new char[] { '|' });
                    if (fields.Length == 2)
                    {
                        if (fields.All(f => !string.IsNullOrWhiteSpace(f)))
                        {
                            ETypeExport te = ETypeExport.AvgFillPrice;
                            ETypeSorting ts = ETypeSorting.Ascending;
                            // An entry whose names fail to parse is skipped on its own, without
                            // rejecting the rest of the list.
                            if (!Enum.TryParse<ETypeExport>(fields[0], out te) || !Enum.TryParse<ETypeSorting>(fields[1], out ts))
                                continue;
                            if (_availableColumns.Contains(te) || te == ETypeExport.Empty)
                            {
                                cols.Add(new ExportColumn(te, ts));
                                continue;
                            }
                            // A parsed type outside this table's set discards everything read so
                            // far, and the defaults are used instead.
                            res = 0;
                            break;
                        }
                    }
                    // Reached when an entry lacks exactly two non-blank fields, which also
                    // discards the stored list.
                    res = 0;
                    break;
                }
            }
            Columns = new ObservableCollection<ExportColumn>();
            if (res == 1)
            {
                cols.ForEach(c =>
                {
                    Columns.Add(c);
                });
            }
            else
            {
                // The defaults are the table's default columns in order, each taking the sort
                // direction from its entry in the default sort list, or None if it has no entry.
                // SingleOrDefault throws if that list names a type twice.
                var sortDef = Utils.GetTypeSortingDefault(typeTableExport);
                Utils.GetTypeExportDefaultColumns(typeTableExport).ForEach(c =>
                    {
                        ExportColumn sd = sortDef.SingleOrDefault(cs => cs.TypeExport == c);
                        Columns.Add(new ExportColumn(c, sd == null ? ETypeSorting.None : sd.TypeSorting));
                    });
            }
            // The handler is subscribed only after filling, so loading raises no AvailableColumns
            // notices.
            Columns.CollectionChanged += Columns_CollectionChanged;
        }

        /// <summary>
        /// Copies name, type, check state and the shared available-types array, and gives each
        /// column a new ExportColumn so edits to the copy leave the source's columns alone.
        /// _isExpand is not copied, so the copy starts expanded.
        /// </summary>
        private ExportTable(ExportTable obj)
        {
            _typeTableExport = obj._typeTableExport;
            _name = obj._name;
            _isChecked = obj._isChecked;
            _availableColumns = obj._availableColumns;
            Columns = new ObservableCollection<ExportColumn>();
            obj.Columns.ForEach(c =>
                {
                    Columns.Add(new ExportColumn(c.TypeExport, c.TypeSorting));
                });
            Columns.CollectionChanged += Columns_CollectionChanged;
        }

        public ExportTable Copy()
        {
            return new ExportTable(this);
        }

        public void Save(int index, bool isDefault)
        {
            // IsExpand is always written, while IsChecked and the column list are written only
            // when saving as the default.
            RegHelpers.SaveRegistryDWORD(RegistryDataExportPath, "IsExpand", IsExpand ? 1 : 0);
            if (isDefault)
            {
                RegHelpers.SaveRegistryDWORD(RegistryDataExportPath, "IsChecked", IsChecked ? 1 : 0);
                // This writes the 'type|sorting;…' form that the constructor parses, and an Empty
                // column always writes None.
                RegHelpers.SaveRegistryString(RegistryDataExportPath, "Columns",
                    String.Join(";", Columns.Select(c => string.Format("{0}|{1}", c.TypeExport.ToString(), c.TypeSorting.ToString()))));
            }
        }

        /// <summary>
        /// Moves the dragged items to to_index. Iterating backwards keeps their relative order, as
        /// each is moved in front of the previous; when every item lies above to_index, iterating
        /// forwards keeps it instead. The new collection is swapped in, so the handler is moved
        /// across and a property change raised.
        /// </summary>
        public void DragDrop(ExportColumn[] items, int to_index)
        {
            // to_index must name an existing position, so a drop outside that range does nothing.
            // Every item must be in Columns, because otherwise IndexOf gives -1 and Move throws.
            if (to_index < 0 || to_index > Columns.Count - 1)
                return;
            // The moves happen on a copy, which then replaces Columns with a single Columns
            // notice. AvailableColumns needs no notice because the set of types is unchanged.
            ObservableCollection<ExportColumn> colsNew = new ObservableCollection<ExportColumn>();
            for (int i = 0; i < Columns.Count; i++)
			{
                colsNew.Add(Columns[i]);
			}
            bool down = items.All(c => colsNew.IndexOf(c) < to_index);
            // E.g. with A B C D E, dragging B and C to index 4 moves B first (A C D E B), then C
            // (A D E B C). Dragging D and E to index 1 moves E first (A E B C D), then D (A D E B
            // C).
            for (int n = 0; n < items.Length; n++)
            {
                int i = down ? n : items.Length - 1 - n;
                colsNew.Move(colsNew.IndexOf(items[i]), to_index);
            }
            Columns.CollectionChanged -= Columns_CollectionChanged;
            Columns = colsNew;
            OnPropertyChanged(() => Columns);
            Columns.CollectionChanged += Columns_CollectionChanged;
        }

        /// <summary>
        /// Clamps index into 0..Count and inserts from there in sequence, skipping any non-Empty
        /// type already present, then returns what was actually inserted. E.g. with A B, inserting
        /// [Empty, A, C] at 5 clamps to 2, appends Empty, skips A, appends C and returns [Empty,
        /// C].
        /// </summary>
        public ExportColumn[] InsertColumns(int index, ExportColumn[] columns)
        {
            Columns.CollectionChanged -= Columns_CollectionChanged;
            if (index < 0)
                index = 0;
            if (index > Columns.Count)
                index = Columns.Count;

            var ret = new List<ExportColumn>();

            foreach (var item in columns)
            {
                if (item.TypeExport != ETypeExport.Empty && Columns.Any(c => c.TypeExport == item.TypeExport))
                    continue;

                if (index >= Columns.Count)
                {
                    Columns.Add(item);
                }
                else
                {
                    Columns.Insert(index, item);
                }
                ret.Add(item);
                ++index;
            }
            Columns.CollectionChanged += Columns_CollectionChanged;
            // The handler ignores its arguments, so this call raises a single AvailableColumns
            // notice for the whole batch.
            Columns_CollectionChanged(null, null);

            return ret.ToArray();
        }

        public void RemoveColumns(ExportColumn[] columns)
        {
            // Null or empty input returns before the handler is detached, so no notice is raised.
            if (columns == null || !columns.Any())
                return;
            Columns.CollectionChanged -= Columns_CollectionChanged;
            foreach (var item in columns)
            {
                if (Columns.Contains(item))
                    Columns.Remove(item);
            }
            Columns.CollectionChanged += Columns_CollectionChanged;
            Columns_CollectionChanged(null, null);
        }

        private void Columns_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => AvailableColumns);
        }

        /// <summary>
        /// Each read builds a new command. It adds the selected available items in selection order,
        /// Empty placeholders included; since AvailableColumns builds fresh objects, these are new
        /// instances.
        /// </summary>
        public ICommand AddCommand
        {
            get
            {
                return new BaseCommand(() =>
                    {
                        if (AvailableSelected.Count > 0)
                        {
                            Columns.CollectionChanged -= Columns_CollectionChanged;
                            foreach (ExportColumn item in AvailableSelected.OfType<ExportColumn>().ToArray())
                            {
                                Columns.Add(item);
                            }
                            Columns.CollectionChanged += Columns_CollectionChanged;
                            Columns_CollectionChanged(null, null);
                        }
                    });
            }
        }

        public ICommand AddAllCommand
        {
            get
            {
                return new BaseCommand(() =>
                    {
                        Columns.CollectionChanged -= Columns_CollectionChanged;
                        // The list is snapshotted before Columns changes, because AvailableColumns
                        // is computed from Columns. Empty is left out so that adding everything
                        // inserts no placeholder.
                        foreach (ExportColumn item in AvailableColumns.ToArray())
                        {
                            if (item.TypeExport != ETypeExport.Empty)
                            {
                                Columns.Add(item);
                            }
                        }
                        Columns.CollectionChanged += Columns_CollectionChanged;
                        Columns_CollectionChanged(null, null);
                    });
            }
        }

        public ICommand RemoveCommand
        {
            get
            {
                return new BaseCommand(() =>
                    {
                        if (ColumnsSelected.Count > 0)
                        {
                            Columns.CollectionChanged -= Columns_CollectionChanged;
                            // The selection is copied first, so the loop does not enumerate a list
                            // that may change as Columns changes.
                            foreach (ExportColumn item in ColumnsSelected.OfType<ExportColumn>().ToArray())
                            {
                                Columns.Remove(item);
                            }
                            Columns.CollectionChanged += Columns_CollectionChanged;
                            Columns_CollectionChanged(null, null);
                        }
                    });
            }
        }

        public ICommand RemoveAllCommand
        {
            get
            {
                return new BaseCommand(() =>
                    {
                        // The handler stays attached here, so Clear's reset event raises the
                        // AvailableColumns notice itself.
                        Columns.Clear();
                    });
            }
        }

        public ICommand ChangeSortingCommand
        {
            get
            {
                // Cycles the clicked column Ascending → Descending → None. Starting from None
                // first clears every column, so turning sorting on for one turns it off for the
                // rest. E.g. with A Descending and B None, clicking B gives A None and B
                // Ascending. On an Empty column, Ascending is dropped.
                return new BaseCommand(x =>
                    {
                        var item = x as ExportColumn;
                        if (item != null)
                        {
                            if (item.TypeSorting != ETypeSorting.None)
                            {
                                item.TypeSorting = item.TypeSorting == ETypeSorting.Ascending ? ETypeSorting.Descending : ETypeSorting.None;
                            }
                            else
                            {
                                Columns.ForEach(c => {
                                    c.TypeSorting = ETypeSorting.None;
                                });
                                item.TypeSorting = ETypeSorting.Ascending;
                            }
                        }
                    });
            }
        }
    }
}
