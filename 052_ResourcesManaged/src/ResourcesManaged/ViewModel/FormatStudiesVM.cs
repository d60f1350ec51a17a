/*
 * A view model for a list of studies extends FormatBaseVM<StudiesItem> with script, status, sort
 * and select-all commands and five column widths. Most commands read an object[] CommandParameter
 * holding at most one UIElement, StudiesItem or IList. They resolve an owner handle from the
 * element, pick target items and hand them to a delegate given to the constructor. Each selection
 * change recomputes the flags that enable actions. Every command getter builds a new BaseCommand
 * on each read.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

using BrineLia;

namespace ResourcesManaged.ViewModel
{
	public class FormatStudiesVM : FormatBaseVM<StudiesItem>
	{
		#region Runtime calculations
		/// <summary>
		/// ScriptAction receives the owner handle and the chosen items. SortAction turns a parsed
		/// sort code into the item set given to ApplyCollection.
		/// </summary>
		public Action<IntPtr, StudiesItem[]> ScriptAction { get; set; }
		public Func<int, StudiesItem[]> SortAction { get; set; }
		#endregion
		#region Sizes
		/// <summary>
		/// NaN until the view assigns a width. Each setter stores what CheckWidth returns for the
		/// value and 50, not the raw value, then notifies.
		/// </summary>
		private double _nameWidth = double.NaN;
		public double NameWidth
		{
			[DebuggerStepThrough]
			get { return _nameWidth; }
			[DebuggerStepThrough]
			set
			{
				_nameWidth = CheckWidth(value, 50);
				OnPropertyChanged(() => NameWidth);
			}
		}

		private double _inputStringsWidth = double.NaN;
		public double InputStringsWidth
		{
			[DebuggerStepThrough]
			get { return _inputStringsWidth; }
			[DebuggerStepThrough]
			set
			{
				_inputStringsWidth = CheckWidth(value, 50);
				OnPropertyChanged(() => InputStringsWidth);
			}
		}

		private double _statusWidth = double.NaN;
		public double StatusWidth
		{
			[DebuggerStepThrough]
			get { return _statusWidth; }
			[DebuggerStepThrough]
			set
			{
				// The status column passes 30 to CheckWidth instead of the 50 the other columns
				// use.
				_statusWidth = CheckWidth(value, 30);
				OnPropertyChanged(() => StatusWidth);
			}
		}

		private double _subChartWidth = double.NaN;
		public double SubChartWidth
		{
			[DebuggerStepThrough]
			get { return _subChartWidth; }
			[DebuggerStepThrough]
			set
			{
				_subChartWidth = CheckWidth(value, 50);
				OnPropertyChanged(() => SubChartWidth);
			}
		}

		private double _baseDataWidth = double.NaN;
		public double BaseDataWidth
		{
			[DebuggerStepThrough]
			get { return _baseDataWidth; }
			[DebuggerStepThrough]
			set
			{
				_baseDataWidth = CheckWidth(value, 50);
				OnPropertyChanged(() => BaseDataWidth);
			}
		}
		#endregion
		#region Ctor
		/// <summary>
		/// Add, format, remove and status delegates go to the base in its own order (remove before
		/// status), while script and sort stay here.
		/// </summary>
		[DebuggerStepThrough]
		public FormatStudiesVM(
			Func<IntPtr, StudiesItem[]> addFunc,
			Action<IntPtr, StudiesItem> formatAction,
			Action<IntPtr, StudiesItem[]> scriptAction,
			Action<IntPtr, StudiesItem[]> statusAction,
			Action<IntPtr, StudiesItem[]> removeAction,
			Func<int, StudiesItem[]> sortAction,
			StudiesItem[] items,
			int[] startSelectedIndexes
		)
			: base(addFunc, formatAction, removeAction, statusAction, items, startSelectedIndexes)
		{
			// Replaces the selection hook: on each change it re-announces SelectedItems and
			// derives three flags.
			ActionSelectedChanged = () =>
			{
				OnPropertyChanged(() => SelectedItems);
				// Removal needs any selection, error items included. Formatting needs exactly one
				// selected item not in error. Status needs at least one non-error item.
				IsSelectedAnyRemovable = SelectedItems != null ? SelectedItems.Count > 0 : false;
				IsSelectedFormat = SelectedItems != null
					? SelectedItems.Count == 1 && !((StudiesItem)SelectedItems[0]).IsError
					: false;
				IsSelectedStatus = SelectedItems != null
					? SelectedItems.Count > 0 && SelectedItems.Cast<StudiesItem>().Any(el => !el.IsError)
					: false;
			};

			ScriptAction = scriptAction;
			SortAction = sortAction;
		}
		#endregion
		#region Commands
		public override ICommand AddCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(uiEl =>
				{
					// Here the parameter is the element itself, not an object[] as in the other
					// commands.
					IntPtr ownerHndl = IntPtr.Zero; UIHelper.GetHwndFromUI(uiEl as System.Windows.UIElement, out ownerHndl);

					if (AddFunc != null)
					{
						// Counting before AddFunc means that growth from 3 to 5 items gives
						// CheckSelected 3 and 4, the indexes of the new rows.
						int preAddItemsCount = Items.Count;
						ApplyCollection(AddFunc(ownerHndl));
						if (Items.Count > preAddItemsCount)
							CheckSelected(preAddItemsCount, Items.Count - 1);
					}
				});
			}
		}

		public override ICommand FormatCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					object[] objs = x as object[];
					if (objs != null)
					{
						IntPtr ownerHndl = IntPtr.Zero;
						// SingleOrDefault throws if the array holds more than one UIElement, so
						// each looked-up type may appear at most once.
						var uiEl = objs.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
						if (uiEl != null)
							UIHelper.GetHwndFromUI(uiEl, out ownerHndl);

						var item = objs.SingleOrDefault(el => el is StudiesItem) as StudiesItem;
						// With no item in the parameter, the first selected item is used.
						if (item == null && SelectedItems != null && SelectedItems.Count > 0)
							item = SelectedItems[0] as StudiesItem;
						// Items in error are never formatted, matching the IsSelectedFormat rule.
						if (item != null && FormatAction != null && !item.IsError)
							FormatAction(ownerHndl, item);
					}
				});
			}
		}

		public ICommand ScriptCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					object[] objs = x as object[];
					if (objs != null)
					{
						StudiesItem[] removables = null;
						IntPtr ownerHndl = IntPtr.Zero;
						var uiEl = objs.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
						if (uiEl != null)
							UIHelper.GetHwndFromUI(uiEl, out ownerHndl);

						// A clicked row acts on the whole selection only if it belongs to it. With
						// B and C selected, clicking C targets B and C. Clicking A targets A
						// alone, as does any click with nothing selected.
						if (objs.Any(el => el is StudiesItem))
						{
							var item = objs.SingleOrDefault(el => el is StudiesItem) as StudiesItem;
							removables = SelectedItems != null && SelectedItems.Count > 0
								? SelectedItems.Cast<StudiesItem>().ToArray()
								: new[] { item };
							if (!removables.Contains(item))
								removables = new[] { item };
						}
						else if (objs.Any(el => el is IList))
						{
							// Otherwise an IList from the parameter is used, then SelectedItems.
							// OfType drops entries that are not StudiesItem.
							var selectedItems = objs.SingleOrDefault(el => el is IList) as IList;
							removables = selectedItems.OfType<StudiesItem>().ToArray();
						}
						else if (SelectedItems != null)
							removables = SelectedItems.OfType<StudiesItem>().ToArray();

						// An empty target set never reaches ScriptAction.
						if (removables != null && removables.Any())
							ScriptAction(ownerHndl, removables);
					}
				});
			}
		}

		public ICommand StatusCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					if (StatusAction != null)
					{
						object[] objs = x as object[];
						if (objs != null)
						{
							// An optional bool in the parameter is the requested state. Without
							// it, no target is filtered out by state.
							bool? isOn = null;
							if (objs.Any(el => el is bool))
								isOn = (bool)objs.First(el => el is bool);

							StudiesItem[] toCheck = null;

							IntPtr ownerHndl = IntPtr.Zero;
							var uiEl = objs.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
							if (uiEl != null)
								UIHelper.GetHwndFromUI(uiEl, out ownerHndl);

							if (objs.Any(el => el is StudiesItem))
							{
								var item = objs.SingleOrDefault(el => el is StudiesItem) as StudiesItem;
								// Reassigning the same value still runs the setter, which raises
								// PropertyChanged for Status.
								item.Status = item.Status;
								// Only selected items sharing the clicked item's status are
								// included. With A on, B off and C on selected, clicking C targets
								// A and C.
								toCheck = SelectedItems != null && SelectedItems.Count > 0
									? SelectedItems.Cast<StudiesItem>().Where(el => el.Status == item.Status).ToArray()
									: new[] { item };
								if (!toCheck.Contains(item))
									toCheck = new[] { item };
							}
							else if (objs.Any(el => el is IList))
							{
								var selectedItems = objs.SingleOrDefault(el => el is IList) as IList;
								toCheck = selectedItems.OfType<StudiesItem>().ToArray();
							}
							else if (SelectedItems != null)
								toCheck = SelectedItems.OfType<StudiesItem>().ToArray();

							// Items already in the requested state are removed: with isOn true,
							// only items whose Status is false remain.
							if (isOn.HasValue && toCheck != null)
								toCheck = toCheck.Where(i => i.Status != isOn).ToArray();

							if (toCheck != null)
							{
								// Error items are dropped, and StatusAction is skipped when none
								// remain.
								if (toCheck.Any(el => !el.IsError))
									StatusAction(ownerHndl, toCheck.Where(el => !el.IsError).ToArray());
							}
						}
					}
				});
			}
		}

		public ICommand OnStatusCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					if (StatusAction != null)
					{
						object[] objs = x as object[];
						if (objs != null)
						{
							IntPtr ownerHndl = IntPtr.Zero;
							var uiEl = objs.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
							if (uiEl != null)
								UIHelper.GetHwndFromUI(uiEl, out ownerHndl);

							if (objs.Any(el => el is IList))
							{
								var selectedItems = objs.SingleOrDefault(el => el is IList) as IList;
								// Passes only items that are off and not in error. Unlike
								// StatusCommand, the call is made even when that array is empty.
								StatusAction(
									ownerHndl,
									selectedItems.OfType<StudiesItem>().Where(el => !el.Status && !el.IsError).ToArray()
								);
							}
						}
					}
				});
			}
		}

		public ICommand OffStatusCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					if (StatusAction != null)
					{
						object[] objs = x as object[];
						if (objs != null)
						{
							IntPtr ownerHndl = IntPtr.Zero;
							var uiEl = objs.SingleOrDefault(el => el is System.Windows.UIElement) as System.Windows.UIElement;
							if (uiEl != null)
								UIHelper.GetHwndFromUI(uiEl, out ownerHndl);

							if (objs.Any(el => el is IList))
							{
								var selectedItems = objs.SingleOrDefault(el => el is IList) as IList;
								// Mirror of OnStatusCommand: only items that are on and not in
								// error are passed.
								StatusAction(
									ownerHndl,
									selectedItems.OfType<StudiesItem>().Where(el => el.Status && !el.IsError).ToArray()
								);
							}
						}
					}
				});
			}
		}

		public ICommand SortCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					int sortType = 0;
					// The parameter is parsed from its string form, so 2 and "2" both give sort
					// code 2. Null or unparsable parameters do nothing.
					if (x != null && SortAction != null && int.TryParse(x.ToString(), out sortType))
						ApplyCollection(SortAction(sortType));
				});
			}
		}

		public ICommand SelectCommand
		{
			[DebuggerStepThrough]
			get
			{
				return new BaseCommand(x =>
				{
					// Any ListView gets all its rows selected. Other parameters are ignored.
					var dataGrid = x as ListView;
					if (dataGrid != null)
						dataGrid.SelectAll();
				});
			}
		}
		#endregion
	}
}
