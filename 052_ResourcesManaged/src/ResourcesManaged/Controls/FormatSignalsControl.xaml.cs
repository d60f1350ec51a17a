/*
 * Code-behind for a list of signal items that supports multi-selection, double-click formatting
 * and drag-and-drop reordering within the same list. A left press on an already selected item
 * snapshots the selection so the ListView's own click handling cannot collapse it before a drag
 * starts. SelectionChanged restores that snapshot, and mouse-up collapses the selection to the
 * pressed item only when no drag happened. Moving past the system drag threshold starts a drag
 * carrying the item under the pointer. The drop computes a target index and hands every selected
 * item, in list order, to the view model's DragDrop.
 */
using ResourcesManaged.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ResourcesManaged.Controls
{
    /// <summary>
    /// Interaction logic for FormatSignalsControl.xaml
    /// </summary>
    public partial class FormatSignalsControl : UserControl
    {
        /// <summary>
        /// Null whenever DataContext is not a FormatSignalsVM; the double-click handler checks for
        /// this.
        /// </summary>
        public FormatSignalsVM VMContext { get { return DataContext as FormatSignalsVM; } }

        public FormatSignalsControl()
        {
            InitializeComponent();
            FormatListSelection.Join(this, lstView);
        }

        /// <summary>
        /// The sender is the item itself. The selection is narrowed to it first, and the command
        /// receives an array holding this control and the item's data.
        /// </summary>
        private void List_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (VMContext == null)
                return;

            ListViewItem lvi = sender as ListViewItem;
            if (lvi == null)
                return;

            lstView.UnselectAll();
            lstView.SelectedItems.Add(lvi);

            VMContext.FormatCommand.Execute(new object[] { this, lvi.DataContext });
        }

        #region Drag&Drop

        private bool IsCtrlPressed {
            get { return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl); }
        }

        private bool IsShiftPressed {
            get { return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift); }
        }

        /// <summary>
        /// Drag state shared by the mouse handlers below; it is set on press and read on move,
        /// release, selection change and drop.
        /// </summary>
        private ListViewItem _itemMouseDown;
        private object[] _selectedItemsMouseDown = null;
        private bool _isSelectedModified = false;
        private bool _isDrag = false;

        private Point startPoint = new Point();
        private int startIndex = -1;

        /// <summary>
        /// Modifier clicks skip the tracking, so Ctrl and Shift selection is left to the ListView.
        /// Pressing an unselected item counts as "drag" up front, which makes the mouse-up handler
        /// leave the ListView's own selection alone.
        /// </summary>
        private void List_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _selectedItemsMouseDown = null;
            startPoint = e.GetPosition(null);
            if (!IsCtrlPressed && !IsShiftPressed)
            {
                ListView lst = sender as ListView;
                _itemMouseDown = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
                _isDrag = _itemMouseDown != null && !_itemMouseDown.IsSelected;
                if (_itemMouseDown != null && _itemMouseDown.IsSelected)
                    _selectedItemsMouseDown = lst.SelectedItems.Cast<object>().ToArray();
            }
        }

        /// <summary>
        /// A plain click on an item that was already selected, with no drag, ends with only that
        /// item selected.
        /// </summary>
        private void LstView_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_isDrag && _itemMouseDown != null && !IsCtrlPressed && !IsShiftPressed)
            {
                ListView lv = sender as ListView;
                lv.UnselectAll();
                lv.SelectedItem = _itemMouseDown.Content;
            }
        }

        /// <summary>
        /// UnselectAll and Add raise SelectionChanged again; the _isSelectedModified flag stops
        /// that re-entry from reprocessing the snapshot. The snapshot is cleared after one restore,
        /// so only the selection change that follows the press is undone.
        /// </summary>
        private void LstView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_isSelectedModified)
                return;

            ListView lv = sender as ListView;
            if (_selectedItemsMouseDown != null)
            {
                _isSelectedModified = true;
                lv.UnselectAll();
                foreach (object o in _selectedItemsMouseDown)
                {
                    lv.SelectedItems.Add(o);
                }
                _selectedItemsMouseDown = null;
                _isSelectedModified = false;
            }
        }

        /// <summary>
        /// Returns the start element itself when it is already a T, otherwise its nearest visual
        /// ancestor of type T. It returns null at the root.
        /// </summary>
        static T FindAnchestor<T>(DependencyObject current) where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }

        /// <summary>
        /// startPoint and the current point are both taken relative to the window, so the
        /// difference is the pointer's travel since the press.
        /// </summary>
        private void List_MouseMove(object sender, MouseEventArgs e)
        {
            Point point = e.GetPosition(null);
            Vector diff = startPoint - point;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Get the dragged ListViewItem
                    ListView listView = sender as ListView;
                    ListViewItem _itemMouseMove = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
                    if (_itemMouseMove == null)
                        return;
                    object Item = listView.ItemContainerGenerator.ItemFromContainer(_itemMouseMove);
                    if (Item == null)
                        return;
                    // Remembers the selected index; the drop only reorders when this is at least
                    // 0, that is, when a drag began with something selected.
                    this.startIndex = this.lstView.SelectedIndex;

                    // Create the drag data
                    DataObject dragData = new DataObject("SignalItem", Item);

                    // Initialize the drag & drop operation
                    _isDrag = true;
                    // DoDragDrop blocks until the drop completes or is cancelled.
                    DragDrop.DoDragDrop(_itemMouseMove, dragData, DragDropEffects.Move | DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Refuses drags that carry no SignalItem data or whose source is not this list itself.
        /// </summary>
        private void LstView_DragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent("SignalItem") ||
                sender != e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void LstView_Drop(object sender, DragEventArgs e)
        {
            int droptargetIndex = -1;
            if (e.Data.GetDataPresent("SignalItem") && sender == e.Source)
            {
                ListView listView = sender as ListView;
                ListViewItem _itemMouseDrop = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
                if (_itemMouseDrop != null)
                {
                    // Dropping onto a selected item, which is part of the dragged set, is refused.
                    if (_itemMouseDrop.IsSelected)
                    {
                        e.Effects = DragDropEffects.None;
                        return;
                    }
                }

                bool isCorrectTarget = false;
                if (_itemMouseDrop != null)
                {
                    SignalsItem Item = listView.ItemContainerGenerator.ItemFromContainer(_itemMouseDrop) as SignalsItem;
                    if (Item != null)
                    {
                        droptargetIndex = VMContext.Items.IndexOf(Item);
                        isCorrectTarget = true;
                    }
                }

                // Dropping outside any item goes to index 0 when the pointer is above the dragged
                // item's container, and otherwise to the last index; with 5 items that is index 4.
                if (!isCorrectTarget)
                {
                    var p = e.GetPosition(listView);
                    // Needs a generated container for the dragged item. If it has been virtualized
                    // away, the cast gives null and the drop goes to the last index.
                    var itemMouseDown = (ListViewItem)listView.ItemContainerGenerator.ContainerFromItem(e.Data.GetData("SignalItem"));
                    if (itemMouseDown != null && p.Y < itemMouseDown.TranslatePoint(new Point(0, 0), listView).Y)
                    {
                        droptargetIndex = 0;
                    }
                    else
                    {
                        droptargetIndex = listView.Items.Count - 1;
                    }
                }
                e.Effects = DragDropEffects.Move;

                if (this.startIndex >= 0)
                {
                    if (droptargetIndex >= 0)
                    {
                        // Selected items are sorted by their current position so the view model
                        // receives them in list order, not in selection order.
                        VMContext.DragDrop(listView.SelectedItems.OfType<SignalsItem>().OrderBy(o => listView.Items.IndexOf(o)).ToArray(), droptargetIndex);
                    }
                }
                this.startIndex = -1;
            }
        }

        private void LstView_KeyDown(object sender, KeyEventArgs e)
        {
            ListView lv = sender as ListView;
            // Ctrl+A raised outside any item clears the selection and is marked handled, so the
            // ListView does not select all.
            if (IsCtrlPressed && e.Key == Key.A)
            {
                ListViewItem lvi = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
                if (lvi == null)
                {
                    lv.UnselectAll();
                    e.Handled = true;
                }
            }
        }
        #endregion
    }
}
