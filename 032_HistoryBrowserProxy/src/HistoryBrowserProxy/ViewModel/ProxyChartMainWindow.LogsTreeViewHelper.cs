using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using BrineLia;
using HistoryBrowserProxy.Model.Logs;

namespace HistoryBrowserProxy.ViewModel
{
	/// <summary>
	/// Represents a helper of logs tree view
	/// </summary>
	public class LogsTreeViewHelper : BaseViewModel
	{
		#region Public Methods

		/// <summary>
		/// A leaf's own tick state; nodes with children derive theirs from the children and ignore
		/// this field.
		/// </summary>
		private bool _isSelected = true;
		/// <summary>
		/// Snapshot taken by ApplyChanges; CancelChanges restores it and HazChanges compares
		/// against it.
		/// </summary>
		private bool? _oldIsSelected = true;
		/// <summary>
		/// Gets or sets selected
		/// </summary>
		public bool? IsSelected
		{
			get { return GetIsSelected(); }
			set
			{
				// A null value (the tri-state box clicked while mixed) flips the current state,
				// and a mixed node counts as unticked, so it becomes ticked; otherwise the given
				// value wins.
				bool data = IsSelected != null ? !IsSelected.Value : false;
				if (value != null)
				{
					data = value.Value;
				}
				SetIsSelected(data);
				OnPropertyChanged(() => IsSelected);
			}
		}

		/// <summary>
		/// Cleared while SetIsSelected pushes a value down, so children's IsSelected notifications
		/// are not re-raised one by one; one notification follows at the end.
		/// </summary>
		private bool _isChildrenEvent = true;

		private Color _logsColor = Colors.White;
		/// <summary>
		/// Gets or sets logs color
		/// </summary>
		public Color LogsColor 
		{
			// Only the root stores a color; every descendant reads and writes through to it, so
			// the whole tree shares one color.
			get { return Parent == null ? _logsColor : Parent.LogsColor; }
			set 
			{
				if (Parent != null)
				{
					// The root raises the change, and each child relays it through
					// Parent_PropertyChanged.
					Parent.LogsColor = value;
				}
				else 
				{
					_logsColor = value;
					OnPropertyChanged(()=> LogsColor);
				}
			}
		}

		/// <summary>
		/// Gets logs brush
		/// </summary>
		public SolidColorBrush LogsBrush
		{
			// A new brush is built on every read, so bindings must be refreshed through LogsColor
			// notifications.
			get { return new SolidColorBrush(LogsColor); }
		}

		/// <summary>
		/// Gets name of selected logs
		/// </summary>
		public string ViewLogsSelected
		{
			// Only the root shows its name, and only while ticked or partly ticked; otherwise it
			// is blank.
			get{ return Parent == null && (IsSelected == true || IsSelected == null) ? Name : "";}
		}

		/// <summary>
		/// Gets logs data
		/// </summary>
		private List<LogsBase> LogsData { get; set; }

		/// <summary>
		/// Gets logs Module data
		/// </summary>
		private LogsBase LogsModuleData { get; set; }

		/// <summary>
		/// Gets module
		/// </summary>
		public LogsModule Module
		{
			get { return LogsModuleData as LogsModule; }
		}

		/// <summary>
		/// Gets logs name
		/// </summary>
		public string Name
		{
			get { return GetName(); }
		}

		/// <summary>
		/// Initializes a new instance of the LogsTreeViewHelper class
		/// </summary>
		/// <param name="data">The data</param>
		/// <param name="parent">The parent of this object</param>
		public LogsTreeViewHelper(LogsBase data, LogsTreeViewHelper parent)
			: this(parent)
		{
			LogsModuleData = data;
		}

		/// <summary>
		/// Initializes a new instance of the LogsTreeViewHelper class
		/// </summary>
		/// <param name="data">The data</param>
		/// <param name="parent">The parent of this object</param>
		public LogsTreeViewHelper(IEnumerable<LogsBase> data, LogsTreeViewHelper parent = null)
			: this(parent)
		{
			if (data != null)
			{
				LogsData = new List<LogsBase>();
				foreach (var d in data)
				{
					LogsData.Add(d);
				}
			}
		}

		/// <summary>
		/// Gets the tool tip logs
		/// </summary>
		public string ToolTip
		{
			get { return GetToolTip(); }
		}

		/// <summary>
		/// Gets index from parent children
		/// </summary>
		public int IndexFromParentChildren
		{
			// Returns 0 both for the first child and for a node without a parent; if this node is
			// not among the parent's children the result equals the child count.
			get
			{
				var i = 0;
				if (Parent != null)
				{
					foreach (var p in Parent.Children)
					{
						if (p == this)
						{
							break;
						}
						i += 1; 
					}
				}
				return i;
			}
		}

		/// <summary>
		/// Gets the parent of the children
		/// </summary>
		public LogsTreeViewHelper Parent { get; private set; }

		/// <summary>
		/// Gets the children of the list
		/// </summary>
		public IEnumerable<LogsTreeViewHelper> Children
		{
			get
			{
				if (_children == null)
				{
					// Built once and cached. Only directory entries expand, into one child per
					// directory child; other entries add nothing. A node made from a single
					// LogsBase has no LogsData, so Children stays null and it acts as a leaf.
					_children = LogsData != null ? LogsData.SelectMany(d =>
					{
						var data = new List<LogsTreeViewHelper>();
						LogsTreeViewHelper helper = null;
						if (d is LogsDirectory)
						{
							var dir = d as LogsDirectory;
							if (dir.Children != null)
							{
								foreach (var dch in dir.Children)
								{
									helper = new LogsTreeViewHelper(dch, this);
									// Lets this parent re-raise IsSelected when a child's tick
									// state changes.
									helper.PropertyChanged += childItem_PropertyChanged;
									data.Add(helper);
								}
							}
						}
						return data;
					}).ToArray() : null;
				}
				return _children;
			}
		}

		/// <summary>
		/// Gets the selected modules
		/// </summary>
		public IEnumerable<LogsTreeViewHelper> SelectedModules
		{
			get
			{
				// A node that has a list of children, even an empty one, collects from its
				// children and never counts itself.
				if (Children != null)
				{
					return Children.SelectMany(r => r.SelectedModules);
				}
				var mod = LogsModuleData as LogsModule;
				// A leaf counts only when it holds a LogsModule and is ticked.
				return mod != null && IsSelected != null && IsSelected.Value ? new[] { this } : new LogsTreeViewHelper[] { };
			}
		}

		/// <summary>
		/// Gets all of logs module
		/// </summary>
		public IEnumerable<LogsTreeViewHelper> Modules
		{
			get
			{
				if (Children != null)
				{
					return Children.SelectMany(r => r.Modules);
				}
				var mod = LogsModuleData as LogsModule;
				return mod != null ? new[] { this } : new LogsTreeViewHelper[] { };
			}
		}

		/// <summary>
		/// Apply the change(s)
		/// </summary>
		/// <param name="isChildren">If true apply change of the children</param>
		public void ApplyChanges(bool isChildren = false)
		{
			// Records the current state as the new baseline; children are updated only when
			// isChildren is true.
			_oldIsSelected = IsSelected;
			if (isChildren && Children != null)
			{
				foreach (var ch in Children)
				{
					ch.ApplyChanges(true);
				}
			}
		}

		/// <summary>
		/// Cancel the change(s)
		/// </summary>
		/// <param name="isChildren">If true cancel change of the children</param>
		public void CancelChanges(bool isChildren = false)
		{
			// Setting IsSelected on a parent also pushes the value down to all children.
			IsSelected = _oldIsSelected;
			if (isChildren && Children != null)
			{
				foreach (var ch in Children)
				{
					ch.CancelChanges(true);
				}
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Initializes a new instance of the LogsTreeViewHelper class
		/// </summary>
		/// <param name="parent">The parent of this object</param>
		private LogsTreeViewHelper(LogsTreeViewHelper parent)
		{
			Parent = parent;
			if (Parent != null)
			{
				// Subscribes to the parent so color changes on the root reach this node; Dispose
				// removes the handler.
				Parent.PropertyChanged += Parent_PropertyChanged;
			}
		}

		/// <summary>
		/// Get the tool tip
		/// </summary>
		/// <returns>A new tool tip</returns>
		private string GetToolTip()
		{
			string tip = null;
			if (LogsModuleData is LogsModule)
			{
				var mod = LogsModuleData as LogsModule;
				tip = string.Format("{0} - {1}", mod.DtStart.ToString(), mod.DtEnd.ToString());
			}
			return tip;
		}

		/// <summary>
		/// Gets the name
		/// </summary>
		private string GetName()
		{
			// A list node takes the name of its first entry; "None" appears when there is no data.
			var name = "None";
			if (LogsData != null && LogsData.Any())
			{
				name = LogsData.First().Name;
			}
			else if (LogsModuleData != null)
			{
				name = LogsModuleData.Name;
			}
			return name;
		}

		/// <summary>
		/// Gets the selected state of the logs tree view
		/// </summary>
		/// <returns>
		/// True if the logs tree view is selected, false if is not shelected, and null if the children's can not be selected
		/// </returns>
		private bool? GetIsSelected()
		{
			bool? result = null;
			// With children: true when every child is ticked, false when none is, and null when
			// mixed or when any child is itself null. A node with an empty child list falls back
			// to its own field.
			if (Children != null && Children.Any())
			{
				if (Children.All(ch => ch.IsSelected != null && ch.IsSelected.Value))
				{
					result = true;
				}
				else if (Children.All(ch => ch.IsSelected != null && !ch.IsSelected.Value))
				{
					result = false;
				}
			}
			else
			{
				result = _isSelected;
			}
			return result;
		}

		/// <summary>
		/// Sets the selected state of the logs tree view
		/// </summary>
		/// <param name="value">The value to set</param>
		private void SetIsSelected(bool value)
		{
			if (Children != null && Children.Any())
			{
				_isChildrenEvent = false;
				foreach (var ch in Children)
				{
					// Skips children that already match, so they raise no extra notifications.
					if (ch.IsSelected == value)
					{
						continue;
					}
					ch.IsSelected = value;
				}
				_isChildrenEvent = true;
			}
			else
			{
				_isSelected = value;
			}
		}
		#endregion

		#region Checked Changes

		/// <summary>
		/// Checks whether there have been any changes
		/// </summary>
		/// <param name="isChildren">If true check changes of the children</param>
		/// <returns>True if has changes, false otherwise</returns>
		public bool HazChanges(bool isChildren = false)
		{
			// The parent is compared first; children are checked only when the parent shows no
			// change and isChildren is true.
			var changes = IsSelected != _oldIsSelected;
			if (!changes)
			{
				if (isChildren && Children != null)
				{
					changes = Children.Any(r => r.HazChanges(true));
				}
			}
			return changes;
		}

		#endregion

		private LogsTreeViewHelper[] _children;

		#region Events

		/// <summary>
		/// Occur parent property changed
		/// </summary>
		/// <param name="sender">The parent object</param>
		/// <param name="e">The event data</param>
		void Parent_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var logs = sender as LogsTreeViewHelper;
			if (logs != null && e.PropertyName == Notify.GetPropertyName(() => logs.LogsColor))
			{
				OnPropertyChanged(() => LogsColor);
			}
		}

		/// <summary>
		/// Occur children property changed
		/// </summary>
		/// <param name="sender">the children object</param>
		/// <param name="e">The event data</param>
		void childItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Ignored during the parent's own bulk set, so one change is reported, not one per
			// child.
			if (_isChildrenEvent)
			{
				var item = sender as LogsTreeViewHelper;
				if (item != null && e.PropertyName == Notify.GetPropertyName(() => item.IsSelected))
				{
					OnPropertyChanged(() => IsSelected);
				}
			}
		}

		#endregion

		/// <summary>
		/// Removes only the parent subscription; the handlers this node attached to its children
		/// stay in place.
		/// </summary>
		public override void Dispose()
		{
			if (Parent != null)
			{
				Parent.PropertyChanged -= Parent_PropertyChanged;
			}
		}

	}
}
