/*
 * Holds the row model and view model for an ordered list of signals. SignalsItem is one row, and
 * its properties raise change notifications. FormatSignalsVM extends FormatBaseVM<SignalsItem> and
 * receives from its host the delegates that do the real work: add, format, script, status, remove
 * and sort. Most commands take an object array as their parameter. From it they pull a UI element,
 * converted to a window handle through UIHelper, and the target rows, then pass both to a
 * delegate. Reordering copies Items into a new collection, moves the rows, reports the new order
 * to SortAction and then replaces Items. Every selection change recomputes the flags that enable
 * the remove, format and status actions.
 */
using ProductPathInfo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

using BrineLia;

namespace ResourcesManaged.ViewModel
{
    /// <summary>
    /// Every setter raises a change notification even when the value is unchanged, so each
    /// assignment refreshes bindings.
    /// </summary>
    public class SignalsItem : Notify
    {
        private String _name;
        public String Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
                OnPropertyChanged(() => this.Name);
            }
        }
        private String _inputStrings;
        public String InputStrings
        {
            get
            {
                return this._inputStrings;
            }
            set
            {
                this._inputStrings = value;
                OnPropertyChanged(() => this.InputStrings);
            }
        }
        private Boolean _status;
        public Boolean Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
                OnPropertyChanged(() => this.Status);
            }
        }
        private Boolean _iOG;
        public Boolean IOG
        {
            get
            {
                return this._iOG;
            }
            set
            {
                this._iOG = value;
                OnPropertyChanged(() => this.IOG);
            }
        }
        private Boolean _isError;
        public Boolean IsError
        {
            get
            {
                return this._isError;
            }
            set
            {
                this._isError = value;
                OnPropertyChanged(() => this.IsError);
            }
        }
        private String _error;
        public String Error
        {
            get
            {
                return this._error;
            }
            set
            {
                this._error = value;
                OnPropertyChanged(() => this.Error);
            }
        }

        /// <summary>
        /// Writes the backing fields directly, so construction raises no notifications. IOG is not
        /// a parameter and starts false.
        /// </summary>
        public SignalsItem(String name, String inputStrings, Boolean status, Boolean isError, String error)
        {
            this._name = name;
            this._inputStrings = inputStrings;
            this._status = status;
            this._isError = isError;
            this._error = error;
        }

        /// <summary>
        /// Goes through the setters, so each of the five values raises its own notification. IOG
        /// keeps its current value.
        /// </summary>
        public void ApplyData(String name, String inputStrings, Boolean status, Boolean isError, String error)
        {
            this.Name = name;
            this.InputStrings = inputStrings;
            this.Status = status;
            this.IsError = isError;
            this.Error = error;
        }

        /// <summary>
        /// Shows only Name and Status; for example, a row named "X" that is on gives "Name: X,
        /// Status: True".
        /// </summary>
        public override string ToString()
        {
            return String.Format("Name: {0}, Status: {1}", this.Name, this.Status);
        }
    }

    /// <summary>
    /// The bound list's view model. The host supplies the behaviour as delegates, and this class
    /// decides which rows each command targets.
    /// </summary>
    public class FormatSignalsVM : FormatBaseVM<SignalsItem>
    {
        /// <summary>
        /// Backing fields for IsSelectedFirst and IsSelectedLast. Unlike the row properties, their
        /// setters notify only when the value actually changes.
        /// </summary>
        private Boolean _isSelectedFirst;
        private Boolean _isSelectedLast;

        /// <summary>
        /// Kept here because the base constructor does not take them. ScriptCommand calls
        /// ScriptAction, and DragDrop calls SortAction after each reorder.
        /// </summary>
        public Action<IntPtr, SignalsItem[]> ScriptAction { get; set; }
        public Action<SignalsItem[]> SortAction { get; set; }

        /// <summary>
        /// NaN is WPF's value for an automatic width. Each width setter passes the new value
        /// through the base's CheckWidth with a per-column figure before notifying: 50 for the name
        /// and input-strings columns, 30 for status.
        /// </summary>
        private Double _nameWidth = Double.NaN;
        public Double NameWidth
        {
            get
            {
                return this._nameWidth;
            }
            set
            {
                this._nameWidth = CheckWidth(value, 50d);
                this.OnPropertyChanged(() => this.NameWidth);
            }
        }
        private Double _inputStringsWidth = Double.NaN;
        public Double InputStringsWidth
        {
            get
            {
                return this._inputStringsWidth;
            }
            set
            {
                this._inputStringsWidth = CheckWidth(value, 50d);
                this.OnPropertyChanged(() => this.InputStringsWidth);
            }
        }
        private Double _statusWidth = Double.NaN;
        public Double StatusWidth
        {
            get
            {
                return this._statusWidth;
            }
            set
            {
                this._statusWidth = CheckWidth(value, 30d);
                this.OnPropertyChanged(() => this.StatusWidth);
            }
        }

        public Boolean IsSelectedFirst
        {
            get
            {
                return this._isSelectedFirst;
            }
            set
            {
                if (this._isSelectedFirst != value)
                {
                    this._isSelectedFirst = value;
                    this.OnPropertyChanged(() => this.IsSelectedFirst);
                }
            }
        }
        public Boolean IsSelectedLast
        {
            get
            {
                return this._isSelectedLast;
            }
            set
            {
                if (this._isSelectedLast != value)
                {
                    this._isSelectedLast = value;
                    this.OnPropertyChanged(() => this.IsSelectedLast);
                }
            }
        }

        /// <summary>
        /// The base takes removeAction before statusAction, the reverse of this constructor's
        /// parameter order, so keep the two in step when editing either signature.
        /// </summary>
        public FormatSignalsVM(Func<IntPtr, SignalsItem[]> addFunc,
                                Action<IntPtr, SignalsItem> formatAction,
                                Action<IntPtr, SignalsItem[]> scriptAction,
                                Action<IntPtr, SignalsItem[]> statusAction,
                                Action<IntPtr, SignalsItem[]> removeAction,
                                Action<SignalsItem[]> sortAction,
                                SignalsItem[] items, Int32[] startSelectedIndexes)
            : base(addFunc, formatAction, removeAction, statusAction, items, startSelectedIndexes)
        {
            // Runs on every selection change. Removing needs any selection. Formatting needs
            // exactly one selected row that is not in error. Status needs at least one selected
            // row without an error. For example, two rows selected with one in error gives
            // removable true, format false and status true.
            this.ActionSelectedChanged = () =>
            {
                this.OnPropertyChanged(() => this.SelectedItems);
                this.IsSelectedAnyRemovable = (this.SelectedItems != null) && (this.SelectedItems.Count > 0);
                this.IsSelectedFormat = (this.SelectedItems != null) && (this.SelectedItems.Count == 1) && !((SignalsItem)this.SelectedItems[0]).IsError;
                this.IsSelectedStatus = (this.SelectedItems != null) && (this.SelectedItems.Count > 0) && this.SelectedItems.Cast<SignalsItem>().Any(el => !el.IsError);
            };
            this.ScriptAction = scriptAction;
            this.SortAction = sortAction;
        }

        /// <summary>
        /// Moves the given rows to to_index. A to_index outside 0..Count-1 does nothing, which
        /// makes MoveUp at the top (target -1) and MoveDown at the bottom (target Count) no-ops.
        /// </summary>
        public void DragDrop(SignalsItem[] items, Int32 to_index)
        {
            if ((to_index < 0) || (to_index > (this.Items.Count - 1)))
            {
                return;
            }

            // Works on a copy so the current Items is not altered move by move. Observers see a
            // single replacement of Items at the end.
            var localItems = new ObservableCollection<SignalsItem>();
            for (var i = 0; i < this.Items.Count; i++)
            {
                localItems.Add(this.Items[i]);
            }
            // Moving in reverse keeps the original relative order when moving up: with items A,B
            // and to_index 0, B moves to 0, then A moves to 0, giving A,B. When every item lies
            // above to_index, moving in forward order keeps it instead.
            var down = items.All(el => localItems.IndexOf(el) < to_index);
            for (var n = 0; n < items.Length; n++)
            {
                var i = down ? n : (items.Length - 1 - n);
                // The index is looked up again on each pass because earlier moves shift positions.
                localItems.Move(localItems.IndexOf(items[i]), to_index);
            }
            // The host receives the full new order before Items is replaced. This step is skipped
            // when no SortAction was given.
            if (this.SortAction != null)
            {
                this.SortAction(localItems.ToArray());
            }
            this.Items = localItems;
            this.OnPropertyChanged(() => this.Items);
        }
        public void MoveUp()
        {
            if ((this.SelectedItems != null) && (this.SelectedItems.Count > 0))
            {
                // The target is one row above the topmost selected row; for example, selected rows
                // at 2 and 4 target 1.
                var items = this.SelectedItems.OfType<SignalsItem>().ToArray();
                var to_index = items.Min(el => this.Items.IndexOf(el)) - 1;
                this.DragDrop(items, to_index);
            }
        }
        public void MoveDown()
        {
            if ((this.SelectedItems != null) && (this.SelectedItems.Count > 0))
            {
                var items = this.SelectedItems.OfType<SignalsItem>().ToArray();
                // The target is one row below the bottommost selected row. At the last row this
                // equals Count, which DragDrop ignores.
                var to_index = items.Max(el => this.Items.IndexOf(el)) + 1;
                this.DragDrop(items, to_index);
            }
        }
        /// <summary>
        /// Single-row forms used by the move commands; a null row does nothing.
        /// </summary>
        public void MoveUp(SignalsItem item)
        {
            if (item != null)
            {
                var items = new[] { item };
                var to_index = items.Min(el => this.Items.IndexOf(el)) - 1;
                this.DragDrop(items, to_index);
            }
        }
        public void MoveDown(SignalsItem item)
        {
            if (item != null)
            {
                var items = new[] { item };
                var to_index = items.Max(el => this.Items.IndexOf(el)) + 1;
                this.DragDrop(items, to_index);
            }
        }

        /// <summary>
        /// Each read builds a new BaseCommand. A parameter that is not a SignalsItem reaches MoveUp
        /// as null and is ignored; the same applies to MoveDownCommand.
        /// </summary>
        public ICommand MoveUpCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            this.MoveUp(x as SignalsItem);
                        });
            }
        }
        public ICommand MoveDownCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            this.MoveDown(x as SignalsItem);
                        });
            }
        }

        /// <summary>
        /// The parameter is the UI element whose window handle is passed to AddFunc. The returned
        /// rows go through the base's ApplyCollection. If the count grew, CheckSelected receives
        /// the first and last new indexes; for example, growing from 5 to 7 rows gives 5 and 6.
        /// </summary>
        public override ICommand AddCommand
        {
            get
            {
                return new BaseCommand(
                        (uiEl) =>
                        {
                            IntPtr hWnd = IntPtr.Zero;
                            UIHelper.GetHwndFromUI(uiEl as System.Windows.UIElement, out hWnd);

                            if (this.AddFunc != null)
                            {
                                var oldCount = this.Items.Count;
                                this.ApplyCollection(AddFunc(hWnd));
                                if (this.Items.Count > oldCount)
                                {
                                    this.CheckSelected(oldCount, this.Items.Count - 1);
                                }
                            }
                        });
            }
        }
        /// <summary>
        /// Expects an object array like the one the double-click handler sends: a UI element for
        /// the window handle and, optionally, the row. Without a row, the first selected item is
        /// used. A row in error is never formatted.
        /// </summary>
        public override ICommand FormatCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            var args = x as Object[];
                            if (args != null)
                            {
                                IntPtr hWnd = IntPtr.Zero;
                                // SingleOrDefault throws if the array holds more than one
                                // UIElement, so callers must pass at most one; the same holds for
                                // SignalsItem and IList in the other commands.
                                var ctrl = args.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
                                if (ctrl != null)
                                {
                                    UIHelper.GetHwndFromUI(ctrl, out hWnd);
                                }

                                var item = args.SingleOrDefault(el => el is SignalsItem) as SignalsItem;
                                if ((item == null) && (this.SelectedItems != null) && (this.SelectedItems.Count > 0))
                                {
                                    item = this.SelectedItems[0] as SignalsItem;
                                }

                                if ((item != null) && (this.FormatAction != null) && !item.IsError)
                                {
                                    this.FormatAction(hWnd, item);
                                }
                            }
                        });
            }
        }
        /// <summary>
        /// Targets are chosen in priority order: a row in the parameter array, then an IList in it,
        /// then the current selection.
        /// </summary>
        public ICommand ScriptCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            var args = x as Object[];
                            if (args != null)
                            {
                                SignalsItem[] items = null;

                                IntPtr hWnd = IntPtr.Zero;
                                var ctrl = args.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
                                if (ctrl != null)
                                {
                                    UIHelper.GetHwndFromUI(ctrl, out hWnd);
                                }

                                if (args.Any(el => el is SignalsItem))
                                {
                                    var item = args.SingleOrDefault(el => el is SignalsItem) as SignalsItem;
                                    // A clicked row that belongs to the selection scripts the
                                    // whole selection, while a row outside it is scripted alone.
                                    // For example, with A,B selected, clicking C gives just C.
                                    items = (this.SelectedItems != null) && (this.SelectedItems.Count > 0) ? this.SelectedItems.Cast<SignalsItem>().ToArray() : new[] { item };

                                    if (!items.Contains(item))
                                    {
                                        items = new[] { item };
                                    }
                                }
                                else if (args.Any(el => el is IList))
                                {
                                    var items1 = args.SingleOrDefault(el => el is IList) as IList;
                                    items = items1.OfType<SignalsItem>().ToArray();
                                }
                                else if (this.SelectedItems != null)
                                {
                                    items = this.SelectedItems.OfType<SignalsItem>().ToArray();
                                }

                                // Nothing runs for an empty target set. Rows in error are not
                                // filtered out here, unlike in StatusCommand.
                                if ((items != null) && items.Any())
                                {
                                    this.ScriptAction(hWnd, items);
                                }
                            }
                        });
            }
        }
        /// <summary>
        /// The parameter array may carry a Boolean for the wanted state, a UI element, and a row or
        /// a list. Targets are picked as in ScriptCommand, except that the selection is narrowed to
        /// rows sharing the clicked row's current status.
        /// </summary>
        public ICommand StatusCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            if (this.StatusAction != null)
                            {
                                var args = x as Object[];
                                if (args != null)
                                {
                                    SignalsItem[] items = null;

                                    Boolean? isOn = null;
                                    if (args.Any(el => el is Boolean))
                                    {
                                        // If several Booleans are present, only the first is used.
                                        isOn = (Boolean)args.First(el => el is Boolean);
                                    }

                                    IntPtr hWnd = IntPtr.Zero;
                                    var ctrl = args.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
                                    if (ctrl != null)
                                    {
                                        UIHelper.GetHwndFromUI(ctrl, out hWnd);
                                    }

                                    if (args.Any(el => el is SignalsItem))
                                    {
                                        var item = args.SingleOrDefault(el => el is SignalsItem) as SignalsItem;
                                        // Assigning Status to itself runs its setter, which raises
                                        // a change notification without changing the value.
                                        item.Status = item.Status;

                                        // For example, with A (on), B (off) and C (on) selected,
                                        // clicking A gives A and C, while clicking B gives only B.
                                        items = (this.SelectedItems != null) && (this.SelectedItems.Count > 0) ? this.SelectedItems.Cast<SignalsItem>().Where(el => el.Status == item.Status).ToArray() : new[] { item };

                                        if (!items.Contains(item))
                                        {
                                            items = new[] { item };
                                        }
                                    }
                                    else if (args.Any(el => el is IList))
                                    {
                                        var items1 = args.SingleOrDefault(el => el is IList) as IList;
                                        items = items1.OfType<SignalsItem>().ToArray();
                                    }
                                    else if (this.SelectedItems != null)
                                    {
                                        items = this.SelectedItems.OfType<SignalsItem>().ToArray();
                                    }

                                    // When a wanted state is given, rows already in that state are
                                    // dropped; isOn true keeps only the rows that are off.
                                    if ((isOn != null) && (items != null))
                                    {
                                        items = items.Where(i => i.Status != isOn.Value).ToArray();
                                    }

                                    // Rows in error are removed before the call, and the call is
                                    // skipped when none remain.
                                    if ((items != null) && items.Any(el => !el.IsError))
                                    {
                                        this.StatusAction(hWnd, items.Where(el => !el.IsError).ToArray());
                                    }
                                }
                            }
                        },
                        null);
            }
        }
        /// <summary>
        /// Acts only on an IList in the parameter array and sends the rows that are off and not in
        /// error. No emptiness check is made, so an empty array can reach StatusAction.
        /// </summary>
        public ICommand OnStatusCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            if (this.StatusAction != null)
                            {
                                var args = x as Object[];
                                if (args != null)
                                {
                                    IntPtr hWnd = IntPtr.Zero;
                                    var ctrl = args.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
                                    if (ctrl != null)
                                    {
                                        UIHelper.GetHwndFromUI(ctrl, out hWnd);
                                    }

                                    if (args.Any(el => el is IList))
                                    {
                                        var items = args.SingleOrDefault(el => el is IList) as IList;
                                        this.StatusAction(hWnd, items.OfType<SignalsItem>().Where(el => !el.Status && !el.IsError).ToArray());
                                    }
                                }
                            }
                        });
            }
        }
        /// <summary>
        /// Mirrors OnStatusCommand with the filter inverted, sending the rows that are currently on
        /// and not in error.
        /// </summary>
        public ICommand OffStatusCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            if (this.StatusAction != null)
                            {
                                var args = x as Object[];
                                if (args != null)
                                {
                                    IntPtr hWnd = IntPtr.Zero;
                                    var ctrl = args.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
                                    if (ctrl != null)
                                    {
                                        UIHelper.GetHwndFromUI(ctrl, out hWnd);
                                    }

                                    if (args.Any(el => el is IList))
                                    {
                                        var items = args.SingleOrDefault(el => el is IList) as IList;
                                        this.StatusAction(hWnd, items.OfType<SignalsItem>().Where(el => el.Status && !el.IsError).ToArray());
                                    }
                                }
                            }
                        });
            }
        }
        /// <summary>
        /// Selects every row when the parameter is a ListView; any other parameter does nothing.
        /// </summary>
        public ICommand SelectCommand
        {
            get
            {
                return new BaseCommand(
                        (x) =>
                        {
                            if (x is ListView list)
                            {
                                list.SelectAll();
                            }
                        });
            }
        }
    }
}
