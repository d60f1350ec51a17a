/*
 * Provides a generic list view model that holds items of type T in an observable collection,
 * tracks which of them are selected, and forwards add, format, remove and status operations to
 * delegates supplied by its creator. The selection is an IList owned by the view and handed in
 * through SelectedItems. When that list first arrives, and each time ApplyCollection replaces
 * Items, CheckSelected reapplies the remembered positions or falls back to a single item.
 * RemoveCommand works out which items to delete, calls RemoveAction with a window handle, and then
 * selects the item now at the lowest removed position.
 */
using ProductPathInfo;
using BrineLia;
using BrineLia.SimplesWPF;
using System;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Linq.Expressions;

namespace ResourcesManaged.ViewModel
{
    public abstract class FormatBaseVM<T> : BrineLia.Notify, IFormatBaseVM
    {
        public abstract ICommand AddCommand { get; }
        public abstract ICommand FormatCommand { get; }


        public ObservableCollection<T> Items { get; protected set; }
        /// <summary>
        /// Each delegate gets a window handle first; RemoveCommand takes it from a UIElement in the
        /// command parameter, so it is zero when none is passed.
        /// </summary>
        public Func<IntPtr, T[]> AddFunc { get; set; }
        public Action<IntPtr, T> FormatAction { get; set; }
        public Action<IntPtr, T[]> RemoveAction { get; set; }
        public Action<IntPtr, T[]> StatusAction { get; set; }

        /// <summary>
        /// Selected items in tree
        /// </summary>
        public IList SelectedItems
        {
            get { return _selectedItems; }
            set
            {
                if (!ReferenceEquals(_selectedItems, value))
                {
                    // When the view hands in its list for the first time, CheckSelected runs so
                    // the start positions are applied to it; later list swaps do not reapply them.
                    bool bNeedCheck = _selectedItems == null; // init null value at exists
                    if (!ReferenceEquals(_selectedItems, value))
                    {
                        _selectedItems = value;
                        OnPropertyChanged(() => SelectedItems);
                    }

                    if (bNeedCheck)
                        CheckSelected();
                }
            }
        }
        IList _selectedItems;


        public bool IsSelectedAny
        {
            get { return _isSelectedAny; }
            set
            {
                if (_isSelectedAny != value)
                {
                    _isSelectedAny = value;
                    OnPropertyChanged(() => IsSelectedAny);
                }
            }
        }


        public bool IsSelectedAll
        {
            get { return _isSelectedAll; }
            set
            {
                if (_isSelectedAll != value)
                {
                    _isSelectedAll = value;
                    OnPropertyChanged(() => IsSelectedAll);
                }
            }
        }


        public int SelectedCount
        {
            get { return _selectedCount; }
            set
            {
                if (_selectedCount != value)
                {
                    _selectedCount = value;
                    OnPropertyChanged(() => SelectedCount);
                }
            }
        }


        public object SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                if (_selectedItem != value)
                {
                    _selectedItem = value;
                    OnPropertyChanged(() => SelectedItem);
                }
            }
        }


        /// <summary>
        /// Built in the constructor; this class never invokes it itself, so the command flags
        /// change only when it is called from outside.
        /// </summary>
        public Action ActionSelectedChanged { get; protected set; }


        /// <summary>
        /// Show command for delete
        /// </summary>
        public bool IsSelectedAnyRemovable
        {
            get { return _isSelectedAnyRemovable; }
            set
            {
                if (_isSelectedAnyRemovable != value)
                {
                    _isSelectedAnyRemovable = value;
                    OnPropertyChanged(() => IsSelectedAnyRemovable);
                }
            }
        }


        public bool IsSelectedFormat
        {
            get { return _isSelectedFormat; }
            set
            {
                if (_isSelectedFormat != value)
                {
                    _isSelectedFormat = value;
                    OnPropertyChanged(() => IsSelectedFormat);
                }
            }
        }



        public bool IsSelectedStatus
        {
            get { return _isSelectedStatus; }
            set
            {
                if (_isSelectedStatus != value)
                {
                    _isSelectedStatus = value;
                    OnPropertyChanged(() => IsSelectedStatus);
                }
            }
        }



        /// <summary>
        /// Each selected item maps to its position in Items, or -1 when it is no longer there; with
        /// no selection list the result is empty. The sequence is evaluated lazily on enumeration.
        /// </summary>
        public System.Collections.Generic.IEnumerable<int> SelectedIndexes
        {
            get
            {
                return ((SelectedItems == null) ? new int[0] : SelectedItems.Cast<T>().Select((T s) => Items.IndexOf(s)));
            }
        }

        /// <summary>
        /// SelectedItem compares by reference, so starting from a boxed zero rather than null lets
        /// the first assignment of null still raise PropertyChanged.
        /// </summary>
        private object _selectedItem = 0; // initialized by zero for set SelectedItem to null

        private bool _isSelectedAny = false;
        private bool _isSelectedAll = false;
        int _selectedCount = 0;
        protected bool _isSelectedAnyRemovable = false;
        protected bool _isSelectedFormat = false;
        protected bool _isSelectedStatus = false;
        /// <summary>
        /// Positions selected whenever CheckSelected runs; seeded by the constructor and refreshed
        /// from the live selection by ApplyCollection.
        /// </summary>
        int[] _startSelectedIndexes = new int[0];


        public FormatBaseVM(Func<IntPtr, T[]> addFunc,
                            Action<IntPtr, T> formatAction,
                            Action<IntPtr, T[]> removeAction,
                            Action<IntPtr, T[]> statusAction,
                            T[] items,
                            int[] startSelectedIndexes
                            )
        {
            // Remove and status need at least one selected item, format exactly one; with two
            // selected, IsSelectedFormat is false while the other two are true.
            ActionSelectedChanged = () =>
            {
                OnPropertyChanged(() => SelectedItems);

                IsSelectedAnyRemovable = (SelectedItems != null && SelectedItems.Count > 0);
                IsSelectedFormat = (SelectedItems != null && SelectedItems.Count == 1);
                IsSelectedStatus = (SelectedItems != null && SelectedItems.Count > 0);
            };



            // Stored before ApplyCollection reads them through CheckSelected; SelectedItems is
            // still null here, so nothing is selected until the view supplies its list.
            _startSelectedIndexes = startSelectedIndexes;

            AddFunc = addFunc;
            FormatAction = formatAction;
            RemoveAction = removeAction;
            StatusAction = statusAction;
            ApplyCollection(items);
        }


        /// <summary>
        /// Adds every item not yet selected and keeps the existing entries; does nothing until the
        /// view has supplied SelectedItems.
        /// </summary>
        public void SelectAll()
        {
            if (SelectedItems != null)
            {
                T[] oldSelectedItems = SelectedItems.OfType<T>().ToArray<T>();
                foreach (T item in Items)
                    if (!oldSelectedItems.Contains<T>(item))
                        SelectedItems.Add(item);
            }
        }


        /// <summary>
        /// Проверить введеную ширину:
        /// 1. значение не должно равно Double.NaN
        /// 2. значение не должно равно double.PositiveInfinity || double.NegativeInfinity
        /// 3. значение не должно быть меньше, чем минимальное
        /// </summary>
        /// <param name="newValue">Новое значение</param>
        /// <returns>Возвращаемое значение</returns>
        protected double CheckWidth(double newValue, double minValue = 1.0)
        {
            // Only a finite value below the minimum is raised to it; NaN and both infinities come
            // back unchanged. Example: 0.5 with the default minimum gives 1.0, 3.0 gives 3.0.
            if (!Double.IsNaN(newValue) &&
                !double.IsInfinity(newValue) &&
                newValue < minValue)
                newValue = minValue;

            return newValue;
        }


        /// <summary>
        /// Применяет коллекцию к данным
        /// </summary>
        /// <param name="items">Коллекция</param>
        public void ApplyCollection(T[] items)
        {
            // The current positions are captured before Items is replaced, so the same positions,
            // not the same objects, are selected in the new collection.
            if (SelectedItems != null && SelectedItems.Count > 0)
            {
                _startSelectedIndexes = this.SelectedIndexes.ToArray();
            }

            // A null array gives an empty collection; a new collection is built, so bindings see
            // one Items change.
            ObservableCollection<T> newItems = new ObservableCollection<T>();
            if (items != null)
                foreach (var item in items)
                    newItems.Add(item);

            Items = newItems;

            OnPropertyChanged(() => Items);

            CheckSelected();
        }


        /// <summary>
        /// Отвечает за проверку выделения после смены выборки
        /// </summary>
        protected void CheckSelected()
        {
            if (SelectedItems == null)
                return;

            // The lowest remembered position is kept before filtering so it can serve as the
            // fallback when every remembered position falls outside the new collection.
            int minSelection = 0;
            if (_startSelectedIndexes != null && _startSelectedIndexes.Any())
            {
                minSelection = _startSelectedIndexes.Min();
            }

            if (Items.Count == 0)
            {
                _startSelectedIndexes = new int[0];
            }
            else
            {
                // Positions outside 0..Count-1 are dropped. Example: positions {5, 7} with three
                // items leave none, minSelection 5 is clamped to 2, and Items[2] alone is
                // selected. With no remembered positions the first item is chosen.
                _startSelectedIndexes = (_startSelectedIndexes ?? new int[0]).Where(i => i >= 0 && i < Items.Count).ToArray();
            }

            if (Items.Count > 0)
            {
                if (!_startSelectedIndexes.Any())
                {
                    if (Items.Count <= minSelection)
                        minSelection = Items.Count - 1;
                    _startSelectedIndexes = new int[1] { minSelection };
                }

                // The selection is rebuilt only when there are items; with an empty collection the
                // old selection list is left as is.
                SelectedItems.Clear();
                foreach (int index in _startSelectedIndexes)
                    SelectedItems.Add(Items[index]);
            }
        }


        /// <summary>
        /// Selects the run between two positions in either order, both inclusive; from 4 to 1
        /// selects items 1 through 4. If either bound is out of range the selection is left
        /// unchanged.
        /// </summary>
        protected void CheckSelected(int from, int to)
        {
            if (from >= 0 && from < Items.Count &&
                to >= 0 && to < Items.Count)
            {
                int minB = Math.Min(from, to);
                int maxB = Math.Max(from, to);

                SelectedItems.Clear();
                for (int i = minB; i <= maxB; i++)
                    SelectedItems.Add(Items[i]);
            }
        }



        /// <summary>
        /// The parameter must be an object array, otherwise nothing happens; a new command object
        /// is built on each read.
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                return new BaseCommand(
                    (x) =>
                        {
                            if (RemoveAction != null)
                            {
                                object[] arguments = x as object[];
                                if (arguments != null)
                                {
                                    #region Get Object's
                                    IntPtr intPtr = IntPtr.Zero;
                                    // SingleOrDefault throws when more than one element matches,
                                    // so at most one UIElement, one T and one IList may be passed.
                                    UIElement element = (arguments.SingleOrDefault(el => el is UIElement) as UIElement);
                                    if (element != null)
                                        UIHelper.GetHwndFromUI(element, out intPtr);

                                    T[] selectedItems = null;

                                    // Get argument
                                    if (arguments.Any(el => el is T))
                                    {
                                        // An explicit item takes precedence over an explicit list,
                                        // and either one over the current selection.
                                        T item = (T)arguments.SingleOrDefault(el => el is T);
                                        selectedItems = new T[1] { item };
                                    }
                                    else if (arguments.Any(el => el is IList)) // Если аргумент - список
                                    {
                                        IList list = arguments.SingleOrDefault(el => el is IList) as IList;
                                        selectedItems = list.OfType<T>().ToArray();
                                    }
                                    else if (SelectedItems != null && SelectedItems.Count > 0)
                                    {
                                        selectedItems = SelectedItems.OfType<T>().ToArray();
                                    }
                                    #endregion Get Object's

                                    #region Remove
                                    if (selectedItems != null && selectedItems.Any())
                                    {
                                        // The lowest position is taken before RemoveAction runs,
                                        // since the removed items may no longer be in Items
                                        // afterwards.
                                        int minIndex = selectedItems.Min(s => Items.IndexOf(s));
                                        RemoveAction(intPtr, selectedItems);

                                        // If the collection shrank past that position, the last
                                        // item is chosen instead. Example: removing positions 3
                                        // and 4 of five leaves three items, so Items[2] is
                                        // selected; if none remain, minIndex becomes -1 and
                                        // nothing is selected.
                                        if (Items.Count <= minIndex)
                                            minIndex = Items.Count - 1;

                                        if (minIndex >= 0 && SelectedItems != null)
                                        {
                                            SelectedItems.Clear();
                                            SelectedItems.Add(Items[minIndex]);
                                        }
                                    }
                                    #endregion Remove
                                }
                            }
                        },
                        null);
            }
        }
    }
}
