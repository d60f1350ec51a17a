/*
 * Nodes of a checkable tree, with a container as the root, its workspaces below it and chart
 * windows as leaves. Each node gets a dotted ID built from a static counter and its parent's ID. A
 * parent's IsChecked is computed from its children and returns null when they differ. Setting it
 * pushes the value down to every child, and each change notifies every ancestor up to the root,
 * which informs the view-model interface. Chart nodes also expose display flags taken from their
 * chart wrapper.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using BraraVex;
using ProductPathInfo;
using BrineLia;

namespace ComAutomationWrappers {
  namespace Helpers {

    public class TreeViewItemBase : BrineLia.Notify {

      /// <summary>
      /// Shared by all node types and never reset, so IDs stay distinct even when Fill rebuilds the
      /// children.
      /// </summary>
      private static int _items_counter = 0;
      private readonly string _uinque_id; // Uniueue id
      public string UniqueID
      {
        get { return _uinque_id; }
      }

      protected TreeViewItemBase _Parent;
      public void SetVM(ITreeViewWithComAutoObjects __vm)
      {
        _vm_iface = __vm;
      }
      private ITreeViewWithComAutoObjects _vm_iface;
      public ITreeViewWithComAutoObjects RefToVM
      {
        get
        {
          // Only the root needs SetVM, because children walk up to it. If the root was never given
          // an interface, this returns null.
          return (_Parent != null) ? _Parent.RefToVM : _vm_iface;
        }
      }


      private bool _IsChecked = true;

      public TreeViewItemBase(TreeViewItemBase _parent)
      {
        _Parent = _parent;
        // A child ID is its parent's ID with a separator and a new counter value appended. For
        // example, root "1" with a child created as item 2 gives "1.2".
        _uinque_id = (_parent == null) ? (++_items_counter).ToString() :
                     _parent.UniqueID.ToString() + "." + (++_items_counter).ToString();
      }

      /// <summary>
      /// Each ancestor raises PropertyChanged for its own derived IsChecked. Setting a parent with
      /// n leaf children runs this walk n+1 times.
      /// </summary>
      public void IsCheckedChanged()
      {
        OnPropertyChanged(() => IsChecked);
        if (_Parent != null) _Parent.IsCheckedChanged();
        else RefToVM.ItemCheckStatusChanged();
      }

      protected ObservableCollection<TreeViewItemBase> _Items;

      #region Public Properties

      public string Name { get; set; }
      public bool IsExpanded { get; set; }
      public bool IsSelected { get; set; }
      public ObservableCollection<TreeViewItemBase> Items { get { return _Items; } }

      /// <summary>
      /// Leaves, and nodes with no children, return the stored value. Otherwise the result is the
      /// first child's value if all children match: true,true gives true, true,false gives null,
      /// and null,null gives null.
      /// </summary>
      public bool? IsChecked
      {
        get
        {
          if (_Items == null) return _IsChecked;
          if (Items.Count == 0) return _IsChecked;
          if (Items.Count == 1) return Items[0].IsChecked;
          bool? result = null;
          result = Items[0].IsChecked;
          bool _result = true;
          for (int i = 1; i < Items.Count; i++)
          {
            bool? item = Items[i].IsChecked;
            if ((item != result))
            {
              _result = false;
              break;
            }
          }
          return (_result) ? result : null;
        }
        set
        {
          // A null value is stored as false. Null is also passed down, so setting null unchecks
          // every leaf below this node.
          _IsChecked = value.GetValueOrDefault();
          if (_Items != null)
          {
            foreach (TreeViewItemBase ci in Items)
              ci.IsChecked = value;
          }
          IsCheckedChanged();
        }
      }

      #endregion Public Properties
    }

    public class TreeViewItemContainer : TreeViewItemBase {

      private ContainerWrapper container;
      /// <summary>
      /// Replaced in the constructor by the container's window title when that title is not empty.
      /// </summary>
      private string _DisplayName = ProductPathInfo.ProductPathInfo.ProductName;
      public TreeViewItemContainer(IBraraVexServer _instance)
        : base(null)
      {
        IsExpanded = true;
        container = new ContainerWrapper(_instance);
        // An empty collection makes IsChecked return the stored value until Fill adds workspaces.
        _Items = new ObservableCollection<TreeViewItemBase>();
        if (container.WindowTitle.Length > 0)
          _DisplayName = container.WindowTitle;
      }
      public void Fill()
      {
        container.FillWorkspacesCollection();
        // Replaces the collection instead of clearing it, so the Items change notification is
        // needed for bindings to see the new list.
        _Items = new ObservableCollection<TreeViewItemBase>();
        foreach (WorkspaceWrapper wsp in container.Workspaces)
          _Items.Add(new TreeViewItemWorkspace(this, wsp));
        OnPropertyChanged(() => Items);
      }
      public string DisplayName
      {
        get { return _DisplayName; }
      }
    }

    public class TreeViewItemWorkspace : TreeViewItemBase {
      private WorkspaceWrapper workspace;
      /// <summary>
      /// This overload leaves Items empty until Fill runs. The WorkspaceWrapper overload builds
      /// chart nodes at once from the wrapper's current Charts.
      /// </summary>
      public TreeViewItemWorkspace(TreeViewItemBase _parent, IWorkspace _wsp)
        : base(_parent)
      {
        IsExpanded = true;
        workspace = new WorkspaceWrapper(_wsp);
        _Items = new ObservableCollection<TreeViewItemBase>();
      }
      public TreeViewItemWorkspace(TreeViewItemBase _parent, WorkspaceWrapper _wsp)
        : base(_parent)
      {
        IsExpanded = true;
        workspace = _wsp;
        _Items = new ObservableCollection<TreeViewItemBase>();
        foreach (ChartWindowWrapper wsp in workspace.Charts)
          _Items.Add(new TreeViewItemChartWindow(this, wsp));
      }
      public void Fill()
      {
        // Refreshes the wrapper's window list first, so the new nodes match its current charts.
        workspace.FillWindowsCollection();
        _Items = new ObservableCollection<TreeViewItemBase>();
        foreach (ChartWindowWrapper cw in workspace.Charts)
          _Items.Add(new TreeViewItemChartWindow(this, cw));
        OnPropertyChanged(() => Items);
      }
      public string DisplayName
      {
        get { return workspace.Name; }
      }
    }

    public class TreeViewItemChartWindow : TreeViewItemBase {
      private ChartWindowWrapper chart;
      public ChartWindowWrapper Chart { get { return chart; } }

      public TreeViewItemChartWindow(TreeViewItemBase _parent, IChart _chart)
        : base(_parent)
      {
        chart = new ChartWindowWrapper(_chart);
      }
      public TreeViewItemChartWindow(TreeViewItemBase _parent, ChartWindowWrapper _chartWrapper)
        : base(_parent)
      {
        chart = _chartWrapper;
      }
      public void SetDemoData(string _name, string _res, string _profile)
      {
        chart.SetDemoData(_name, _res, _profile);
      }

      public string ChartDisplayName
      {
        get
        {
          return chart.ChartDisplayName;
        }
      }

      public string ProfileName
      {
        get { return chart.ProfileName; }
      }

      public int InitialMarketPositionMode
      {
        get { return chart.InititialMarketPositionMode; }
      }

      /// <summary>
      /// Every InitPosition flag also needs IsATAvailable, so all of them are false when it is
      /// unavailable, whatever the mode. Modes 1 and 2 both map to the user flag.
      /// </summary>
      public bool InitPositionFromBroker
      {
        get { return chart.InititialMarketPositionMode == 5 && chart.IsATAvailable; }
      }

      public bool InitPositionFromChart
      {
        get { return chart.InititialMarketPositionMode == 4 && chart.IsATAvailable; }
      }

      public bool InitPositionFromUser
      {
        get { return (chart.InititialMarketPositionMode == 1 || chart.InititialMarketPositionMode == 2) && chart.IsATAvailable; }
      }

      public bool InitPositionAsFlat
      {
        get { return chart.InititialMarketPositionMode == 3 && chart.IsATAvailable; }
      }

      /// <summary>
      /// When IsATAvailable is false, IsSyncMode and IsAsyncMode are both false.
      /// </summary>
      public bool IsSyncMode
      {
        get { return chart.SyncMode && chart.IsATAvailable; }
      }

      public bool IsAsyncMode
      {
        get { return !chart.SyncMode && chart.IsATAvailable; }
      }

      public bool IsATAvailable
      {
        get { return chart.IsATAvailable; }
      }

      /// <summary>
      /// Needs RefToVM to be set on the root. With ForStart, the box shows for charts whose IsATOn
      /// is false; otherwise it shows for charts whose IsATOn is true. It never shows when
      /// IsATAvailable is false.
      /// </summary>
      public bool ShowCheckBox
      {
        get {
          var _showCheckBox = false;
          if (RefToVM.ForStart) {
            _showCheckBox = !chart.IsATOn;
          }
          else {
            _showCheckBox = (chart.IsATOn);
          }
          return (IsATAvailable) ? _showCheckBox : false;
       }
      }

      public string StrategyName
      {
        get { return chart.StrategyName; }
      }

      public string AtSignText
      {
        // "SA" when SyncMode is true, "AA" when it is false, and "N/A" when IsATAvailable is
        // false.
        get { return (IsATAvailable) ? ((chart.SyncMode) ? "SA" : "AA") : "N/A"; }
      }
      public System.Windows.Media.Brush AtSignBgColor
      {
        // A new brush is created on each read: green when IsATOn is true, transparent otherwise.
        // The text brush below is white on green and black otherwise.
        get { return new System.Windows.Media.SolidColorBrush(chart.IsATOn ? System.Windows.Media.Colors.Green : System.Windows.Media.Colors.Transparent); }
      }
      public System.Windows.Media.Brush AtSighTextColor
      {
        get { return new System.Windows.Media.SolidColorBrush(chart.IsATOn ? System.Windows.Media.Colors.White : System.Windows.Media.Colors.Black); }
      }
    }
  }
}
