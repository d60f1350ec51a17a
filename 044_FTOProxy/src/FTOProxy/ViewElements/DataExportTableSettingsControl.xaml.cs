/*
 * Code-behind for a WPF control with two lists, available columns and the table's chosen columns,
 * backed by an ExportTable view model. It changes mouse selection so that pressing on an already
 * selected row keeps the multi-selection for dragging, and it narrows the selection to that row
 * only on release if no drag began. A drag carries a data format named after the source list with
 * a per-instance random suffix. Dropping available items on the column list inserts them, dropping
 * column items there reorders them, and dropping column items on the available list removes them.
 * The mouse handlers share state fields that are set on press and read on move, release, selection
 * change and drop.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using FTOProxy.Model.Settings;

namespace FTOProxy.ViewElements
{
	/// <summary>
	/// Interaction logic for DataExportTableSettingsControl.xaml
	/// </summary>
	public partial class DataExportTableSettingsControl : UserControl
	{
		/// <summary>
		/// Set only on a plain left press (no Ctrl or Shift): the row under the pointer, or null.
		/// </summary>
		private ListViewItem _itemMouseDown;
		/// <summary>
		/// Selection captured when a plain press lands on a selected row, so List_SelectionChanged
		/// can restore it after the list collapses it.
		/// </summary>
		private Object[] _selectedItemsMouseDown;
		/// <summary>
		/// True when the press hits an unselected row or a drag has started. Either case stops the
		/// release from narrowing the selection.
		/// </summary>
		private bool _isDrag;
		/// <summary>
		/// Guards against re-entry, because restoring the selection raises SelectionChanged again.
		/// </summary>
		private bool _isSelectedModified;

		#region Private vars
		
		private Point startPoint = new Point();
		private int startIndex = -1;
		/// <summary>
		/// A random suffix from 0 to 9998 usually makes format names differ between instances, so a
		/// drag from another instance is not recognised.
		/// </summary>
		private string DataObject_lViewAvailable = String.Format("lViewAvailable_{0}", _rand.Next(9999));
		private string DataObject_lViewColumns = String.Format("lViewColumns_{0}", _rand.Next(9999));
		#endregion

		#region Properties
		public FTOProxy.Model.Settings.ExportTable VMContext
		{
			get { return DataContext as FTOProxy.Model.Settings.ExportTable; }
		}

		private bool IsCtrlPressed
		{
			get { return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl); }
		}

		private bool IsShiftPressed
		{
			get { return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift); }
		}
		#endregion
		/// <summary>
		/// Static fields are initialised before instance field initialisers run, so the format
		/// names above can use it.
		/// </summary>
		static Random _rand = new Random();
		public DataExportTableSettingsControl()
		{
			InitializeComponent();
			// The table's add and remove commands act on the selections of the two lists.
			DataContextChanged += (s, e) =>
			{
				if (VMContext != null)
				{
					// Passes the live SelectedItems collections, so the view model always sees the
					// current selection.
					VMContext.AvailableSelected = lViewAvailable.SelectedItems;
					VMContext.ColumnsSelected = lViewColumns.SelectedItems;
				}
			};
		}

		#region Private methods

		/// <summary>
		/// Walks up the visual tree from the hit element, including the element itself, and returns
		/// the first T or null.
		/// </summary>
		private static T FindAnchestor<T>(DependencyObject current)
			 where T : DependencyObject
		{
			do
			{
				if (current is T)
				{
					return (T)current;
				}
				current = VisualTreeHelper.GetParent(current);
			} while (current != null);
			return null;
		}

		/// <summary>
		/// Items from the available list are accepted only by the column list. Items from the
		/// column list are accepted by either list.
		/// </summary>
		private bool GetAvailableDrop(Object sender, IDataObject data)
		{
			return (data.GetDataPresent(DataObject_lViewAvailable)
				&& (sender == lViewColumns)) ||
				data.GetDataPresent(DataObject_lViewColumns);
		}

		private Object GetDataDrop(IDataObject data)
		{
			if (data.GetDataPresent(DataObject_lViewAvailable))
				return data.GetData(DataObject_lViewAvailable);
			if (data.GetDataPresent(DataObject_lViewColumns))
				return data.GetData(DataObject_lViewColumns);
			return null;
		}
		#endregion

		#region Events handlers

		private void List_PreviewMouseLeftButtonDown(Object sender, MouseButtonEventArgs e)
		{
			_selectedItemsMouseDown = null;
			// Taken relative to the window root, the same reference List_MouseMove uses to measure
			// the drag distance.
			startPoint = e.GetPosition(null);

			if (!IsCtrlPressed && !IsShiftPressed)
			{
				var list = (sender as ListView);

				_itemMouseDown = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);

				_isDrag = _itemMouseDown != null && !_itemMouseDown.IsSelected;

				if (_itemMouseDown != null && _itemMouseDown.IsSelected)
				{
					_selectedItemsMouseDown = list.SelectedItems.Cast<Object>().ToArray();
				}
			}
		}

		private void List_PreviewMouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
		{
			if (!_isDrag && _itemMouseDown != null && !IsCtrlPressed && !IsShiftPressed)
			{
				var list = (sender as ListView);

				list.UnselectAll();
				// A click on a selected row with no drag narrows the selection to that row's data
				// item on release.
				list.SelectedItem = _itemMouseDown.Content;
			}
		}

		private void List_SelectionChanged(Object sender, SelectionChangedEventArgs e)
		{
			if (_isSelectedModified)
				return;

			var list = (sender as ListView);

			// Puts back the selection that the press on a selected row cleared, so all of those
			// rows can be dragged.
			if (_selectedItemsMouseDown != null)
			{
				_isSelectedModified = true;

				list.UnselectAll();

				foreach (Object item in _selectedItemsMouseDown)
				{
					list.SelectedItems.Add(item);
				}

				_selectedItemsMouseDown = null;
				_isSelectedModified = false;
			}
		}

		private void List_MouseMove(Object sender, MouseEventArgs e)
		{
			Point mousePos = e.GetPosition(null);
			Vector diff = startPoint - mousePos;

			if (e.LeftButton == MouseButtonState.Pressed)
			{
				// A drag starts once the movement exceeds the system minimum on either axis. For
				// example, if the minimum is 4, a 5-pixel horizontal move starts it.
				if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance
					|| Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
				{
					var list = (sender as ListView);
					ListViewItem item = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);
					if (item == null)
						return;

					// Only the row under the pointer goes into the data object. The drop handler
					// works from the current SelectedItems instead.
					Object obj = list.ItemContainerGenerator.ItemFromContainer(item);
					if (obj == null)
						return;

					startIndex = list.SelectedIndex;

					var data = new DataObject(
						sender == lViewAvailable ? DataObject_lViewAvailable : DataObject_lViewColumns,
						obj);

					_isDrag = true;
					// DoDragDrop blocks until the drop finishes or is cancelled.
					DragDrop.DoDragDrop(item, data, DragDropEffects.Copy | DragDropEffects.Move);
				}
			}
		}

		private void List_DragEnter(Object sender, DragEventArgs e)
		{
			// Also refuses the drag when the routed Source is not this list.
			if (!GetAvailableDrop(sender, e.Data) || e.Source != sender)
			{
				e.Effects = DragDropEffects.None;
				e.Handled = true;
			}
		}

		private void List_Drop(Object sender, DragEventArgs e)
		{
			// -1 means no insertion position has been found.
			int index = -1;
			if (GetAvailableDrop(sender, e.Data))
			{
				if (sender == lViewColumns)
				{
					var list = (sender as ListView);
					ListViewItem item = FindAnchestor<ListViewItem>((DependencyObject)e.OriginalSource);

					bool isFind = false;

					if (item != null)
					{
						ExportColumn column = list.ItemContainerGenerator.ItemFromContainer(item) as ExportColumn;
						if (column != null)
						{
							index = VMContext.Columns.IndexOf(column);
							isFind = true;
						}
					}

					// With no row under the pointer, a drop above the first row gives 0 and any
					// other drop appends. Example: with 5 items, a drop below the last row gives
					// 5. An empty list gives 0.
					if (!isFind)
					{
						if (list.Items.Count > 0)
						{
							Point point = e.GetPosition(list);
							ListViewItem firstItem = list.ItemContainerGenerator.ContainerFromIndex(0) as ListViewItem;

							// TranslatePoint gives the first row's top edge in list coordinates
							// for the comparison with the drop point.
							if (firstItem != null && point.Y < firstItem.TranslatePoint(new Point(0, 0), list).Y)
							{
								index = 0;
							}
							else
							{
								index = list.Items.Count;
							}
						}
						else
						{
							index = 0;
						}
					}

					e.Effects = DragDropEffects.Move;
					if (e.Data.GetDataPresent(DataObject_lViewColumns))
					{
						// A drop onto one of the selected rows being moved does nothing.
						if (item != null && item.IsSelected)
						{
							e.Effects = DragDropEffects.None;
							return;
						}

						if (startIndex >= 0 && index >= 0)
						{
							// Moves the selected columns in list order to the target index.
							VMContext.DragDrop(
								list.SelectedItems.OfType<ExportColumn>().OrderBy(o => list.Items.IndexOf(o)).ToArray(),
								index);
						}

						// Cleared after each drop from the column list onto itself.
						startIndex = -1;
						return;
					}

					if (lViewAvailable.SelectedItems.Count > 0 && index >= 0)
					{
						// Inserts the selected available items in list order. The returned columns
						// then become the column list's selection.
						ExportColumn[] oldColumns = VMContext.InsertColumns(
							index,
							lViewAvailable.SelectedItems.OfType<ExportColumn>().OrderBy(o => lViewAvailable.Items.IndexOf(o)).ToArray());

						lViewColumns.SelectedItems.Clear();
						foreach (ExportColumn col in oldColumns)
						{
							lViewColumns.SelectedItems.Add(col);
						}

						return;
					}
				}
				else
				{
					// Column items dropped on the available list are removed from the table.
					VMContext.RemoveColumns(
						lViewColumns.SelectedItems.OfType<ExportColumn>().ToArray());
				}
			}
		}
		#endregion
	}
}
