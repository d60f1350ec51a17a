/*
 * Drives a list of DrawingsItem rows on top of FormatBaseVM<DrawingsItem>, adding six column
 * widths and commands that format one item, switch the status or lock flag of a set of items, sort
 * the list and select all rows. The commands change nothing themselves; each works out its target
 * items from the command parameter or from SelectedItems and hands them to a callback given to the
 * constructor. Commands fed an object array also look for a UIElement in it and turn it into a
 * window handle with UIHelper.GetHwndFromUI, leaving IntPtr.Zero when there is none. Every command
 * getter except AddCommand builds a new BaseCommand on each read.
 */
namespace ResourcesManaged.ViewModel
{
    using BrineLia;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public class FormatDrawingsVM : FormatBaseVM<DrawingsItem>
    {
        /// <summary>
        /// Widths start as NaN, which WPF treats as automatic sizing, until a setter stores a
        /// value.
        /// </summary>
        private double _statusWidth = double.NaN;
        private double _numberWidth = double.NaN;
        private double _nameWidth = double.NaN;
        private double _subChartWidth = double.NaN;
        private double _baseDataWidth = double.NaN;
        private double _lockedWidth = double.NaN;

        /// <summary>
        /// The base call takes removeAction before statusAction, the reverse of this constructor's
        /// parameter order, and gets null as its first argument. The sort and lock callbacks are
        /// not passed to the base, so they are kept here.
        /// </summary>
        public FormatDrawingsVM(
            Action<IntPtr, DrawingsItem> formatAction,
            Action<IntPtr, DrawingsItem[]> statusAction,
            Action<DrawingsItem[]> lockedAction,
            Action<IntPtr, DrawingsItem[]> removeAction,
            Func<int, DrawingsItem[]> sortAction,
            DrawingsItem[] items,
            int[] startSelectedIndexes)
            // конструктор
            : base(null, formatAction, removeAction, statusAction, items, startSelectedIndexes)
        {
            SortAction = sortAction;
            LockedAction = lockedAction;
        }

        /// <summary>
        /// Maps a sort mode to the item array that SortCommand applies to the list.
        /// </summary>
        public Func<int, DrawingsItem[]> SortAction { get; set; }
        public Action<DrawingsItem[]> LockedAction { get; set; }

        public double StatusWidth
        {
            get { return _statusWidth; }
            set
            {
                // Every width setter passes the value through CheckWidth, with 30 for the status
                // and lock columns and 50 for the others, and raises the change notification even
                // when the stored width is unchanged.
                _statusWidth = CheckWidth(value, 30);
                OnPropertyChanged(() => StatusWidth);
            }
        }

        public double NumberWidth
        {
            get { return _numberWidth; }
            set
            {
                _numberWidth = CheckWidth(value, 50);
                OnPropertyChanged(() => NumberWidth);
            }
        }

        public double NameWidth
        {
            get { return _nameWidth; }
            set
            {
                _nameWidth = CheckWidth(value, 50);
                OnPropertyChanged(() => NameWidth);
            }
        }

        public double SubChartWidth
        {
            get { return _subChartWidth; }
            set
            {
                _subChartWidth = CheckWidth(value, 50);
                OnPropertyChanged(() => SubChartWidth);
            }
        }

        public double BaseDataWidth
        {
            get { return _baseDataWidth; }
            set
            {
                _baseDataWidth = CheckWidth(value, 50);
                OnPropertyChanged(() => BaseDataWidth);
            }
        }

        public double LockedWidth
        {
            get { return _lockedWidth; }
            set
            {
                _lockedWidth = CheckWidth(value, 30);
                OnPropertyChanged(() => LockedWidth);
            }
        }

        // не используется
        public override System.Windows.Input.ICommand AddCommand
        {
            get { return null; }
        }

        public override System.Windows.Input.ICommand FormatCommand
        {
            get
            {
                // Expects an object array holding at most one UIElement and at most one
                // DrawingsItem, since SingleOrDefault throws when two match; any other parameter
                // does nothing.
                return new BaseCommand(
                    x =>
                    {
                        object[] args = x as object[];
                        if (args != null)
                        {
                            IntPtr handle = IntPtr.Zero;
                            UIElement ui = args.SingleOrDefault(el => el is UIElement) as UIElement;
                            if (ui != null)
                            {
                                UIHelper.GetHwndFromUI(ui, out handle);
                            }

                            DrawingsItem item = args.SingleOrDefault(el => el is DrawingsItem) as DrawingsItem;
                            // With no item in the array, the first selected item is formatted
                            // instead; with neither, nothing happens.
                            if (item == null && SelectedItems != null && SelectedItems.Count > 0)
                            {
                                item = SelectedItems[0] as DrawingsItem;
                            }

                            if (item != null && FormatAction != null)
                            {
                                FormatAction(handle, item);
                            }
                        }
                    }
                    );
            }
        }

        public ICommand StatusCommand
        {
            get
            {
                // Switches the status flag of a set of items found from an object array that may
                // hold a bool target state, a UIElement for the window handle, and either a
                // clicked DrawingsItem or an IList of items.
                return new BaseCommand(
                    x =>
                    {
                        if (StatusAction != null)
                        {
                            object[] args = x as object[];
                            if (args != null)
                            {
                                bool? isOn = null;

                                if (args.Any(el => el is bool))
                                {
                                    // When several bools are present, the first one wins.
                                    isOn = (bool)args.First(el => el is bool);
                                }

                                IntPtr handle = IntPtr.Zero;
                                UIElement ui = args.SingleOrDefault(el => el is UIElement) as UIElement;
                                if (ui != null)
                                {
                                    UIHelper.GetHwndFromUI(ui, out handle);
                                }

                                DrawingsItem[] item = null;

                                if (args.Any(el => el is DrawingsItem))
                                {
                                    DrawingsItem oneItem = args.SingleOrDefault(el => el is DrawingsItem) as DrawingsItem;
                                    oneItem.Status = oneItem.Status;
                                    // A clicked item acts on every selected item with the same
                                    // status, so one click switches a whole group. Example: with
                                    // A(on), B(on) and C(off) selected, clicking A gives [A, B].
                                    item = SelectedItems != null && SelectedItems.Count > 0 ? SelectedItems.Cast<DrawingsItem>().Where(el => el.Status == oneItem.Status).ToArray() : new DrawingsItem[] { oneItem };
                                    // If the clicked item is not in the selection, only that item
                                    // is used; clicking an unselected D gives [D].
                                    if (!item.Contains(oneItem))
                                    {
                                        item = new DrawingsItem[] { oneItem };
                                    }
                                }
                                else if (args.Any(el => el is IList))
                                {
                                    // The list is used only when no DrawingsItem is in the array;
                                    // with neither, the current selection is used.
                                    IList list = args.SingleOrDefault(el => el is IList) as IList;
                                    item = list.OfType<DrawingsItem>().ToArray();
                                }
                                else if (SelectedItems != null)
                                {
                                    item = SelectedItems.OfType<DrawingsItem>().ToArray();
                                }

                                // Example: a false target on [A(on), B(on)] keeps both, while a
                                // true target keeps none, so nothing is sent.
                                if (isOn.HasValue && item != null)
                                {
                                    // подмениваем 0 на 1, 1 на 0.
                                    item = item.Where(i => i.Status != isOn.Value).ToArray();
                                }

                                // StatusAction is skipped for a null or empty set.
                                if (item != null && item.Any())
                                {
                                    StatusAction(handle, item);
                                }
                            }

                        }

                    }
                    );
            }
        }

        public ICommand OnStatusCommand
        {
            get
            {
                // Turns on every item in the array's IList whose status is off; unlike
                // StatusCommand, it calls StatusAction even when that set is empty.
                return new BaseCommand(
                    x =>
                    {
                        if (StatusAction != null)
                        {
                            object[] args = x as object[];
                            if (args != null)
                            {
                                IntPtr handle = IntPtr.Zero;
                                UIElement ui = args.SingleOrDefault(el => el is UIElement) as UIElement;
                                if (ui != null)
                                {
                                    UIHelper.GetHwndFromUI(ui, out handle);
                                }

                                if (args.Any(el => el is IList))
                                {
                                    IList list = args.SingleOrDefault(el => el is IList) as IList;
                                    StatusAction(handle, list.OfType<DrawingsItem>().Where(el => !el.Status).ToArray());
                                }
                            }
                        }
                    }
                    );
            }
        }

        public ICommand OffStatusCommand
        {
            get
            {
                // Mirror of OnStatusCommand: sends the items of the IList whose status is on.
                return new BaseCommand(
                    x =>
                    {
                        if (StatusAction != null)
                        {
                            object[] args = x as object[];
                            if (args != null)
                            {
                                IntPtr handle = IntPtr.Zero;
                                UIElement ui = args.SingleOrDefault(el => el is UIElement) as UIElement;
                                if (ui != null)
                                {
                                    UIHelper.GetHwndFromUI(ui, out handle);
                                }

                                if (args.Any(el => el is IList))
                                {
                                    IList list = args.SingleOrDefault(el => el is IList) as IList;
                                    StatusAction(handle, list.OfType<DrawingsItem>().Where(el => el.Status).ToArray());
                                }
                            }
                        }
                    }
                    );
            }
        }

        public ICommand LockedCommand
        {
            get
            {
                // Follows the same selection rules as StatusCommand, but the parameter is the
                // value itself rather than an array, and LockedAction gets no window handle.
                return new BaseCommand(
                    x =>
                    {
                        if (LockedAction != null)
                        {
                            DrawingsItem[] item = null;

                            if (x is DrawingsItem)
                            {
                                DrawingsItem oneItem = x as DrawingsItem;
                                // Clicking an item acts on all selected items with the same lock
                                // state, or on just that item when it is not selected.
                                item = SelectedItems != null && SelectedItems.Count > 0 ? SelectedItems.Cast<DrawingsItem>().Where(el => el.Locked == oneItem.Locked).ToArray() : new DrawingsItem[] { oneItem };
                                if (!item.Contains(oneItem))
                                {
                                    item = new DrawingsItem[] { oneItem };
                                }
                            }
                            else if (x is IList)
                            {
                                IList list = x as IList;
                                item = list.OfType<DrawingsItem>().ToArray();
                            }
                            else if (SelectedItems != null)
                            {
                                item = SelectedItems.OfType<DrawingsItem>().ToArray();
                            }

                            bool? isOn = null;
                            // A bool parameter cannot also be an item or a list, so the target
                            // state only ever filters the current selection. Example: x = true
                            // with A(locked) and B(unlocked) selected gives [A, B], and then only
                            // B is sent.
                            if (x is bool)
                            {
                                isOn = (bool)x;
                            }

                            if (isOn.HasValue && item != null)
                            {
                                // подмениваем 0 на 1, 1 на 0.
                                item = item.Where(i => i.Locked != isOn.Value).ToArray();
                            }

                            // Nothing is sent when no item remains.
                            if (item != null && item.Any())
                            {
                                LockedAction(item);
                            }
                        }
                    }
                    );
            }
        }

        public ICommand LockCommand
        {
            get
            {
                // Locks every unlocked item in the IList parameter; the array passed on can be
                // empty.
                return new BaseCommand(
                    x =>
                    {
                        if (LockedAction != null && x is IList)
                        {
                            IList list = x as IList;
                            LockedAction(list.OfType<DrawingsItem>().Where(el => !el.Locked).ToArray());
                        }
                    }
                    );
            }
        }

        public ICommand UnLockCommand
        {
            get
            {
                // Unlocks every locked item in the IList parameter; the array passed on can be
                // empty.
                return new BaseCommand(
                    x =>
                    {
                        if (LockedAction != null && x is IList)
                        {
                            IList list = x as IList;
                            LockedAction(list.OfType<DrawingsItem>().Where(el => el.Locked).ToArray());
                        }
                    }
                    );
            }
        }

        public ICommand SortCommand
        {
            get
            {
                return new BaseCommand(
                    x =>
                    {
                        int mode = 0;
                        // The parameter's text must parse as an int, so "2" gives mode 2, and the
                        // items SortAction returns for that mode replace the list through
                        // ApplyCollection. Null or non-numeric parameters do nothing.
                        if (x != null && SortAction != null && Int32.TryParse(x.ToString(), out mode))
                        {
                            ApplyCollection(SortAction(mode));
                        }
                    }
                    );
            }
        }

        public ICommand SelectCommand
        {
            get
            {
                return new BaseCommand(
                    x =>
                    {
                        // The parameter must be the ListView itself; selection changes in the
                        // view, and SelectedItems is not set here.
                        ListView view = x as ListView;
                        if (view != null)
                        {
                            view.SelectAll();
                        }
                    }
                    );
            }
        }
    }
}
