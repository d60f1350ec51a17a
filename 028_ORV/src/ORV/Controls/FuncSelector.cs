/*
 * Keeps one SeriaAttr per function name of the loaded result data and holds the chart display
 * options: legend, smoothing, 2D mode, gradient colors, the single-function choice and its view
 * limit. Assigning ORData builds the items and then restores settings from the registry. Those
 * settings include per-function state kept in a FuncSelectorState snapshot (_default), which can
 * also be saved to and loaded from a binary file. Most options raise their own event only when the
 * value really changes. Each item's PropertyChanged is forwarded as VisibleChange or ColorChange,
 * carrying the item's index.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using ProductPathInfo;
using BrineLia;
using OxyPlot.Wpf;
using OxyPlot;
using ORV.Controls.Chart2D_OxyPlot.FunctionSelectorState;
using ORV.OResultData;

namespace ORV.Controls
{
	/// <summary>
	/// Items are added only by FillSeries, in FuncNames order, so an item's Index equals its
	/// position when the collection is filled once.
	/// </summary>
	public class FuncSelector : ObservableCollection<SeriaAttr>
	{
		/// <summary>
		/// Carries the Index of the SeriaAttr whose visibility or color changed, taken from
		/// attr.Index in AttrOnPropertyChanged.
		/// </summary>
		public class IndexEventArg
		{
			public IndexEventArg(int idx)
			{
				Index = idx;
			}			
			public int Index { get; private set; }
		}
		public delegate void NotifyIndexPropEvet(object sender, IndexEventArg arg);
		/// <summary>
		/// These are public delegate fields, so subscribers combine them with +=. They are raised
		/// from OnColorChange and OnVivibleChange.
		/// </summary>
		public NotifyIndexPropEvet ColorChange;
		public NotifyIndexPropEvet VisibleChange;
		IORData _data;
		public IORData ORData 
		{ 
			get
			{
				return _data;
			}
			// The order matters: FillSeries must create the items before LoadFromRegistry applies
			// the stored per-function state to them. FillSeries reads value.FuncNames, so a null
			// value throws.
			set
			{
				_data = value;
				FillSeries();
				LoadFromRegistry();
			}
		}		
		public EventHandler LegendVisibleChange;
		bool _isLegendVisible;
		public bool IsLegendVisible
		{
			get { return _isLegendVisible; }
			// The event fires only on a real change, so assigning the current value raises
			// nothing.
			set
			{
				if (value != _isLegendVisible && _isLegendVisible != value)
				{
					_isLegendVisible = value;
					if (LegendVisibleChange != null)
						LegendVisibleChange(this, new EventArgs());					
				}
			}
		}

		/// <summary>
		/// Starts at 50. The setter is private, so only LoadFromRegistry changes it, using a
		/// registry fallback of 50.
		/// </summary>
		int _singleFuncMaxCountView = 50;
		public int SingleFuncMaxCountView
		{
			get { return _singleFuncMaxCountView; }
			private set { _singleFuncMaxCountView = value; }
		}

		public EventHandler SmoothChange;
		bool _isSmooth;
		public bool IsSmooth
		{
			get { return _isSmooth; }
			set
			{
				if (value != _isSmooth && _isSmooth != value)
				{
					_isSmooth = value;
					if (SmoothChange != null)
						SmoothChange(this, new EventArgs());
				}
			}
		}

		public EventHandler RegViewChange;
		RegView2D _regViewType;
		public RegView2D RegViewType
		{
			get { return _regViewType; }
			set
			{
				if (value != _regViewType && _regViewType != value)
				{
					_regViewType = value;
					if (RegViewChange != null)
						RegViewChange(this, new EventArgs());

				}
			}
		}
		/// <summary>
		/// IsViewStrategyFunctions and IsViewPopulateInputs act like a radio pair over RegViewType.
		/// Setting one to true switches the mode and turns the other false; setting either to false
		/// changes nothing.
		/// </summary>
		public bool IsViewStrategyFunctions
		{
			get { return RegViewType == RegView2D.MultipleFunctions; }
			set
			{
				if (value == true) RegViewType = RegView2D.MultipleFunctions;
			}
		}

		public bool IsViewPopulateInputs
		{
			get { return RegViewType == RegView2D.SingleFunction; }
			set
			{
				if (value == true) RegViewType = RegView2D.SingleFunction;
			}
		}

		/// <summary>
		/// Returns -1 when the collection is empty or no item is visible. For items with IsVisible
		/// false, true, true, it returns 1.
		/// </summary>
		public int FirstVisibleFuncIndex
		{
			get
			{
				for (int i = 0; i < Count; i++)
				{
					if (this[i].IsVisible)
						return i;
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Not validated here; LoadFromRegistry stores the registry value as is.
		/// </summary>
		int _selectedSingleFunc;
		public int SelectedSingleFunc
		{
			get { return _selectedSingleFunc; }
			set { _selectedSingleFunc = value; }
		}
		/// <summary>
		/// The persisted snapshot, replaced by LoadDefault or LoadFromRegistry and refreshed by
		/// UpdateDefault before each save. SaveDefault and SaveFromRegistry dereference it, so one
		/// of the load methods must run first.
		/// </summary>
		FuncSelectorState _default;


		/// <summary>
		/// Builds a new snapshot on every read from the current items, separate from the stored
		/// _default.
		/// </summary>
		public FuncSelectorState State
		{
			get
			{
				FuncSelectorState _def = new FuncSelectorState();
				UpdateDefault(_def);
				return _def;
			}
		}

		/// <summary>
		/// Blue to red until LoadFromRegistry finds stored colors.
		/// </summary>
		OxyColor _gradientColorFrom = Colors.Blue.ToOxyColor();
		OxyColor _gradientColorTo = Colors.Red.ToOxyColor();
		public OxyColor GradientColorFrom
		{
			get { return _gradientColorFrom; }
			set
			{
				if (_gradientColorFrom != value) 
				{ 
					_gradientColorFrom = value;
					if (GradientColorChange != null)
						GradientColorChange(this, new EventArgs());

				}
			}
		}

		public OxyColor GradientColorTo
		{
			get { return _gradientColorTo; }
			set
			{
				if (_gradientColorTo != value)
				{
					_gradientColorTo = value;
					if (GradientColorChange != null)
						GradientColorChange(this, new EventArgs());

				}
			}
		}

		public EventHandler GradientColorChange;
		

		public FuncSelector()
		{
			_data = null;
			_isLegendVisible = true;
		}

		/// <summary>
		/// Only the first three functions start visible; with five names, indices 0 to 2 are shown
		/// and 3 to 4 are hidden. Each item is hooked to AttrOnPropertyChanged, and FuncVisible is
		/// announced once after all items are added.
		/// </summary>
		private void FillSeries()
		{
			int n = _data.FuncNames.Length;
			for (int i = 0; i < n; i++)
			{
				SeriaAttr attr = new SeriaAttr(i, _data.FuncNames[i]);
				if (i < 3)
					attr.IsVisible = true;
				attr.PropertyChanged += AttrOnPropertyChanged;
				Add(attr);
			}
			OnPropertyChanged(new PropertyChangedEventArgs(Notify.GetPropertyName(() => FuncVisible)));
		}

		public IEnumerable<SeriaAttr> FuncVisible
		{
			get
			{
				// Lazy query that is re-evaluated on each enumeration, so it always reflects the
				// current IsVisible flags.
				return this.Where(f => f.IsVisible);
			}
		}

		/// <summary>
		/// Raising the FuncVisible property change after the index event makes bindings
		/// re-enumerate the visible set.
		/// </summary>
		private void OnVivibleChange(int idx)
		{
			if (VisibleChange != null)
				VisibleChange(this, new IndexEventArg(idx));
			OnPropertyChanged(new PropertyChangedEventArgs(Notify.GetPropertyName(() => FuncVisible)));
		}

		private void OnColorChange(int idx)
		{
			if (ColorChange != null)
				ColorChange(this, new IndexEventArg(idx));
		}
		
		/// <summary>
		/// Passes the same state to every item. Any filtering by function is left to
		/// SeriaAttr.Update.
		/// </summary>
		public void Update(SeraiaAttrState seriaAttr)
		{
			foreach (var it in this)
			{
				it.Update(seriaAttr);
			}
		}

		public void LoadDefault()
		{
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			try
			{
				// FileMode.OpenOrCreate yields an empty file on first run, so Deserialize throws
				// and a fresh state is used. Any other I/O failure also falls back to a fresh
				// state.
				System.IO.Directory.CreateDirectory(ProductPathInfo.ProductPathInfo.ApplicationData);
				using (var fs = new System.IO.FileStream(FuncSelectorState.FilePath, System.IO.FileMode.OpenOrCreate))
				{
					try
					{
						_default = (FuncSelectorState)formatter.Deserialize(fs);
						UpdateFromDefault(_default);

					}
					catch (Exception)
					{
						_default = new FuncSelectorState();
					}
					fs.Close();
				}				
			}
			catch (Exception)
			{
				_default = new FuncSelectorState();
			}

			// Applies whichever state was resulted above, including a fresh default after a
			// failure.
			UpdateFromDefault(_default);
		}

		/// <summary>
		/// Applies the legend flag first, then each stored function state in dictionary order.
		/// </summary>
		public void UpdateFromDefault(FuncSelectorState _def)
		{
			IsLegendVisible = _def.IsLegendVisible;
			foreach (var it in _def.FuncStates.Values)
			{
				Update(it);
			}
		}

		/// <summary>
		/// Write errors are ignored.
		/// </summary>
		public void SaveDefault()
		{
			// Refreshes _default from the live items first. FileMode.Create then truncates the old
			// file, so a successful write replaces it entirely.
			UpdateDefault(_default);
			System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
			try
			{
				System.IO.FileStream fs = new System.IO.FileStream(FuncSelectorState.FilePath, System.IO.FileMode.Create);
				formatter.Serialize(fs, _default);
				fs.Close();
			}
			catch (Exception)
			{
				
			}
		}
		/// <summary>
		/// Writes the scalar options as DWORDs: colors through MediaColorToInt, the enum as its int
		/// value, and Smooth as 1 or 0. The per-function states are then written through the
		/// refreshed _default.
		/// </summary>
		public void SaveFromRegistry()
		{
			UpdateDefault(_default);
			BrineLia.RegHelpers.SaveRegistryDWORD(FuncSelectorState.RegistryPath, "PIColorFrom", GradientColorFrom.ToColor().MediaColorToInt());
			BrineLia.RegHelpers.SaveRegistryDWORD(FuncSelectorState.RegistryPath, "PIColorTo", GradientColorTo.ToColor().MediaColorToInt());
			BrineLia.RegHelpers.SaveRegistryDWORD(FuncSelectorState.RegistryPath, "Mode2D", (int)RegViewType);
			BrineLia.RegHelpers.SaveRegistryDWORD(FuncSelectorState.RegistryPath, "PIFunc", SelectedSingleFunc);
			BrineLia.RegHelpers.SaveRegistryDWORD(FuncSelectorState.RegistryPath, "Smooth", IsSmooth ? 1 : 0);
			BrineLia.RegHelpers.SaveRegistryDWORD(FuncSelectorState.RegistryPath, "SingleFuncMaxCountView", SingleFuncMaxCountView);

			_default.SaveFromRegistry(FuncSelectorState.RegistryPath);
		}

		/// <summary>
		/// Each read is seeded with a fallback, and a property is assigned only when the read
		/// succeeds, so missing values keep the current settings. Assigning through the properties
		/// raises their change events. A Mode2D value above the largest RegView2D member is
		/// ignored. The per-function state is applied last.
		/// </summary>
		public void LoadFromRegistry()
		{
            _default = FuncSelectorState.LoadFromRegistry(FuncSelectorState.RegistryPath);
			int sv = GradientColorFrom.ToColor().MediaColorToInt();
			if (RegHelpers.ReadRegistryDWORD(FuncSelectorState.RegistryPath, "PIColorFrom",
				ref sv))
			{
				GradientColorFrom = (ColorHelper.IntToMediaColor(sv)).ToOxyColor();
			}

			sv = GradientColorTo.ToColor().MediaColorToInt();
			if (RegHelpers.ReadRegistryDWORD(FuncSelectorState.RegistryPath, "PIColorTo",
				ref sv))
			{
				GradientColorTo = (ColorHelper.IntToMediaColor(sv)).ToOxyColor();
			}

			sv = 0;
			if (RegHelpers.ReadRegistryDWORD(FuncSelectorState.RegistryPath, "Mode2D",
				ref sv) && sv <= Enum.GetValues(typeof(RegView2D)).Cast<int>().Max())
			{
				RegViewType = (RegView2D)sv;
			}
			sv = 0;
			if (RegHelpers.ReadRegistryDWORD(FuncSelectorState.RegistryPath, "PIFunc",
				ref sv))
			{
				SelectedSingleFunc = sv;
			}
			sv = 0;
			if (RegHelpers.ReadRegistryDWORD(FuncSelectorState.RegistryPath, "Smooth",
				ref sv))
			{
				IsSmooth = sv > 0;
			}

			sv = 50;
			if (RegHelpers.ReadRegistryDWORD(FuncSelectorState.RegistryPath, "SingleFuncMaxCountView", ref sv, 50))
			{
				SingleFuncMaxCountView = sv;
			}

			UpdateFromDefault(_default);
		}

		/// <summary>
		/// Entries are keyed by function name, so an existing name is overwritten. Entries for
		/// names not in the collection stay in the snapshot.
		/// </summary>
		private void UpdateDefault(FuncSelectorState _def)
		{
			_def.IsLegendVisible = IsLegendVisible;
			foreach (var it in this)
			{
				_def.FuncStates[it.Name] = new SeraiaAttrState(it);
			}
		}

		/// <summary>
		/// Both property names are checked independently. Senders that are not SeriaAttr are
		/// ignored.
		/// </summary>
		private void AttrOnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			SeriaAttr attr = sender as SeriaAttr;
			if (attr != null)
			{
				if (e.PropertyName == Notify.GetPropertyName(() => attr.IsVisible))
				{
					OnVivibleChange(attr.Index);
				}
				if (e.PropertyName == Notify.GetPropertyName(() => attr.Color))
				{
					OnColorChange(attr.Index);
				}
			}
		}
	}
}
