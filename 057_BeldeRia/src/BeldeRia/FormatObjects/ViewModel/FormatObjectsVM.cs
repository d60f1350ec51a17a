/*
 * Drives four editable lists of chart objects (instruments, studies, drawings and signals), each
 * held by a child view model that Init builds from rows read out of an IFormatObjectsContainer,
 * passing in methods of this class as the child's action delegates. SelectedIndexObject picks the
 * active child. The shell commands and the IsSelected/IsStatusChecked/IsLockChecked flags forward
 * to that child, and FormatBaseVM_PropertyChanged relays its change events outward. Each action
 * sends an action code to the matching container through Execute and then reads the affected row
 * back with ItemValue into the same item object; when a container is null, the action works on the
 * in-memory Items or shows a message box instead. Saved selections and column widths come from the
 * registry in Init and are written back in Dispose, which then releases the containers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using BeldeRia.FormatObjects.View;
using torlelio.interop;
using BeldeRia.Properties;
using ProductPathInfo;
using ResourcesManaged.ViewModel;
using BrineLia;
using WPFControls;

namespace BeldeRia.FormatObjects.ViewModel
{
  /// <summary>
  /// Tab index 0..3 maps to instruments, studies, drawings and signals in both SelectedFormatObject
  /// and UpdateCollection; any other index reads as instruments in SelectedFormatObject but
  /// refreshes nothing in UpdateCollection.
  /// </summary>
  public class FormatObjectsVM : BaseViewModel
  {
    #region Attributes, Properties and Constructor

    /// <summary>
    /// Any of the four containers may be null, and the parameterless constructor leaves all of them
    /// null. Every action checks for null and then falls back to the in-memory Items. Dispose
    /// releases each one through COMUtils.ReleaseComRef and clears the field.
    /// </summary>
    private IFormatObjectsContainer _instruments;
    private IFormatObjectsContainer _studies;
    private IFormatObjectsContainer _drawings;
    private IFormatObjectsContainer _signals;

    /// <summary>
    /// Registry roots: per-kind subkeys under RegMain hold saved selections and column widths, and
    /// RegCharting holds the shared confirmation flags.
    /// </summary>
    public static string RegMain { get { return "FormatObjects"; } }
    public static string RegCharting { get { return @"MC\MCCharting"; } }

    /// <summary>
    /// Built on each access from RegMain, e.g. RegInstruments yields FormatObjects\Instruments and
    /// RegSignals yields FormatObjects\Signals.
    /// </summary>
    public static string RegInstruments { get { return string.Format(@"{0}\Instruments", RegMain); } }
    public static string RegStudies { get { return string.Format(@"{0}\Studies", RegMain); } }
    public static string RegDrawings { get { return string.Format(@"{0}\Drawings", RegMain); } }
    public static string RegSignals { get { return string.Format(@"{0}\Signals", RegMain); } }

    /// <summary>
    /// Assigned once in Init and set to null again in Dispose, so code running after Dispose sees
    /// null here.
    /// </summary>
    public FormatInstrumentsVM FormatInstruments { get; private set; }
    public FormatStudiesVM FormatStudies { get; private set; }
    public FormatDrawingsVM FormatDrawings { get; private set; }
    public FormatSignalsVM FormatSignals { get; private set; }

    /// <summary>
    /// The constructor taking startTabIndex writes this field directly, so the starting value
    /// raises no notification and triggers no UpdateCollection.
    /// </summary>
    private int _selectedIndexObject;
    public int SelectedIndexObject
    {
      get { return _selectedIndexObject; }
      set
      {
        // The change is detected before the store, so assigning the current index again neither
        // reloads the list nor raises any event.
        bool uVal = _selectedIndexObject != value;
        _selectedIndexObject = value;
        if (uVal)
        {          
          OnPropertyChanged(() => SelectedIndexObject);
          // The reload runs before the flag notifications so that every flag below is recomputed
          // against the freshly loaded Items of the newly active child.
          UpdateCollection();

          OnPropertyChanged(() => IsSelectedAny);
          OnPropertyChanged(() => IsSelectedAnyRemovable);
          OnPropertyChanged(() => IsSelectedOne);
          OnPropertyChanged(() => IsSelectedFormat);
          OnPropertyChanged(() => IsSelectedStatus);
          OnPropertyChanged(() => IsStatusChecked);
          OnPropertyChanged(() => IsLockChecked);
          OnPropertyChanged(() => IsSelectedAll);
        }
      }
    }

    /// <summary>
    /// These forward to whichever child SelectedFormatObject returns at read time, e.g. with
    /// SelectedIndexObject 2 they read FormatDrawings.
    /// </summary>
    public bool IsSelectedAny { get { return SelectedFormatObject.IsSelectedAny; } }
    public bool IsSelectedAnyRemovable { get { return SelectedFormatObject.IsSelectedAnyRemovable; } }
    /// <summary>
    /// True only for exactly one selected row; zero or several give false.
    /// </summary>
    public bool IsSelectedOne { get { return SelectedFormatObject.SelectedCount == 1; } }
    public bool IsSelectedFormat { get { return SelectedFormatObject.IsSelectedFormat; } }
    public bool IsSelectedStatus { get { return SelectedFormatObject.IsSelectedStatus; } }
    public bool IsSelectedAll { get { return SelectedFormatObject.IsSelectedAll; } }
    /// <summary>
    /// Always reads FormatSignals, whatever tab is active. It is true when at least one signal is
    /// switched on and not in error: rows (on, no error) and (off, no error) give true, while a
    /// single row (on, error) gives false.
    /// </summary>
    public bool IsOptimizeEnabled
    {
      get
      {
        // A null or empty signals list short-circuits to false without evaluating Any.
        if (FormatSignals.Items != null && FormatSignals.Items.Count > 0)
        {
          return FormatSignals.Items.Any(el => !el.IsError && el.Status);
        }
        return false;
      }
    }

    /// <summary>
    /// Gathers the distinct Status values of the selected rows of the active child, or of all its
    /// rows when nothing is selected, and returns the inverse when they all agree. For example, two
    /// selected rows both on give {true} and the result false; one on and one off give {true,
    /// false} and the result true.
    /// </summary>
    public bool IsStatusChecked
    {
      get
      {
        bool[] uVal = new bool[] { };
        // Only drawings, studies and signals carry a status, so on the instruments tab, or when
        // SelectedItems is null, uVal stays empty.
        if (SelectedFormatObject.SelectedItems != null)
        {
          if (SelectedFormatObject is FormatDrawingsVM)
          {
            var uSelCol = (SelectedFormatObject as FormatDrawingsVM).SelectedItems.Cast<DrawingsItem>();
            if (uSelCol.Any())
              uVal = uSelCol.Select(i => i.Status).Distinct().ToArray();
            else
              uVal = (SelectedFormatObject as FormatDrawingsVM).Items.Select(i => i.Status).Distinct().ToArray();
          }
          else
            if (SelectedFormatObject is FormatStudiesVM)
            {
              var uSelCol = (SelectedFormatObject as FormatStudiesVM).SelectedItems.Cast<StudiesItem>();
              if (uSelCol.Any())
                uVal = uSelCol.Select(i => i.Status).Distinct().ToArray();
              else
                uVal = (SelectedFormatObject as FormatStudiesVM).Items.Select(i => i.Status).Distinct().ToArray();
            }
            else
              if (SelectedFormatObject is FormatSignalsVM)
              {
                var uSelCol = (SelectedFormatObject as FormatSignalsVM).SelectedItems.Cast<SignalsItem>();
                if (uSelCol.Any())
                  uVal = uSelCol.Select(i => i.Status).Distinct().ToArray();
                else
                  uVal = (SelectedFormatObject as FormatSignalsVM).Items.Select(i => i.Status).Distinct().ToArray();
              }
        }
        bool Result = true;
        // Exactly one distinct value means every considered row shares it; an empty set or two
        // values leave Result at true.
        if (uVal.Length == 1) Result = !uVal[0];
        return Result;
      }
    }
    /// <summary>
    /// Same logic as IsStatusChecked but on Locked, and only for drawings; every other tab yields
    /// an empty set and therefore true.
    /// </summary>
    public bool IsLockChecked
    {
      get
      {
        bool[] uVal = new bool[] { };
        if (SelectedFormatObject.SelectedItems != null && SelectedFormatObject is FormatDrawingsVM)
        {
          var uSelCol = (SelectedFormatObject as FormatDrawingsVM).SelectedItems.Cast<DrawingsItem>();
          if (uSelCol.Any())
            uVal = uSelCol.Select(i => i.Locked).Distinct().ToArray();
          else
            uVal = (SelectedFormatObject as FormatDrawingsVM).Items.Select(i => i.Locked).Distinct().ToArray();
        }
        bool Result = true;
        // Example: every drawing locked gives {true} and the result false; an empty drawings list
        // gives an empty set and the result true.
        if (uVal.Length == 1) Result = !uVal[0];
        return Result;
      }
    }

    /// <summary>
    /// Maps 1, 2 and 3 to studies, drawings and signals. Index 0 and every other value, negatives
    /// included, fall through to instruments, so this never returns a different child for an
    /// unexpected index.
    /// </summary>
    private IFormatBaseVM SelectedFormatObject
    {
      get
      {
        switch (SelectedIndexObject)
        {
          case 1:
            return FormatStudies;
          case 2:
            return FormatDrawings;
          case 3:
            return FormatSignals;
        }
        return FormatInstruments;
      }
    }
    
    /// <summary>
    /// uVal starts at 1, so unless ReadRegistryDWORD overwrites it the getter returns true. Any
    /// non-zero stored DWORD also counts as true. The setter writes 1 or 0 under RegCharting.
    /// </summary>
    public bool IsConfirmRemoveStudies
    {
      get
      {
        int uVal = 1;
        // The read result is ignored; only whatever ends up in uVal matters.
        RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveStudies", ref uVal);
        return uVal != 0;
      }
      set { RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveStudies", value ? 1 : 0); }
    }

    /// <summary>
    /// Same read pattern as IsConfirmRemoveStudies, using its own value name. It is also the flag
    /// that ChangeStatusSignals reads and clears.
    /// </summary>
    public bool IsConfirmSwitchStatusStudies
    {
      get
      {
        int uVal = 1;
        RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmSwitchStatusStudies", ref uVal);
        return uVal != 0;
      }
      set { RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmSwitchStatusStudies", value ? 1 : 0); }
    }

    /// <summary>
    /// Same read pattern, defaulting to true; RemoveSignals reads it and clears it when a "not ask"
    /// answer is given.
    /// </summary>
    public bool IsConfirmRemoveSignals
    {
      get
      {
        int uVal = 1;
        RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveSignals", ref uVal);
        return uVal != 0;
      }
      set { RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveSignals", value ? 1 : 0); }
    }

    /// <summary>
    /// Same read pattern, defaulting to true; read and cleared by RemoveDrawings.
    /// </summary>
    public bool IsConfirmRemoveDrawings
    {
      get
      {
        int uVal = 1;
        RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveDrawings", ref uVal);
        return uVal != 0;
      }
      set { RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveDrawings", value ? 1 : 0); }
    }

    /// <summary>
    /// Same read pattern, defaulting to true; read and cleared by ChangeStatusDrawings.
    /// </summary>
    public bool IsConfirmSwitchStatusDrawings
    {
      get
      {
        int uVal = 1;
        RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmSwitchStatusDrawings", ref uVal);
        return uVal != 0;
      }
      set { RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmSwitchStatusDrawings", value ? 1 : 0); }
    }

    /// <summary>
    /// Same read pattern, defaulting to true; read and cleared by RemoveInstruments.
    /// </summary>
    public bool IsConfirmRemoveInstruments
    {
      get
      {
        int uVal = 1;
        RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveInstruments", ref uVal);
        return uVal != 0;
      }
      set { RegHelpers.SaveRegistryDWORD(RegCharting, "IsConfirmRemoveInstruments", value ? 1 : 0); }
    }

    /// <summary>
    /// With all containers left null, Init fills every list from the fixed arrays in the Get*
    /// methods, and every action runs on the in-memory lists.
    /// </summary>
    public FormatObjectsVM()
      : base(null)
    {
      Init();
    }

    /// <summary>
    /// The fields are set before Init runs because Init calls the Get* methods, which read these
    /// containers to build the initial rows.
    /// </summary>
    public FormatObjectsVM(int startTabIndex,
      IFormatObjectsContainer instruments, IFormatObjectsContainer studies, IFormatObjectsContainer drawings, IFormatObjectsContainer signals)
      : base(null)
    {
      _selectedIndexObject = startTabIndex;
      _instruments = instruments;
      _studies = studies;
      _drawings = drawings;
      _signals = signals;
      Init();
    }

    /// <summary>
    /// For each kind, in the fixed order instruments, studies, drawings, signals, this parses the
    /// saved selection, builds the child with this class's delegates and current rows, applies
    /// saved column widths, and then subscribes to the child's PropertyChanged.
    /// </summary>
    private void Init()
    {
      // uBuff is reused across all four reads, but the split only runs when the read reports
      // success.
      string uBuff = "";
      int uIndex = 0;
      var hSelectedIndex = new System.Collections.Generic.List<int>();
      if (RegHelpers.ReadRegistryString(RegInstruments, "SelectedIndexes", ref uBuff))
      {
        // Splits the semicolon-joined list that Dispose writes; entries that are not integers or
        // are negative are skipped. For example, "2;x;-1;2" yields [2, 2], which Distinct below
        // reduces to [2].
        var hArr = uBuff.Split(';');
        foreach (var h in hArr)
          if (int.TryParse(h, out uIndex))
            if (uIndex>= 0)
              hSelectedIndex.Add(uIndex);
      }

      // Each width is reset to its default just before its read, so the default survives unless
      // the read writes into the ref argument; DataWidth, for instance, stays 50.
      double uColWidth = 50.0d;

      // These delegates are the only path from the child's commands to the containers, and their
      // positions must follow the FormatInstrumentsVM constructor's parameter order.
      FormatInstruments = new FormatInstrumentsVM(
          AddInstruments,
          FormatInstrument,
          RemoveInstruments,
          SortInstruments
          , GetInstruments()
          , hSelectedIndex.Distinct().ToArray()
          );
      RegHelpers.ReadRegistryDouble(RegInstruments, "DataWidth", ref uColWidth);
      FormatInstruments.DataWidth = uColWidth;
      uColWidth = 105.0d;
      RegHelpers.ReadRegistryDouble(RegInstruments, "InstrumentWidth", ref uColWidth);
      FormatInstruments.InstrumentWidth = uColWidth;
      uColWidth = 90.0d;
      RegHelpers.ReadRegistryDouble(RegInstruments, "RangeWidth", ref uColWidth);
      FormatInstruments.RangeWidth = uColWidth;
      uColWidth = 70.0d;
      RegHelpers.ReadRegistryDouble(RegInstruments, "LastDateWidth", ref uColWidth);
      FormatInstruments.LastDateWidth = uColWidth;
      uColWidth = 92.0d;
      RegHelpers.ReadRegistryDouble(RegInstruments, "IntervalWidth", ref uColWidth);
      FormatInstruments.IntervalWidth = uColWidth;
      uColWidth = 85.0d;
      RegHelpers.ReadRegistryDouble(RegInstruments, "SubChartWidth", ref uColWidth);
      FormatInstruments.SubChartWidth = uColWidth;

      // Subscribing after the widths are assigned means any PropertyChanged raised by those
      // setters is not handled here.
      FormatInstruments.PropertyChanged += FormatBaseVM_PropertyChanged;

      // Cleared so the studies selection starts empty instead of inheriting the instruments
      // indexes.
      hSelectedIndex.Clear();
      if (RegHelpers.ReadRegistryString(RegStudies, "SelectedIndexes", ref uBuff))
      {
        var hArr = uBuff.Split(';');
        foreach (var h in hArr)
          if (int.TryParse(h, out uIndex))
            if (uIndex >= 0)
              hSelectedIndex.Add(uIndex);
      }

      // Studies get an open-script and a status delegate on top of add, format, remove and sort.
      FormatStudies = new FormatStudiesVM(
          AddStudies,
          FormatStudy,
          OpenScriptStudy,
          ChangeStatusStudies,
          RemoveStudies,
          SortStudies,
          GetStudies(),
          hSelectedIndex.Distinct().ToArray()
          );
      // Default widths for the studies columns, each replaced only if its registry read writes a
      // value.
      uColWidth = 180.0d;
      RegHelpers.ReadRegistryDouble(RegStudies, "NameWidth", ref uColWidth);
      FormatStudies.NameWidth = uColWidth;
      uColWidth = 82.0d;
      RegHelpers.ReadRegistryDouble(RegStudies, "InputStringsWidth", ref uColWidth);
      FormatStudies.InputStringsWidth = uColWidth;
      uColWidth = 40.0d;
      RegHelpers.ReadRegistryDouble(RegStudies, "StatusWidth", ref uColWidth);
      FormatStudies.StatusWidth = uColWidth;
      uColWidth = 82.0d;
      RegHelpers.ReadRegistryDouble(RegStudies, "SubChartWidth", ref uColWidth);
      FormatStudies.SubChartWidth = uColWidth;
      uColWidth = 90.0d;
      RegHelpers.ReadRegistryDouble(RegStudies, "BaseDataWidth", ref uColWidth);
      FormatStudies.BaseDataWidth = uColWidth;

      FormatStudies.PropertyChanged += FormatBaseVM_PropertyChanged;

      // Reset again, so the drawings selection depends only on its own registry string.
      hSelectedIndex.Clear();
      if (RegHelpers.ReadRegistryString(RegDrawings, "SelectedIndexes", ref uBuff))
      {
        var hArr = uBuff.Split(';');
        foreach (var h in hArr)
          if (int.TryParse(h, out uIndex))
            if (uIndex >= 0)
              hSelectedIndex.Add(uIndex);
      }

      // Drawings receive no add delegate; instead they get status and lock toggles.
      FormatDrawings = new FormatDrawingsVM(
          FormatDrawing,
          ChangeStatusDrawings,
          ChangeLockedDrawings,
          RemoveDrawings,
          SortDrawings,
          GetDrawings(),
          hSelectedIndex.Distinct().ToArray()
          );
      // Default widths for the six drawings columns, read from RegDrawings one by one.
      uColWidth = 40.0d;
      RegHelpers.ReadRegistryDouble(RegDrawings, "StatusWidth", ref uColWidth);
      FormatDrawings.StatusWidth = uColWidth;
      uColWidth = 53.0d;
      RegHelpers.ReadRegistryDouble(RegDrawings, "NumberWidth", ref uColWidth);
      FormatDrawings.NumberWidth = uColWidth;
      uColWidth = 190.0d;
      RegHelpers.ReadRegistryDouble(RegDrawings, "NameWidth", ref uColWidth);
      FormatDrawings.NameWidth = uColWidth;
      uColWidth = 82.0d;
      RegHelpers.ReadRegistryDouble(RegDrawings, "SubChartWidth", ref uColWidth);
      FormatDrawings.SubChartWidth = uColWidth;
      uColWidth = 90.0d;
      RegHelpers.ReadRegistryDouble(RegDrawings, "BaseDataWidth", ref uColWidth);
      FormatDrawings.BaseDataWidth = uColWidth;
      uColWidth = 44.0d;
      RegHelpers.ReadRegistryDouble(RegDrawings, "LockedWidth", ref uColWidth);
      FormatDrawings.LockedWidth = uColWidth;


      // Subscribed last, after all drawings widths are set.
      FormatDrawings.PropertyChanged += FormatBaseVM_PropertyChanged;

      // Reset before the signals selection is parsed.
      hSelectedIndex.Clear();
      if (RegHelpers.ReadRegistryString(RegSignals, "SelectedIndexes", ref uBuff))
      {
        var hArr = uBuff.Split(';');
        foreach (var h in hArr)
          if (int.TryParse(h, out uIndex))
            if (uIndex >= 0)
              hSelectedIndex.Add(uIndex);
      }

      // Signals sort takes the reordered items (SortSignals) rather than a column number.
      FormatSignals = new FormatSignalsVM(
          AddSignals,
          FormatSignal,
          OpenScriptSignal,
          ChangeStatusSignals,
          RemoveSignals,
          SortSignals,
          GetSignals(),
          hSelectedIndex.Distinct().ToArray()
          );
      // Name and input columns share the default 218, and status uses 40.
      uColWidth = 218.0d;
      RegHelpers.ReadRegistryDouble(RegSignals, "NameWidth", ref uColWidth);
      FormatSignals.NameWidth = uColWidth;
      uColWidth = 218.0d;
      RegHelpers.ReadRegistryDouble(RegSignals, "InputStringsWidth", ref uColWidth);
      FormatSignals.InputStringsWidth = uColWidth;
      uColWidth = 40.0d;
      RegHelpers.ReadRegistryDouble(RegSignals, "StatusWidth", ref uColWidth);
      FormatSignals.StatusWidth = uColWidth;

      // After this line all four children are wired into FormatBaseVM_PropertyChanged.
      FormatSignals.PropertyChanged += FormatBaseVM_PropertyChanged;

    }

    #endregion

    /// <summary>
    /// Asks the active tab's container to refresh itself and then replaces that child's rows with a
    /// fresh read. Only the active kind is reloaded, so other tabs keep their rows until they are
    /// selected. With a null container, or an index outside 0..3, nothing happens.
    /// </summary>
    public void UpdateCollection()
    {
      switch (SelectedIndexObject)
      {
        case 0:
          if (_instruments != null)
          {
            _instruments.UpdateContainer();
            // UpdateContainer runs first so that GetInstruments reads the refreshed container
            // state.
            FormatInstruments.ApplyCollection(GetInstruments());
          }
          break;
        case 1:
          if (_studies != null)
          {
            _studies.UpdateContainer();
            FormatStudies.ApplyCollection(GetStudies());
          }
          break;
        case 2:
          if (_drawings != null)
          {
            _drawings.UpdateContainer();
            FormatDrawings.ApplyCollection(GetDrawings());
          }
          break;
        case 3:
          if (_signals != null)
          {
            _signals.UpdateContainer();
            FormatSignals.ApplyCollection(GetSignals());
          }
          break;
      }
    }

    #region Commands and Command Methods

    #region Instruments

    /// <summary>
    /// Reads ItemsCount rows and columns 0..5 of each into InstrumentItem objects in container
    /// order. This makes an item's position in Items equal to the row index that Format and Remove
    /// later send to the container. Without a container it returns one fixed row.
    /// </summary>
    private InstrumentItem[] GetInstruments()
    {
      if (_instruments != null)
      {
        uint uRowsCount = _instruments.ItemsCount();
        uint uColsCount = _instruments.PropertiesCount();

        // The array length comes straight from ItemsCount, so zero rows give an empty array.
        InstrumentItem[] uArr = new InstrumentItem[uRowsCount];
        for (uint i = 0; i < uRowsCount; i++)
        {
          uArr[i] = new InstrumentItem(
            _instruments.ItemValue(i, 0),
            _instruments.ItemValue(i, 1),
            _instruments.ItemValue(i, 2),
            _instruments.ItemValue(i, 3),
            _instruments.ItemValue(i, 4),
            _instruments.ItemValue(i, 5));
        }
        return uArr;
      }
      // Built on each call, so DateTime.Now reflects the moment of the call.
      return new[]{
        new InstrumentItem("1", "EUR/RUR", "100 DaysBack", DateTime.Now.ToShortDateString(), "1 Day", "SubChart #1"),
      };
    }

    /// <summary>
    /// The container performs FOIA_Add with the caller's window handle and row 0, and the whole
    /// list is then re-read so the result holds whatever rows the container now reports.
    /// </summary>
    private InstrumentItem[] AddInstruments(IntPtr hwnd)
    {
      if (_instruments != null)
      {
        _instruments.Execute(hwnd.ToInt32(), 0, FormatObjectsItemsActionList.FOIA_Add, null);
        return GetInstruments();
      }
      // Without a container, Union appends one item whose first field is Count + 1, e.g. "3" when
      // two rows exist.
      return FormatInstruments.Items.Union(new[] {
        new InstrumentItem((FormatInstruments.Items.Count + 1).ToString(), "EUR/USD", "2 DaysBack", DateTime.Now.ToShortDateString(), "1 Minute", "SubChart #1"),
      }).ToArray();
    }

    /// <summary>
    /// Uses the item's index in Items as the container row. After FOIA_Format, that row is read
    /// back and applied to the same item object. Items not found in Items are ignored.
    /// </summary>
    private void FormatInstrument(IntPtr hwnd, InstrumentItem item)
    {
      if (_instruments != null)
      {
        if (FormatInstruments.Items.Contains(item))
        {
          // The cast is taken only after Contains succeeded, so IndexOf cannot be -1 here.
          uint uIndex = (uint)FormatInstruments.Items.IndexOf(item);
          _instruments.Execute(hwnd.ToInt32(), uIndex, FormatObjectsItemsActionList.FOIA_Format, null);
          item.ApplyData(
            _instruments.ItemValue(uIndex, 0),
            _instruments.ItemValue(uIndex, 1),
            _instruments.ItemValue(uIndex, 2),
            _instruments.ItemValue(uIndex, 3),
            _instruments.ItemValue(uIndex, 4),
            _instruments.ItemValue(uIndex, 5));
        }
      }
      else
      {
        // The fallback path only reports the command in a message box owned by the given window
        // handle.
        CustomMessageBox.Show(string.Format("Format Command for {0}", item), ProductPathInfo.ProductPathInfo.ProductName,
            CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, hwnd.ToInt32(),
            500, 400);
      }
    }

    /// <summary>
    /// Non-removable items are dropped first, and if none remain, no prompt is shown and nothing is
    /// removed. Every found item is removed locally, whether or not a container is attached.
    /// </summary>
    private void RemoveInstruments(IntPtr hwnd, InstrumentItem[] items)
    {
      if (FormatInstruments != null && items != null)
      {
        if (items.Any(el => el.IsRemovable))
        {
          items = items.Where(el => el.IsRemovable).ToArray();
          if (IsConfirmRemoveInstruments)
          {
            string uBuff = "";
            // At most three entries are listed as "Instrument (Interval)", with a trailing "..."
            // line beyond that; five items therefore show three lines and then the dots.
            if (items.Length > 3)
            {
              uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => string.Format("{0} ({1})", el.Instrument, el.Interval))));
            }
            else
            {
              uBuff = string.Join("\r\n", items.Select(el => string.Format("{0} ({1})", el.Instrument, el.Interval)));
            }
            // No is passed as the dialog's default result, and the window handle becomes its
            // owner.
            var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionRemove, GeneralResource._instruments), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
              FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
            // Either "not ask" answer turns the flag off in the registry, whichever of yes or no
            // was chosen.
            if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmRemoveInstruments = false;
            // No and NoNotAsk abort here before anything is removed; Yes and YesNotAsk carry on.
            if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
          }
          // Each index is looked up inside the loop because RemoveAt shifts later items. The
          // container receives the index the item has at that moment, after earlier removals in
          // this loop.
          foreach (var el in items)
          {
            int iIndex = FormatInstruments.Items.IndexOf(el);
            if (iIndex > -1)
            {
              if (_instruments != null)
              {
                // Handle 0 is passed instead of hwnd for removal.
                _instruments.Execute(0, (uint)iIndex, FormatObjectsItemsActionList.FOIA_Remove, null);
              }
              FormatInstruments.Items.RemoveAt(iIndex);
            }
          }
        }
      }
    }
    
    /// <summary>
    /// With a container, numProp is clamped to 0..5 (9 becomes 5, -2 becomes 0), the container
    /// sorts, and the re-read rows are returned.
    /// </summary>
    public InstrumentItem[] SortInstruments(int numProp)
    {
      if (_instruments != null)
      {
        if (numProp < 0) numProp = 0;
        if (numProp > 5) numProp = 5;
        _instruments.Sort((uint)numProp);
        return GetInstruments();
      }
      // Without a container, the in-memory items are ordered by the matching property; 0 and any
      // unlisted value fall to the Data ordering at the end.
      switch (numProp)
      {
        case 1:
          return FormatInstruments.Items.OrderBy(el => el.Instrument).ToArray();
        case 2:
          return FormatInstruments.Items.OrderBy(el => el.Range).ToArray();
        case 3:
          return FormatInstruments.Items.OrderBy(el => el.LastDate).ToArray();
        case 4:
          return FormatInstruments.Items.OrderBy(el => el.Interval).ToArray();
        case 5:
          return FormatInstruments.Items.OrderBy(el => el.SubChart).ToArray();
      }
      return FormatInstruments.Items.OrderBy(el => el.Data).ToArray();
    }

    #endregion

    #region Studies

    /// <summary>
    /// Reads ItemsCount study rows. Columns 0, 1, 3 and 4 are passed through as text, and column 2
    /// is decoded into the active, error and status-label values. Without a container it returns
    /// three fixed rows.
    /// </summary>
    private StudiesItem[] GetStudies()
    {
      if (_studies != null)
      {
        uint uRowsCount = _studies.ItemsCount();
        uint uColsCount = _studies.PropertiesCount();

        StudiesItem[] uArr = new StudiesItem[uRowsCount];
        for (uint i = 0; i < uRowsCount; i++)
        {
          string uStatr = _studies.ItemValue(i, 2);
          // Column 2 is compared case-insensitively: "on" sets active, "off" leaves it inactive,
          // and any other text marks an error.
          bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
          bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
          // Error rows get StudyError when the text is "error" and StudyUnverified otherwise,
          // while on/off rows get an empty label. For example, "ERROR" gives (active false, error
          // true, StudyError), and "" gives (false, true, StudyUnverified).
          string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
          uArr[i] = new StudiesItem(
            _studies.ItemValue(i, 0),
            _studies.ItemValue(i, 1),
            uActive,
            _studies.ItemValue(i, 3),
            _studies.ItemValue(i, 4),
            uError,
            uStatus);
        }
        return uArr;
      }
      return new[]{
        new StudiesItem("Average True Range", "(14, 14)", true, "SubChart #1", "1", false, "On"),
        new StudiesItem("Avg Close < Avg Open", "(14)", false, "SubChart #1", "1", false, "Off"),
        new StudiesItem("Format Text", "(14)", false, "SubChart #1", "1", true, "Error")
      };
    }

    /// <summary>
    /// Same flow as AddInstruments: FOIA_Add at row 0, then a full re-read of the studies.
    /// </summary>
    private StudiesItem[] AddStudies(IntPtr hwnd)
    {
      if (_studies != null)
      {
        _studies.Execute(hwnd.ToInt32(), 0, FormatObjectsItemsActionList.FOIA_Add, null);
        return GetStudies();
      }
      // Without a container, a fixed study row is appended through Union.
      return FormatStudies.Items.Union(new[] {
        new StudiesItem("Average True Range", "(14, 14)", true, "SubChart #1", "1", false, "On"),
      }).ToArray();
    }

    /// <summary>
    /// Same index-as-row flow as FormatInstrument, with column 2 decoded the same way as in
    /// GetStudies before ApplyData.
    /// </summary>
    private void FormatStudy(IntPtr hwnd, StudiesItem item)
    {
      if (_studies != null)
      {
        if (FormatStudies.Items.Contains(item))
        {
          uint uIndex = (uint)FormatStudies.Items.IndexOf(item);
          _studies.Execute(hwnd.ToInt32(), uIndex, FormatObjectsItemsActionList.FOIA_Format, null);
          string uStatr = _studies.ItemValue(uIndex, 2);
          bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
          bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
          string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
          item.ApplyData(
            _studies.ItemValue(uIndex, 0),
            _studies.ItemValue(uIndex, 1),
            uActive,
            _studies.ItemValue(uIndex, 3),
            _studies.ItemValue(uIndex, 4),
            uError,
            uStatus);
        }
      }
      else
      {
        CustomMessageBox.Show(string.Format("Format Command for {0}", item), ProductPathInfo.ProductPathInfo.ProductName,
            CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, hwnd.ToInt32(),
            500, 400);
      }
    }

    /// <summary>
    /// Sends FOIA_TechOpenScript for each given study found in Items and refreshes that item from
    /// its row afterwards; items not in Items are skipped. A null or empty array does nothing.
    /// </summary>
    private void OpenScriptStudy(IntPtr hwnd, StudiesItem[] items)
    {
      if (items != null && items.Any())
      {
        if (_studies != null)
        {
foreach (var item in items)
{
  if (FormatStudies.Items.Contains(item))
  {
          uint uIndex = (uint)FormatStudies.Items.IndexOf(item);

          _studies.Execute(hwnd.ToInt32(), uIndex, FormatObjectsItemsActionList.FOIA_TechOpenScript, null);
          string uStatr = _studies.ItemValue(uIndex, 2);
          bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
          bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
          string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
          item.ApplyData(
            _studies.ItemValue(uIndex, 0),
            _studies.ItemValue(uIndex, 1),
            uActive,
            _studies.ItemValue(uIndex, 3),
            _studies.ItemValue(uIndex, 4),
            uError,
            uStatus);
  }
}

        }
        else
        {
          // Without a container, a single message box lists every given item, one per line.
          System.Text.StringBuilder hBuffer = new System.Text.StringBuilder();
          foreach (var item in items)
            hBuffer.AppendLine(item.ToString());
          CustomMessageBox.Show(string.Format("Open Script Command for {0}", hBuffer), ProductPathInfo.ProductPathInfo.ProductName,
              CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, hwnd.ToInt32(),
              500, 400);
        }
      }
    }

    /// <summary>
    /// Toggles each given study through FOIA_Status with handle 0 and re-reads its row, or flips
    /// Status locally when there is no container. IsStatusChecked is raised on every path except an
    /// aborted prompt, including a null or empty items array.
    /// </summary>
    private void ChangeStatusStudies(IntPtr hwnd, StudiesItem[] items)
    {
      if (items != null && items.Any())
      {
        // The prompt appears only when the flag is set and the active child has more than one
        // selected row, so a single-row toggle never asks. The count comes from the active tab's
        // selection, not from items.
        if (IsConfirmSwitchStatusStudies && SelectedFormatObject.SelectedItems.Count > 1)
        {
          string uBuff = "";
          if (items.Length > 3)
          {
            // The prompt lists at most three names, adding a "..." line when there are more.
            uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => el.Name)));
          }
          else
          {
            uBuff = string.Join("\r\n", items.Select(el => el.Name));
          }
          var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionSwitchStatus, GeneralResource._studies), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
            FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
          // A "not ask" answer clears the studies switch flag for later calls, whichever yes/no
          // was chosen.
          if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmSwitchStatusStudies = false;
          if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
        }
        if (_studies != null)
        {
          foreach (var item in items)
          {
            if (FormatStudies.Items.Contains(item))
            {
              uint uIndex = (uint)FormatStudies.Items.IndexOf(item);
              // FOIA_Status is sent per item, so each selected study is handled on its own.
              _studies.Execute(0, uIndex, FormatObjectsItemsActionList.FOIA_Status, null);
              string uStatr = _studies.ItemValue(uIndex, 2);
              bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
              bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
              string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
              item.ApplyData(
                _studies.ItemValue(uIndex, 0),
                _studies.ItemValue(uIndex, 1),
                uActive,
                _studies.ItemValue(uIndex, 3),
                _studies.ItemValue(uIndex, 4),
                uError,
                uStatus);
            }
          }
        }
        else
        {
          // In the local branch only items present in Items are flipped.
          System.Text.StringBuilder hBuffer = new System.Text.StringBuilder();
          foreach (var item in items)
          {
            if (FormatStudies.Items.Contains(item))
            {
              item.Status = !item.Status;
              hBuffer.AppendLine(string.Format("Change Status Command for {0} = {1}", item, item.Status));
            }
          }
        }
      }
      OnPropertyChanged(() => IsStatusChecked);
    }

    /// <summary>
    /// Asks for confirmation when the flag is set, then removes each listed study that is present
    /// in Items. When a container exists, a study is removed locally only after the container's row
    /// count shows it was dropped.
    /// </summary>
    private void RemoveStudies(IntPtr hwnd, StudiesItem[] items)
    {
      if (FormatStudies != null && items != null && items.Any())
      {
        if (IsConfirmRemoveStudies)
        {
          string uBuff = "";
          if (items.Length > 3)
          {
            uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => el.Name)));
          }
          else
          {
            uBuff = string.Join("\r\n", items.Select(el => el.Name));
          }
          var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionRemove, GeneralResource._studies), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
            FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
          if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmRemoveStudies = false;
          if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
        }
        foreach (var el in items)
        {
          int iIndex = FormatStudies.Items.IndexOf(el);
          if (iIndex > -1)
          {
            if (_studies != null)
            {
              _studies.Execute(0, (uint)iIndex, FormatObjectsItemsActionList.FOIA_Remove, null);
              // The container count is compared with the local count. If they are still equal, the
              // container kept the row, so the local item stays and the loop moves on. For
              // example, with 5 local rows, a reported count of 4 leads to RemoveAt, while 5
              // leaves the item in place.
              bool RemovalIsFailed = _studies.ItemsCount() == (uint)FormatStudies.Items.Count;
              if (RemovalIsFailed) continue;
            }
            FormatStudies.Items.RemoveAt(iIndex);
          }
        }
      }
    }

    /// <summary>
    /// With a container, numProp is clamped to 0..4 before sorting, e.g. 7 becomes 4.
    /// </summary>
    public StudiesItem[] SortStudies(int numProp)
    {
      if (_studies != null)
      {
        if (numProp < 0) numProp = 0;
        if (numProp > 4) numProp = 4;
        _studies.Sort((uint)numProp);
        return GetStudies();
      }
      // Without a container, 1..4 order by input strings, status, sub-chart and base data, and
      // every other value orders by Name.
      switch (numProp)
      {
        case 1:
          return FormatStudies.Items.OrderBy(el => el.InputStrings).ToArray();
        case 2:
          return FormatStudies.Items.OrderBy(el => el.Status).ToArray();
        case 3:
          return FormatStudies.Items.OrderBy(el => el.SubChart).ToArray();
        case 4:
          return FormatStudies.Items.OrderBy(el => el.BaseData).ToArray();
      }
      return FormatStudies.Items.OrderBy(el => el.Name).ToArray();
    }

    #endregion

    #region Drawings

    /// <summary>
    /// Column 0 equal to "on" (any case) gives Status and column 5 equal to "on" gives Locked.
    /// Columns 4 and 3 are passed in that order, 4 before 3, and FormatDrawing,
    /// ChangeStatusDrawings and ChangeLockedDrawings repeat that same order, so any change here
    /// must be made in all four places.
    /// </summary>
    private DrawingsItem[] GetDrawings()
    {
      if (_drawings != null)
      {
        uint uRowsCount = _drawings.ItemsCount();
        uint uColsCount = _drawings.PropertiesCount();

        DrawingsItem[] uArr = new DrawingsItem[uRowsCount];
        for (uint i = 0; i < uRowsCount; i++)
        {
          uArr[i] = new DrawingsItem(
            string.Equals(_drawings.ItemValue(i, 0), "on", StringComparison.InvariantCultureIgnoreCase),
            _drawings.ItemValue(i, 1),
            _drawings.ItemValue(i, 2),
            _drawings.ItemValue(i, 4),
            _drawings.ItemValue(i, 3),
            string.Equals(_drawings.ItemValue(i, 5), "on", StringComparison.InvariantCultureIgnoreCase)
            );
        }
        return uArr;
      }
      // Without a container, two fixed drawing rows are returned.
      return new[]{
        new DrawingsItem(true, "1", "Trend Line", "SubChart #1", "1-EUR/USD", false),
        new DrawingsItem(true, "1", "Andrews' Pitchfork", "SubChart #1", "1-EUR/USD", false)
      };
    }

    /// <summary>
    /// Same index-as-row flow as FormatInstrument, rebuilding the drawing from columns 0..5 with
    /// the on-checks and the 4-before-3 order of GetDrawings.
    /// </summary>
    private void FormatDrawing(IntPtr hwnd, DrawingsItem item)
    {
      if (_drawings != null)
      {
        if (FormatDrawings.Items.Contains(item))
        {
          uint uIndex = (uint)FormatDrawings.Items.IndexOf(item);
          _drawings.Execute(hwnd.ToInt32(), uIndex, FormatObjectsItemsActionList.FOIA_Format, null);
          item.ApplyData(
            string.Equals(_drawings.ItemValue(uIndex, 0), "on", StringComparison.InvariantCultureIgnoreCase),
            _drawings.ItemValue(uIndex, 1),
            _drawings.ItemValue(uIndex, 2),
            _drawings.ItemValue(uIndex, 4),
            _drawings.ItemValue(uIndex, 3),
            string.Equals(_drawings.ItemValue(uIndex, 5), "on", StringComparison.InvariantCultureIgnoreCase)
            );
        }
      }
      else
      {
        CustomMessageBox.Show(string.Format("Format Command for {0}", item), ProductPathInfo.ProductPathInfo.ProductName,
            CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, hwnd.ToInt32(),
            500, 400);
      }
    }

    /// <summary>
    /// Same confirmation and toggle flow as ChangeStatusStudies, but using the drawings flag and
    /// resource text and sending FOIA_Status to the drawings container.
    /// </summary>
    private void ChangeStatusDrawings(IntPtr hwnd, DrawingsItem[] items)
    {
      if (items != null && items.Any())
      {
        // As with studies, the prompt depends on the active child's selection count being above
        // one.
        if (IsConfirmSwitchStatusDrawings && SelectedFormatObject.SelectedItems.Count > 1)
        {
          string uBuff = "";
          if (items.Length > 3)
          {
            uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => el.Name)));
          }
          else
          {
            uBuff = string.Join("\r\n", items.Select(el => el.Name));
          }
          var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionSwitchStatus, GeneralResource._drawings), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
            FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
          if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmSwitchStatusDrawings = false;
          if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
        }
        if (_drawings != null)
        {
          foreach (var item in items)
          {
            if (FormatDrawings.Items.Contains(item))
            {
              uint uIndex = (uint)FormatDrawings.Items.IndexOf(item);
              // Handle 0 is sent, so the status change happens without an owner window.
              _drawings.Execute(0, uIndex, FormatObjectsItemsActionList.FOIA_Status, null);
              item.ApplyData(
                string.Equals(_drawings.ItemValue(uIndex, 0), "on", StringComparison.InvariantCultureIgnoreCase),
                _drawings.ItemValue(uIndex, 1),
                _drawings.ItemValue(uIndex, 2),
                _drawings.ItemValue(uIndex, 4),
                _drawings.ItemValue(uIndex, 3),
                string.Equals(_drawings.ItemValue(uIndex, 5), "on", StringComparison.InvariantCultureIgnoreCase)
                );
            }
          }
        }
        else
        {
          System.Text.StringBuilder hBuffer = new System.Text.StringBuilder();
          foreach (var item in items)
          {
            if (FormatDrawings.Items.Contains(item))
            {
              // Local fallback: Status is flipped in place on the item object.
              item.Status = !item.Status;
              hBuffer.AppendLine(string.Format("Change Status Command for {0} = {1}", item, item.Status));
            }
          }
        }
      }
      OnPropertyChanged(() => IsStatusChecked);
    }

    /// <summary>
    /// Takes no window handle and shows no confirmation. It sends FOIA_Lock for each listed drawing
    /// found in Items and re-reads its row, or flips Locked locally when there is no container, and
    /// then raises IsLockChecked.
    /// </summary>
    private void ChangeLockedDrawings(DrawingsItem[] items)
    {
      if (_drawings != null)
      {
        foreach (var item in items)
        {
          if (FormatDrawings.Items.Contains(item))
          {
            uint uIndex = (uint)FormatDrawings.Items.IndexOf(item);
            // The row index is the item's current position in FormatDrawings.Items.
            _drawings.Execute(0, uIndex, FormatObjectsItemsActionList.FOIA_Lock, null);
            item.ApplyData(
              string.Equals(_drawings.ItemValue(uIndex, 0), "on", StringComparison.InvariantCultureIgnoreCase),
              _drawings.ItemValue(uIndex, 1),
              _drawings.ItemValue(uIndex, 2),
              _drawings.ItemValue(uIndex, 4),
              _drawings.ItemValue(uIndex, 3),
              string.Equals(_drawings.ItemValue(uIndex, 5), "on", StringComparison.InvariantCultureIgnoreCase)
              );
          }
        }
      }
      else
      {
        System.Text.StringBuilder hBuffer = new System.Text.StringBuilder();
        foreach (var item in items)
        {
          if (FormatDrawings.Items.Contains(item))
          {
            item.Locked = !item.Locked;
            hBuffer.AppendLine(string.Format("Change Locked Command for {0} = {1}", item, item.Status));
          }
        }
      }
      // Raised after the loop so the toolbar's lock state reflects the new Locked values.
      OnPropertyChanged(() => IsLockChecked);
    }

    /// <summary>
    /// Asks for confirmation when the flag is set, then removes every listed drawing found in
    /// Items. Each one is sent FOIA_Remove and removed locally right after, without re-reading the
    /// container count as RemoveStudies does.
    /// </summary>
    private void RemoveDrawings(IntPtr hwnd, DrawingsItem[] items)
    {
      if (FormatDrawings != null && items != null && items.Any())
      {
        if (IsConfirmRemoveDrawings)
        {
          string uBuff = "";
          if (items.Length > 3)
          {
            uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => el.Name)));
          }
          else
          {
            uBuff = string.Join("\r\n", items.Select(el => el.Name));
          }
          var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionRemove, GeneralResource._drawings), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
            FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
          // A "not ask" answer clears the drawings removal flag whatever the yes/no choice.
          if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmRemoveDrawings = false;
          if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
        }
        foreach (var el in items)
        {
          int iIndex = FormatDrawings.Items.IndexOf(el);
          if (iIndex > -1)
          {
            if (_drawings != null)
            {
              _drawings.Execute(0, (uint)iIndex, FormatObjectsItemsActionList.FOIA_Remove, null);
            }
            FormatDrawings.Items.RemoveAt(iIndex);
          }
        }
      }
    }

    /// <summary>
    /// With a container, numProp is clamped to 0..5 and the container sorts. Without one, 1..5
    /// order by number, name, base data, sub-chart and locked, and anything else orders by Status.
    /// </summary>
    public DrawingsItem[] SortDrawings(int numProp)
    {
      if (_drawings != null)
      {
        if (numProp < 0) numProp = 0;
        if (numProp > 5) numProp = 5;
        _drawings.Sort((uint)numProp);
        return GetDrawings();
      }
      switch (numProp)
      {
        case 1:
          return FormatDrawings.Items.OrderBy(el => el.Number).ToArray();
        case 2:
          return FormatDrawings.Items.OrderBy(el => el.Name).ToArray();
        case 3:
          return FormatDrawings.Items.OrderBy(el => el.BaseData).ToArray();
        case 4:
          return FormatDrawings.Items.OrderBy(el => el.SubChart).ToArray();
        case 5:
          return FormatDrawings.Items.OrderBy(el => el.Locked).ToArray();
      }
      return FormatDrawings.Items.OrderBy(el => el.Status).ToArray();
    }

    #endregion

    #region Signals

    /// <summary>
    /// Same column-2 decoding as GetStudies, using the same StudyError and StudyUnverified labels,
    /// but only columns 0 and 1 are read besides it. Without a container it returns three fixed
    /// rows.
    /// </summary>
    private SignalsItem[] GetSignals()
    {
      if (_signals != null)
      {
        uint uRowsCount = _signals.ItemsCount();
        uint uColsCount = _signals.PropertiesCount();

        SignalsItem[] uArr = new SignalsItem[uRowsCount];
        for (uint i = 0; i < uRowsCount; i++)
        {
          string uStatr = _signals.ItemValue(i, 2);
          bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
          bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
          string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
          uArr[i] = new SignalsItem(
            _signals.ItemValue(i, 0),
            _signals.ItemValue(i, 1),
            uActive,
            uError,
            uStatus);
        }
        return uArr;
      }
      return new[]{
        new SignalsItem("Bollinger Bands LE", "(close, close, 20, 2)", true, false, "On"),
        new SignalsItem("Bollinger Bands SE", "(close, close, 10, 1)", false, false, "Off"),
        new SignalsItem("My Signal", "(close, close, 10, 1)", false, true, "Error")
      };
    }

    /// <summary>
    /// FOIA_Add at row 0 followed by a full re-read, or one fixed row appended via Union without a
    /// container.
    /// </summary>
    private SignalsItem[] AddSignals(IntPtr hwnd)
    {
      if (_signals != null)
      {
        _signals.Execute(hwnd.ToInt32(), 0, FormatObjectsItemsActionList.FOIA_Add, null);
        return GetSignals();
      }
      return FormatSignals.Items.Union(new[] {
        new SignalsItem("Bollinger Bands LE", "(close, close, 20, 2)", true, false, "On"),
      }).ToArray();
    }

    /// <summary>
    /// The only format action wrapped in try/catch. An exception from the container call or
    /// ApplyData is written with Trace.TraceError and reported through Trace.Assert(false) with the
    /// message and stack trace, instead of propagating to the caller.
    /// </summary>
    private void FormatSignal(IntPtr hwnd, SignalsItem item)
    {
      if (_signals != null)
      {
        try
        {
          if (FormatSignals.Items.Contains(item))
          {
            uint uIndex = (uint)FormatSignals.Items.IndexOf(item);
            _signals.Execute(hwnd.ToInt32(), uIndex, FormatObjectsItemsActionList.FOIA_Format, null);
            string uStatr = _signals.ItemValue(uIndex, 2);
            bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
            bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
            string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
            item.ApplyData(
              _signals.ItemValue(uIndex, 0),
              _signals.ItemValue(uIndex, 1),
              uActive, uError, uStatus);
          }
        }
        catch (Exception ex)
        {
          System.Diagnostics.Trace.TraceError(ex.Message);
          System.Diagnostics.Trace.Assert(false, string.Format("{0}\n{1}", ex.Message, ex.StackTrace));
        }
      }
      else
      {
        // Without a container, only a message box is shown.
        CustomMessageBox.Show(string.Format("Format Command for {0}", item), ProductPathInfo.ProductPathInfo.ProductName,
            CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, hwnd.ToInt32(),
            500, 400);
      }
    }

    /// <summary>
    /// Same flow as OpenScriptStudy: FOIA_TechOpenScript per signal found in Items, then a re-read
    /// of that row.
    /// </summary>
    private void OpenScriptSignal(IntPtr hwnd, SignalsItem[] items)
    {
      if (items != null && items.Any())
      {
        if (_signals != null)
        {
          foreach (var item in items)
          {
            if (FormatSignals.Items.Contains(item))
            {
              uint uIndex = (uint)FormatSignals.Items.IndexOf(item);
              _signals.Execute(hwnd.ToInt32(), uIndex, FormatObjectsItemsActionList.FOIA_TechOpenScript, null);
              string uStatr = _signals.ItemValue(uIndex, 2);
              bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
              bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
              string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
              item.ApplyData(
                _signals.ItemValue(uIndex, 0),
                _signals.ItemValue(uIndex, 1),
                uActive, uError, uStatus);
            }
          }
        }
        else
        {
          // Without a container, one message box lists all given signals, one per line.
          System.Text.StringBuilder hBuffer = new System.Text.StringBuilder();
          foreach (var item in items)
            hBuffer.AppendLine(item.ToString());
          CustomMessageBox.Show(string.Format("Open Script Command for {0}", hBuffer), ProductPathInfo.ProductPathInfo.ProductName,
              CustomMessageBoxButtons.OK, CustomMessageBoxImage.Information, CustomMessageBoxResult.OK, hwnd.ToInt32(),
              500, 400);
        }
      }
    }

    /// <summary>
    /// Toggles each given signal through FOIA_Status and re-reads its row, or flips Status locally
    /// without a container. The prompt reads and clears IsConfirmSwitchStatusStudies, uses the
    /// studies resource text, and is triggered by items.Length &gt; 1 rather than by the active
    /// selection count.
    /// </summary>
    private void ChangeStatusSignals(IntPtr hwnd, SignalsItem[] items)
    {
      if (items != null && items.Any())
      {
        if (IsConfirmSwitchStatusStudies && items.Length > 1)
        {
          string uBuff = "";
          if (items.Length > 3)
          {
            uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => el.Name)));
          }
          else
          {
            uBuff = string.Join("\r\n", items.Select(el => el.Name));
          }
          var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionSwitchStatus, GeneralResource._studies), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
            FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
          if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmSwitchStatusStudies = false;
          if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
        }
        if (_signals != null)
        {
          foreach (var item in items)
          {
            if (FormatSignals.Items.Contains(item))
            {
              uint uIndex = (uint)FormatSignals.Items.IndexOf(item);
              // Handle 0 is sent, matching the other status toggles.
              _signals.Execute(0, uIndex, FormatObjectsItemsActionList.FOIA_Status, null);
              string uStatr = _signals.ItemValue(uIndex, 2);
              bool uActive = string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase);
              bool uError = !string.Equals(uStatr, "on", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(uStatr, "off", StringComparison.InvariantCultureIgnoreCase);
              string uStatus = uError ? string.Equals(uStatr, "error", StringComparison.InvariantCultureIgnoreCase) ? GeneralResource.StudyError : GeneralResource.StudyUnverified : "";
              item.ApplyData(
                _signals.ItemValue(uIndex, 0),
                _signals.ItemValue(uIndex, 1),
                uActive, uError, uStatus);
            }
          }
        }
        else
        {
          System.Text.StringBuilder hBuffer = new System.Text.StringBuilder();
          foreach (var item in items)
          {
            if (FormatSignals.Items.Contains(item))
            {
              item.Status = !item.Status;
              hBuffer.AppendLine(string.Format("Change Status Command for {0} = {1}", item, item.Status));
            }
          }
        }
      }
      OnPropertyChanged(() => IsStatusChecked);
      // A status change can alter whether any signal is on and free of error, so IsOptimizeEnabled
      // is raised alongside IsStatusChecked.
      OnPropertyChanged(() => IsOptimizeEnabled);
    }

    /// <summary>
    /// Same confirmation and count-checked removal as RemoveStudies, applied to signals.
    /// IsOptimizeEnabled is raised afterwards, even when nothing was removed, but not when the
    /// prompt aborts.
    /// </summary>
    private void RemoveSignals(IntPtr hwnd, SignalsItem[] items)
    {
      if (FormatSignals != null && items != null && items.Any())
      {
        if (IsConfirmRemoveSignals)
        {
          string uBuff = "";
          if (items.Length > 3)
          {
            uBuff = string.Format("{0}\r\n...", string.Join("\r\n", items.Take(3).Select(el => el.Name)));
          }
          else
          {
            uBuff = string.Join("\r\n", items.Select(el => el.Name));
          }
          var uConfirmResult = FormatObjectsConfirmView.Show(string.Format(GeneralResource.QuestionRemove, GeneralResource._signals), uBuff, ProductPathInfo.ProductPathInfo.ProductName,
            FormatObjectsConfirmViewResult.No, null, hwnd.ToInt64(), 800, double.NaN, double.NaN, double.NaN, SizeToContent.WidthAndHeight);
          if (uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk || uConfirmResult == FormatObjectsConfirmViewResult.YesNotAsk) IsConfirmRemoveSignals = false;
          if (uConfirmResult == FormatObjectsConfirmViewResult.No || uConfirmResult == FormatObjectsConfirmViewResult.NoNotAsk) return;
        }
        foreach (var el in items)
        {
          int iIndex = FormatSignals.Items.IndexOf(el);
          if (iIndex > -1)
          {
            if (_signals != null)
            {
              _signals.Execute(0, (uint)iIndex, FormatObjectsItemsActionList.FOIA_Remove, null);
              // A count still equal to the local one means the container kept the row, so the
              // local item is not removed.
              bool RemovalIsFailed = _signals.ItemsCount() == (uint)FormatSignals.Items.Count;
              if (RemovalIsFailed) continue;
            }
            FormatSignals.Items.RemoveAt(iIndex);
          }
        }
      }
      OnPropertyChanged(() => IsOptimizeEnabled);
    }

    /// <summary>
    /// Receives the signals in their new order. Each item whose current index in Items differs from
    /// its new position i is sent FOIA_SignalPriority, with the old index as the row and i as the
    /// extra argument. For example, items [B, A] against Items [A, B] send (row 1, 0) for B and
    /// (row 0, 1) for A. Items itself is not reordered here.
    /// </summary>
    private void SortSignals(SignalsItem[] items)
    {
      if (FormatSignals != null && items != null && items.Any())
      {
        for (int i = 0; i < items.Length; i++)
        {
          var item = items[i];
          var uIndex = FormatSignals.Items.IndexOf(item);
          // Items missing from the list (index -1) and items already in place are skipped.
          if (uIndex > -1 && uIndex != i)
          {
            if (_signals != null)
            {
              _signals.Execute(0, (uint)uIndex, FormatObjectsItemsActionList.FOIA_SignalPriority, (uint)i);
            }
          }
        }

        if (_signals != null)
        {
          // Sent once after the loop, even when no item moved, and only when items was non-empty.
          _signals.Execute(0, 0, FormatObjectsItemsActionList.FOIA_SignalFixPriorities, 0);
        }
      }
    }
    #endregion

    /// <summary>
    /// Events from children that are not active are ignored. For the active child, each changed
    /// property name is mapped onto the forwarding property of this class with the same meaning.
    /// Names are compared through Notify.GetPropertyName, except "Items", which is matched as a
    /// literal, case-insensitively.
    /// </summary>
    void FormatBaseVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      IFormatBaseVM fbVM = (sender as IFormatBaseVM);
      // Reference comparison against the active child; a sender that is not an IFormatBaseVM
      // becomes null and matches only if SelectedFormatObject is null too.
      if (fbVM == SelectedFormatObject)
      {
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.IsSelectedAny)))
          OnPropertyChanged(() => IsSelectedAny);
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.IsSelectedAll)))
          OnPropertyChanged(() => IsSelectedAll);
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.SelectedCount)))
          OnPropertyChanged(() => IsSelectedOne);
        // A change of selection, selected item, selected count or list can change the distinct
        // Status or Locked set, so both checked flags are re-raised.
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.SelectedItem))
          || string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.SelectedItems))
          || string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.SelectedCount))
          || string.Equals(e.PropertyName, "Items", StringComparison.InvariantCultureIgnoreCase)
          )
        {
          OnPropertyChanged(() => IsLockChecked);
          OnPropertyChanged(() => IsStatusChecked);
        }
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.IsSelectedAnyRemovable)))
          OnPropertyChanged(() => IsSelectedAnyRemovable);
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.IsSelectedFormat)))
          OnPropertyChanged(() => IsSelectedFormat);
        if (string.Equals(e.PropertyName, Notify.GetPropertyName(() => fbVM.IsSelectedStatus)))
          OnPropertyChanged(() => IsSelectedStatus);
        // IsOptimizeEnabled depends only on the signals list, so it is re-raised when the signals
        // child's Items changes, and only while that child is active.
        if (fbVM is FormatSignalsVM && string.Equals(e.PropertyName, "Items", StringComparison.InvariantCultureIgnoreCase))
        {
          OnPropertyChanged(() => IsOptimizeEnabled);
        }
      }
    }

    #region Common Commands

    /// <summary>
    /// Each get creates a new BaseCommand. When the parameter is a Window, its HWND is obtained
    /// through WindowInteropHelper; otherwise handle 0 is sent. Nothing happens without a signals
    /// container.
    /// </summary>
    public ICommand StrategyPropertiesCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              if (_signals != null)
              {
                int uhwnd = 0;
                if (x is Window)
                  uhwnd = new WindowInteropHelper(x as Window).Handle.ToInt32();
                _signals.Execute(uhwnd, 0, FormatObjectsItemsActionList.FOIA_StrategyProps, null);
              }
            }
          );
      }
    }

    #endregion

    #region Instruments, Studies, Drawings, Signals Commands

    /// <summary>
    /// The active child is resolved when the command runs, not when it is created, so a command
    /// obtained earlier still follows later tab changes.
    /// </summary>
    public ICommand FormatCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              SelectedFormatObject.FormatCommand.Execute(x);
            }
          );
      }
    }

    /// <summary>
    /// Forwards to the active child's AddCommand.
    /// </summary>
    public ICommand AddCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              SelectedFormatObject.AddCommand.Execute(x);
            }
          );
      }
    }

    /// <summary>
    /// Forwards to the active child's RemoveCommand, which reaches one of the Remove* methods.
    /// </summary>
    public ICommand DeleteCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              SelectedFormatObject.RemoveCommand.Execute(x);
            }
          );
      }
    }

    /// <summary>
    /// Selects every row of the active child only.
    /// </summary>
    public ICommand SelectAllCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              SelectedFormatObject.SelectAll();
            }
          );
      }
    }

    #endregion

    /// <summary>
    /// Always act on FormatSignals, whatever tab is active.
    /// </summary>
    public ICommand MoveUpCommand { get { return new BaseCommand(x => FormatSignals.MoveUp()); } }
    public ICommand MoveDownCommand { get { return new BaseCommand(x => FormatSignals.MoveDown()); } }

    #region Signals Commands

    /// <summary>
    /// Instruments carry no status, so on that tab this does nothing.
    /// </summary>
    public ICommand StatusCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              if (SelectedFormatObject is FormatDrawingsVM) (SelectedFormatObject as FormatDrawingsVM).StatusCommand.Execute(x);
              else if (SelectedFormatObject is FormatStudiesVM) (SelectedFormatObject as FormatStudiesVM).StatusCommand.Execute(x);
              else if (SelectedFormatObject is FormatSignalsVM) (SelectedFormatObject as FormatSignalsVM).StatusCommand.Execute(x);
            }
          );
      }
    }

    /// <summary>
    /// Only drawings can be locked; on any other tab this does nothing.
    /// </summary>
    public ICommand LockedCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              if (SelectedFormatObject is FormatDrawingsVM) (SelectedFormatObject as FormatDrawingsVM).LockedCommand.Execute(x);
            }
          );
      }
    }

    /// <summary>
    /// Only studies and signals have scripts; on the other tabs this does nothing.
    /// </summary>
    public ICommand ScriptCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              if (SelectedFormatObject is FormatStudiesVM) (SelectedFormatObject as FormatStudiesVM).ScriptCommand.Execute(x);
              else if (SelectedFormatObject is FormatSignalsVM) (SelectedFormatObject as FormatSignalsVM).ScriptCommand.Execute(x);
            }
          );
      }
    }
    /// <summary>
    /// Requires a signals container and at least one signal. After FOIA_StrategyOptimize,
    /// UpdateCollection reloads only the active tab, so the signals rows are refreshed only while
    /// the signals tab is active.
    /// </summary>
    public ICommand OptimizeCommand
    {
      get
      {
        return new BaseCommand(
            x =>
            {
              if (_signals != null && FormatSignals.Items.Any())
              {
                int uhwnd = 0;
                if (x is Window)
                  uhwnd = new WindowInteropHelper(x as Window).Handle.ToInt32();
                _signals.Execute(uhwnd, 0, FormatObjectsItemsActionList.FOIA_StrategyOptimize, null);
                UpdateCollection();
              }
            }
            );
      }
    }
    #endregion

    #endregion

    /// <summary>
    /// Saves each child's selection (in the semicolon-joined form Init parses) and its column
    /// widths, unsubscribes it and clears the property, then releases the four containers. Every
    /// block is null-guarded, so a second call does nothing further.
    /// </summary>
    public override void Dispose()
    {
      if (FormatInstruments != null)
      {
        // For example, selected indexes 0, 3 and 4 are stored as "0;3;4".
        RegHelpers.SaveRegistryString(RegInstruments, "SelectedIndexes", string.Join(";", FormatInstruments.SelectedIndexes));
        RegHelpers.SaveRegistryDouble(RegInstruments, "DataWidth", FormatInstruments.DataWidth);
        RegHelpers.SaveRegistryDouble(RegInstruments, "InstrumentWidth", FormatInstruments.InstrumentWidth);
        RegHelpers.SaveRegistryDouble(RegInstruments, "RangeWidth", FormatInstruments.RangeWidth);
        RegHelpers.SaveRegistryDouble(RegInstruments, "LastDateWidth", FormatInstruments.LastDateWidth);
        RegHelpers.SaveRegistryDouble(RegInstruments, "IntervalWidth", FormatInstruments.IntervalWidth);
        RegHelpers.SaveRegistryDouble(RegInstruments, "SubChartWidth", FormatInstruments.SubChartWidth);

        // Unsubscribed before being cleared, so this instance stops receiving events from the
        // child.
        FormatInstruments.PropertyChanged -= FormatBaseVM_PropertyChanged;
        FormatInstruments = null;
      }
      if (FormatStudies != null)
      {
        RegHelpers.SaveRegistryString(RegStudies, "SelectedIndexes", string.Join(";", FormatStudies.SelectedIndexes));
        RegHelpers.SaveRegistryDouble(RegStudies, "NameWidth", FormatStudies.NameWidth);
        RegHelpers.SaveRegistryDouble(RegStudies, "InputStringsWidth", FormatStudies.InputStringsWidth);
        RegHelpers.SaveRegistryDouble(RegStudies, "StatusWidth", FormatStudies.StatusWidth);
        RegHelpers.SaveRegistryDouble(RegStudies, "SubChartWidth", FormatStudies.SubChartWidth);
        RegHelpers.SaveRegistryDouble(RegStudies, "BaseDataWidth", FormatStudies.BaseDataWidth);

        FormatStudies.PropertyChanged -= FormatBaseVM_PropertyChanged;
        FormatStudies = null;
      }
      if (FormatDrawings != null)
      {
        RegHelpers.SaveRegistryString(RegDrawings, "SelectedIndexes", string.Join(";", FormatDrawings.SelectedIndexes));
        RegHelpers.SaveRegistryDouble(RegDrawings, "StatusWidth", FormatDrawings.StatusWidth);
        RegHelpers.SaveRegistryDouble(RegDrawings, "NumberWidth", FormatDrawings.NumberWidth);
        RegHelpers.SaveRegistryDouble(RegDrawings, "NameWidth", FormatDrawings.NameWidth);
        RegHelpers.SaveRegistryDouble(RegDrawings, "SubChartWidth", FormatDrawings.SubChartWidth);
        RegHelpers.SaveRegistryDouble(RegDrawings, "BaseDataWidth", FormatDrawings.BaseDataWidth);
        RegHelpers.SaveRegistryDouble(RegDrawings, "LockedWidth", FormatDrawings.LockedWidth);

        FormatDrawings.PropertyChanged -= FormatBaseVM_PropertyChanged;
        FormatDrawings = null;
      }
      if (FormatSignals != null)
      {
        RegHelpers.SaveRegistryString(RegSignals, "SelectedIndexes", string.Join(";", FormatSignals.SelectedIndexes));
        RegHelpers.SaveRegistryDouble(RegSignals, "NameWidth", FormatSignals.NameWidth);
        RegHelpers.SaveRegistryDouble(RegSignals, "InputStringsWidth", FormatSignals.InputStringsWidth);
        RegHelpers.SaveRegistryDouble(RegSignals, "StatusWidth", FormatSignals.StatusWidth);

        FormatSignals.PropertyChanged -= FormatBaseVM_PropertyChanged;
        FormatSignals = null;
      }
      // Containers are released only after all four children have been saved and detached; each
      // field is cleared after release, so no later call reaches a released object through it.
      if (_instruments != null)
      {
        COMUtils.ReleaseComRef(_instruments);
        _instruments = null;
      }
      if (_studies != null)
      {
        COMUtils.ReleaseComRef(_studies);
        _studies = null;
      }
      if (_drawings != null)
      {
        COMUtils.ReleaseComRef(_drawings);
        _drawings = null;
      }
      if (_signals != null)
      {
        COMUtils.ReleaseComRef(_signals);
        _signals = null;
      }
    }

  }
}
