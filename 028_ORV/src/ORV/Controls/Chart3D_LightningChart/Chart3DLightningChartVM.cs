/*
 * Builds a LightningChart 3D view from result data. One function column gives the height, and two
 * chosen input columns give the floor axes; a third input is used only in populate mode.
 * CreateSeries clears the series wrappers and calls AppendSeries for each surface. AppendSeries
 * gets grid points from GetPoints, then adds a surface mesh or a sphere point series and fits the
 * axis ranges. Input names and their column indexes are separate fields, and SynkSelectedInputs
 * keeps each index in step with its name. Display settings are read from and written to the
 * registry. The settings dialog takes a State snapshot with backUp before it opens and calls
 * restore if it is cancelled.
 */
using Arction.Wpf.Charting;
using Arction.Wpf.Charting.Series3D;
using Arction.Wpf.Charting.Views.View3D;
using ORV.Controls.Chart3D_LightningChart.Enums;
using ORV.OResultData;
using ORV.Properties;
using BrineLia;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace ORV.Controls.Chart3D_LightningChart
{
    /// <summary>
    /// Surfaces, ORData and Functions are inherited from Chart3DViewModel. On the chart, the Y axis
    /// shows the function value, the X axis shows the X input and the Z axis shows the Y input.
    /// </summary>
    public class Chart3DLightningChartVM : Chart3DViewModel
    {
        #region Regs
        /// <summary>
        /// Registry subkey used by LoadSettings and SaveSettings: the application's RegMain setting
        /// with "\Chart3D" appended.
        /// </summary>
        public static string RegMain
        {
            get
            {
                return string.Format("{0}\\Chart3D", Properties.Settings.Default.RegMain);
            }
        }
        #endregion
        #region Properties
        #region Data Selectors
        /// <summary>
        /// Index into Functions that picks which value column GetValues reads for the height axis.
        /// </summary>
        private int _selectedFunc = 0;
        public int SelectedFunc
        {
            get
            {
                return _selectedFunc;
            }

            // Any open axis context menu is closed before the new function is applied.
            // Notifications are also raised for the name and for DataCollection so bound views
            // re-read them.
            set
            {
                if (IsOpenMenuAxis)
                {
                    IsOpenMenuAxis = false;
                }
                _selectedFunc = value;
                OnPropertyChanged(() => SelectedFunc);
                OnPropertyChanged(() => SelectedFuncName);
                OnPropertyChanged(() => DataCollection);
            }
        }

        /// <summary>
        /// Returns an empty string when the index is out of range. This covers -1, which
        /// InitDefault can set when FuncOptimizeName is not in Functions.
        /// </summary>
        public string SelectedFuncName
        {
            get
            {
                if (Functions == null || SelectedFunc < 0 || this.Functions.Length <= SelectedFunc)
                {
                    return "";
                }
                return Functions[SelectedFunc];
            }
        }
        /// <summary>
        /// Default of 50. LoadSettings and SaveSettings keep it in the registry under
        /// "WaterLevelPosition", and State and restore carry it across the settings dialog.
        /// </summary>
        private double _waterZProc = 50;
        public double WaterZProc
        {
            get { return _waterZProc; }
            set
            {
                _waterZProc = value;
                OnPropertyChanged(() => WaterZProc);
            }
        }
        /// <summary>
        /// Column index into the input matrix used for the chart's X axis. SynkSelectedInputs sets
        /// the field from SelectedInputNamesX. This setter does not change the name.
        /// </summary>
        private int _selectedXInput = 0;
        public int SelectedXInput
        {
            get
            {
                return _selectedXInput;
            }
            set
            {
                _selectedXInput = value;
                OnPropertyChanged(() => SelectedXInput);
                OnPropertyChanged(() => DataCollection);
            }
        }

        /// <summary>
        /// Column index used for the chart's Z axis, kept in step with SelectedInputNamesY by
        /// SynkSelectedInputs.
        /// </summary>
        private int _selectedYInput;
        public int SelectedYInput
        {
            get
            {
                return _selectedYInput;
            }
            set
            {
                _selectedYInput = value;
                OnPropertyChanged(() => SelectedYInput);
                OnPropertyChanged(() => DataCollection);
            }
        }

        /// <summary>
        /// Column index of the third input. In populate mode, CreateSeries pins this column to each
        /// of its values in turn. SelectedInputZRangeInfo also reads it.
        /// </summary>
        private int _selectedZInput;
        public int SelectedZInput
        {
            get
            {
                return _selectedZInput;
            }
            set
            {
                _selectedZInput = value;
                OnPropertyChanged(() => SelectedZInput);
                OnPropertyChanged(() => DataCollection);
            }
        }


        /// <summary>
        /// Returns null until result data is present.
        /// </summary>
        public IEnumerable<string> InputNames
        {
            get
            {
                if (ORData == null)
                {
                    return null;
                }
                return ORData.SingnalInputNames;
            }
        }

        private string _selectedInputNamesX;
        public string SelectedInputNamesX
        {
            get
            {
                return _selectedInputNamesX;
            }

            // Stops two axes from holding the same input by swapping. Example: X="A", Y="B", and X
            // is set to "B"; Y then takes the old X value "A". The "!= oldValue" test skips the
            // swap when the new name equals the current one. The name fields are written directly,
            // so SynkSelectedInputs is then needed to move the column indexes.
            set
            {
                IsOpenMenuAxis = false;
                string oldValue = _selectedInputNamesX;
                _selectedInputNamesX = value;
                if (_selectedInputNamesY == value && _selectedInputNamesY != oldValue)
                {
                    _selectedInputNamesY = oldValue;
                    OnPropertyChanged(() => SelectedInputNamesY);
                }
                if (_selectedInputNamesZ == value && _selectedInputNamesZ != oldValue)
                {
                    _selectedInputNamesZ = oldValue;
                    OnPropertyChanged(() => SelectedInputNamesZ);
                    OnPropertyChanged(() => SelectedInputZRangeInfo);
                }
                SynkSelectedInputs();
                OnPropertyChanged(() => SelectedInputNamesX);
                OnPropertyChanged(() => DataCollection);
            }
        }
        private string _selectedInputNamesY;
        public string SelectedInputNamesY
        {
            get
            {
                return _selectedInputNamesY;
            }

            // Mirror of the X setter. If the new name is held by X or Z, that axis takes Y's old
            // name before the indexes are resynced.
            set
            {
                IsOpenMenuAxis = false;
                string oldValue = _selectedInputNamesY;
                _selectedInputNamesY = value;
                if (_selectedInputNamesX == value && _selectedInputNamesX != oldValue)
                {
                    _selectedInputNamesX = oldValue;
                    OnPropertyChanged(() => SelectedInputNamesX);
                }
                if (_selectedInputNamesZ == value && _selectedInputNamesZ != oldValue)
                {
                    _selectedInputNamesZ = oldValue;
                    OnPropertyChanged(() => SelectedInputNamesZ);
                    OnPropertyChanged(() => SelectedInputZRangeInfo);
                }
                SynkSelectedInputs();
                OnPropertyChanged(() => SelectedInputNamesY);
                OnPropertyChanged(() => DataCollection);
            }
        }
        private string _selectedInputNamesZ;
        public string SelectedInputNamesZ
        {
            get
            {
                return _selectedInputNamesZ;
            }

            // Same swap rule against X and Y. Unlike the X and Y setters, this one leaves the axis
            // menu flags as they are.
            set
            {
                string oldValue = _selectedInputNamesZ;
                _selectedInputNamesZ = value;
                if (_selectedInputNamesX == value && _selectedInputNamesX != oldValue)
                {
                    _selectedInputNamesX = oldValue;
                    OnPropertyChanged(() => SelectedInputNamesX);
                }
                if (_selectedInputNamesY == value && _selectedInputNamesY != oldValue)
                {
                    _selectedInputNamesY = oldValue;
                    OnPropertyChanged(() => SelectedInputNamesY);
                }
                SynkSelectedInputs();
                OnPropertyChanged(() => SelectedInputNamesZ);
                OnPropertyChanged(() => SelectedInputZRangeInfo);
                OnPropertyChanged(() => DataCollection);
            }
        }

        /// <summary>
        /// Looks up the range text by the Z column index, not the name. Returns an empty string
        /// when there is no data or the index is past the end of InputsInfo.
        /// </summary>
        public string SelectedInputZRangeInfo
        {
            get
            {
                if (ORData == null || this.ORData.InputsInfo == null || this.ORData.InputsInfo.Length <= SelectedZInput)
                {
                    return "";
                }
                return ORData.InputsInfo[SelectedZInput].RangeInfo;
            }
        }
        /// <summary>
        /// Returns null in every case. Setters still raise change notifications for it.
        /// </summary>
        public List<Point3D> DataCollection
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// One of two context-menu flags. Both feed IsOpenMenuAxis, so each setter also raises that
        /// property.
        /// </summary>
        private bool _isContextChangeInput = false;
        public bool IsContextChangeInput
        {
            get
            {
                return _isContextChangeInput;
            }
            set
            {
                _isContextChangeInput = value;
                OnPropertyChanged(() => IsContextChangeInput);
                OnPropertyChanged(() => IsOpenMenuAxis);
            }
        }

        private bool _isContextChangeFunc = false;
        public bool IsContextChangeFunc
        {
            get
            {
                return _isContextChangeFunc;
            }
            set
            {
                _isContextChangeFunc = value;
                OnPropertyChanged(() => IsContextChangeFunc);
                OnPropertyChanged(() => IsOpenMenuAxis);
            }
        }

        /// <summary>
        /// True while either context menu is open. Setting false clears both flags and raises a
        /// notification for each, but only if one was set. Setting true changes nothing and only
        /// raises the notification.
        /// </summary>
        public bool IsOpenMenuAxis
        {
            get
            {
                return IsContextChangeInput || IsContextChangeFunc;
            }
            set
            {
                if (!value)
                {
                    if (_isContextChangeInput || _isContextChangeFunc)
                    {
                        _isContextChangeInput = _isContextChangeFunc = value;
                        OnPropertyChanged(() => IsContextChangeInput);
                        OnPropertyChanged(() => IsContextChangeFunc);
                    }
                }
                OnPropertyChanged(() => IsOpenMenuAxis);
            }
        }

        private string _selectedInputNamesMenu;
        public string SelectedInputNamesMenu
        {
            get
            {
                return _selectedInputNamesMenu;
            }
            // While a menu is open, the new name goes to X if X still equals the previous menu
            // value, otherwise to Y. That test reads the old field, so the field must be assigned
            // afterwards. The X and Y setters then apply their swap rule and resync indexes.
            set
            {
                if (IsOpenMenuAxis)
                {
                    if (_selectedInputNamesX == _selectedInputNamesMenu)
                    {
                        this.SelectedInputNamesX = value;
                    }
                    else
                    {
                        this.SelectedInputNamesY = value;
                    }
                    IsOpenMenuAxis = false;
                }
                _selectedInputNamesMenu = value;
                OnPropertyChanged(() => SelectedInputNamesMenu);
            }
        }

        /// <summary>
        /// Builds a new snapshot on each read. WaterLevelPosition is stored as an int in
        /// thousandths, truncated: 0.2507 becomes 250. The first surface gets no ORS file name.
        /// Each later surface whose source is not a .mcreport has its data written to a new
        /// temporary file on every read, and that file name is stored. For a later surface that is
        /// a .mcreport, the source file itself is stored.
        /// </summary>
        public override Chart3DState State
        {
            get
            {
                var sts = new Chart3DState();
                sts.SelectedFuncIndex = SelectedFunc;
                sts.SelectedXAxis = SelectedXInput;
                sts.SelectedYAxis = SelectedYInput;
                sts.SelectedInputNamesXAxis = SelectedInputNamesX;
                sts.SelectedInputNamesYAxis = SelectedInputNamesY;
                sts.SelectedInputNamesZAxis = SelectedInputNamesZ;
                sts.ShowWaterLevel = _isWaterLevelVisisble;
                sts.WaterLevelPosition = (int)(_waterLevelAltitudePosition * 1000);
                sts.ShowGrid = _isWireframe;
                sts.WaterZProc = WaterZProc;
                sts.IsViewPopulateInputs = IsViewPopulateInputs;
                sts.SelectedZAxis = SelectedZInput;
                sts.TypePopulateSurfacesView = TypePopulateSurfacesView;
                sts.TypePopulatePlinesView = TypePopulatePlinesView;
                for (int i = 0; i < Surfaces.Count; i++)
                {
                    var snp = new SurfaceNodeParams();
                    snp.Surface = new SurfaceParams(Surfaces[i].StateSettings);
                    if (i > 0)
                    {
                        // The extension test is case-insensitive, so ".MCReport" also matches.
                        if (!Surfaces[i].StateSettings.SourceFile.ToLowerInvariant().EndsWith(".mcreport"))
                        {
                            snp.ORSFileName = Utils.TempFileName;
                            Surfaces[i].InputSettings.ORData.SaveAsORS(snp.ORSFileName);
                        }
                        else
                        {
                            snp.ORSFileName = Surfaces[i].StateSettings.SourceFile;
                        }
                    }
                    foreach (var inp in Surfaces[i].InputSettings)
                    {
                        snp.Inputs.Add(inp.State);
                    }
                    sts.Surfaces.Add(snp);
                }
                return sts;
            }
        }
        /// <summary>
        /// Set to true only while Show3DChartLightningChartSettings has the dialog open.
        /// </summary>
        public bool IsShowSettings { get; set; }
        #endregion
        #region Data Settings
        private bool _isViewPopulateInputs = false;
        public bool IsViewPopulateInputs
        {
            get
            {
                // The stored choice only counts when populate mode is available. With two or fewer
                // inputs this reads false whatever was set or loaded.
                return IsAvailableViewPopulateInputs && _isViewPopulateInputs;
            }
            set
            {
                _isViewPopulateInputs = value;
                OnPropertyChanged(() => IsViewPopulateInputs);
                OnPropertyChanged(() => DataCollection);
                OnPropertyChanged(() => HeaderRegView3D);
            }
        }

        /// <summary>
        /// Populate mode needs a third input to pin, so more than two input names are required.
        /// </summary>
        public bool IsAvailableViewPopulateInputs
        {
            get
            {
                return (ORData != null && ORData.SingnalInputNames != null && ORData.SingnalInputNames.Length > 2);
            }
        }

        /// <summary>
        /// Wrappers for the series made by AppendSeries. Each is disposed and the list cleared in
        /// CreateSeries and in Dispose. The two filtered views below split them on the flag
        /// AppendSeries passes as fixZInput &gt;= 0.
        /// </summary>
        public ObservableCollection<Points3DInfo> Objects3D { get; private set; }
        public IEnumerable<Points3DInfo> Objects3DPopulateInput
        {
            get
            {
                return Objects3D.Where(o => o.IsViewPopulateInputs);
            }
        }
        public IEnumerable<Points3DInfo> Objects3DNoPopulateInput
        {
            get
            {
                return Objects3D.Where(o => !o.IsViewPopulateInputs);
            }
        }
        private ETypePopulateView _typePopulateSurfacesView = ETypePopulateView.Multicolor;
        public ETypePopulateView TypePopulateSurfacesView
        {
            get { return _typePopulateSurfacesView; }
            set
            {
                _typePopulateSurfacesView = value;
                OnPropertyChanged(() => TypePopulateSurfacesView);
                OnPropertyChanged(() => SelectedTypePopulateSurfacesViewIndex);
            }
        }
        /// <summary>
        /// The index is the enum's numeric value, so list order in the view must match the enum
        /// order.
        /// </summary>
        public int SelectedTypePopulateSurfacesViewIndex
        {
            get
            {
                return (int)TypePopulateSurfacesView;
            }
            set
            {
                TypePopulateSurfacesView = (ETypePopulateView)value;
            }
        }
        private ETypePopulateView _typePopulatePlinesView = ETypePopulateView.Multicolor;
        public ETypePopulateView TypePopulatePlinesView
        {
            get { return _typePopulatePlinesView; }
            set
            {
                _typePopulatePlinesView = value;
                OnPropertyChanged(() => TypePopulatePlinesView);
                OnPropertyChanged(() => SelectedTypePopulatePlinesViewIndex);
            }
        }
        /// <summary>
        /// Only two choices: index 0 maps to Multicolor and any other index to Frame. Reading maps
        /// every non-Multicolor value to 1.
        /// </summary>
        public int SelectedTypePopulatePlinesViewIndex
        {
            get
            {
                return TypePopulatePlinesView == ETypePopulateView.Multicolor ? 0 : 1;
            }
            set
            {
                TypePopulatePlinesView = value == 0 ? ETypePopulateView.Multicolor : ETypePopulateView.Frame;
            }
        }
        /// <summary>
        /// Set by CreateSeries right after the first surface is appended: true when the view then
        /// holds any mesh or grid surface series.
        /// </summary>
        private bool _isFirstSurfaceObject = false;
        public bool IsFirstSurfaceObject
        {
            get { return _isFirstSurfaceObject; }
            set
            {
                _isFirstSurfaceObject = value;
                OnPropertyChanged(() => IsFirstSurfaceObject);
            }
        }
        public string HeaderRegView3D
        {
            get
            {
                if (IsViewPopulateInputs && IsAvailableViewPopulateInputs)
                {
                    return Resources.Header_RegView3D_Variable;
                }
                else
                {
                    return Resources.Header_RegView3D_Fixed;
                }
            }
        }

        /// <summary>
        /// Built with a lazy Select, so new adapters are made each time the sequence is enumerated.
        /// In populate mode the first surface gets the X, Y and Z column indexes and the others get
        /// X and Y. Otherwise every surface gets X and Y.
        /// </summary>
        public IEnumerable<SurfaceAdapter> SurfacesExt
        {
            get
            {
                if (IsViewPopulateInputs && IsAvailableViewPopulateInputs)
                {
                    return Surfaces.Select((s, idx) =>
                    {
                        if (idx == 0)
                        {
                            return new SurfaceAdapter(s, new int[] { SelectedXInput, SelectedYInput, SelectedZInput });
                        }
                        else
                        {
                            return new SurfaceAdapter(s, new int[] { SelectedXInput, SelectedYInput });
                        }
                    });
                }
                else
                {
                    return Surfaces.Select((s) =>
                    {
                        return new SurfaceAdapter(s, new int[] { SelectedXInput, SelectedYInput });
                    });
                }
            }
        }
        /// <summary>
        /// True when any adapter reports at least one fixed input. Each read enumerates SurfacesExt
        /// again and so creates fresh adapters.
        /// </summary>
        public bool IsViewFixedInputs
        {
            get
            {
                return SurfacesExt.Any(se => se.ActualFixedInputs.Any());
            }
        }
        #endregion
        #endregion
        #region Constructors
        /// <summary>
        /// InitDefault runs first; it creates Objects3D, picks default axes and loads registry
        /// settings. The Surfaces subscription then keeps SurfacesExt and IsViewFixedInputs
        /// refreshed when surfaces are added or removed. Dispose removes the handler.
        /// </summary>
        public Chart3DLightningChartVM(ORVViewModel orvVM)
            : base(orvVM)
        {
            InitDefault();
            Surfaces.CollectionChanged += Surfaces_CollectionChanged;
        }



        #endregion
        #region Additional Methods

        /// <summary>
        /// Maps each selected name to its column index by scanning the input names. A name not
        /// found leaves the old index. With duplicate names, the last match wins because the loop
        /// keeps assigning. The fields are written directly, so DataCollection is not raised here.
        /// The two surface notifications are raised even when there is no data.
        /// </summary>
        private void SynkSelectedInputs()
        {
            if (ORData != null)
            {
                for (int i = 0; i < ORData.SingnalInputNames.Length; i++)
                {
                    if (ORData.SingnalInputNames[i] == _selectedInputNamesX && _selectedXInput != i)
                    {
                        _selectedXInput = i;
                        OnPropertyChanged(() => SelectedXInput);
                    }
                    if (ORData.SingnalInputNames[i] == _selectedInputNamesY && _selectedYInput != i)
                    {
                        _selectedYInput = i;
                        OnPropertyChanged(() => SelectedYInput);
                    }
                    if (ORData.SingnalInputNames[i] == _selectedInputNamesZ && _selectedZInput != i)
                    {
                        _selectedZInput = i;
                        OnPropertyChanged(() => SelectedZInput);
                    }
                }
            }
            OnPropertyChanged(() => SurfacesExt);
            OnPropertyChanged(() => IsViewFixedInputs);
        }

        /// <summary>
        /// Returns grid points for one surface. Sorted distinct X and Y input values become the
        /// grid coordinates. Every other input of the surface must equal its CurrentValue, or
        /// fixZValue for fixZInput, by exact double comparison; rows that differ are skipped. Each
        /// kept row gives one point of (x, y, function value), placed at the index of its X and Y
        /// in the sorted lists. When data is null or both axes share one input, it returns null and
        /// sets every out value to null, with hollow true and surface false.
        /// </summary>
        private List<Point3DTableHelper> GetPoints(int func, int xInput, int yInput, IORData data, int index, out double[] values, out List<double> xValues, out List<double> yValues, out bool isContainsHollow, out bool isSurfaceAvaible, int fixZInput = -1, double fixZValue = 0)
        {
            if (data == null || xInput == yInput)
            {
                isContainsHollow = true;
                isSurfaceAvaible = false;
                values = null;
                xValues = null;
                yValues = null;
                return null;
            }
            else
            {
                var tmpValues = values = GetValues(data, func).ToArray();
                var tmpXValues = xValues = GetInputs(data, xInput).Distinct().OrderBy(v => v).ToList();
                var tmpYValues = yValues = GetInputs(data, yInput).Distinct().OrderBy(v => v).ToList();
                // One hollow detector per X column, each collecting the Y values found in that
                // column.
                DetectInputHollow[] dihs = Enumerable.Range(0, xValues.Count).Select(n => new DetectInputHollow(data.IsNormalizeData, data.IsNormalizeDataToDetectHollow)).ToArray();
                var res = new ConcurrentBag<Point3DTableHelper>();
                // Maps each pinned input column to the value a row must have in that column to be
                // kept.
                var emptyInputs = new Dictionary<int, double>();
                for (int i = 0; i < this.Surfaces[index].InputSettings.Count; i++)
                {
                    if (i != xInput && i != yInput)
                    {
                        if (i == fixZInput)
                        {
                            emptyInputs.Add(i, fixZValue);
                        }
                        else
                        {
                            emptyInputs.Add(i, Surfaces[index].InputSettings[i].CurrentValue);
                        }
                    }
                }
                // Rows are handled in parallel, so results go into a ConcurrentBag. Several rows
                // can hit the same X column, which is why each detector is locked. The bag's order
                // is not fixed; AppendSeries sorts the points afterwards.
                System.Threading.Tasks.Parallel.For(0, data.RowCount, new System.Action<int>((int row) =>
                {
                    if (emptyInputs.Any(ei => data.Input[row, ei.Key] != ei.Value))
                    {
                        return;
                    }
                    var curX = tmpXValues.IndexOf(data.Input[row, xInput]);
                    var curY = tmpYValues.IndexOf(data.Input[row, yInput]);
                    if (curX > -1 && curY > -1)
                    {
                        res.Add(new Point3DTableHelper(curY, curX, new Point3D(tmpXValues[curX], tmpYValues[curY], tmpValues[row])));
                        if(data.DataTypeComplete != ResultCompleteType.GA)
                        {
                            lock (dihs[curX])
                            {
                                dihs[curX].AddVal(tmpYValues[curY]);
                            }
                        }
                    }
                }));
                // GA data skips hollow tracking and is always reported as hollow with no surface,
                // so AppendSeries draws it as points.
                if (data.DataTypeComplete == ResultCompleteType.GA)
                {
                    isContainsHollow = true;
                    isSurfaceAvaible = false;
                }
                else
                {
                    // Example: X {1,2}, Y {10,20}, and rows (1,10), (1,20), (2,10). The counts are
                    // 2 and 1, so the maximum is 2 and column 2 differs, which makes the data
                    // hollow. A surface is still possible because two columns have values and one
                    // has more than one.
                    var maxCountVals = dihs.Max(d => d.CountVals);
                    isContainsHollow = dihs.Any(d => d.CountVals == 0 || d.CountVals != maxCountVals) || dihs.Any(d => d.CheckIsDataContainsHollow());
                    isSurfaceAvaible = dihs.Where(d => d.CountVals > 0).Count() > 1 && dihs.Any(d => d.CountVals > 1);
                }
                return res.ToList();
            }
        }

        /// <summary>
        /// Rebuilds the series for every surface. In populate mode the first surface is appended
        /// once for each value in its Z input's Values, with that input pinned to the value; every
        /// other surface is appended once. The axes are then padded and given titles. The titles
        /// come from this view model's ORData, while each series reads its own surface's data.
        /// </summary>
        public void CreateSeries(View3D view3D)
        {
            System.Diagnostics.Trace.TraceInformation("Start Fill 3D Series");
            // The old wrappers are disposed before clearing, so nothing keeps the previous series
            // alive through Objects3D.
            foreach (var obj in Objects3D)
            {
                obj.Dispose();
            }
            Objects3D.Clear();
            for (int i = 0; i < this.Surfaces.Count; i++)
            {
                if (IsAvailableViewPopulateInputs && IsViewPopulateInputs && SelectedZInput >= 0 && i == 0)
                {
                    var models = Surfaces[i].InputSettings[SelectedZInput].Values.ToArray();
                    for (int m = 0; m < models.Length; m++)
                    {
                        AppendSeries(view3D, SelectedFunc, SelectedXInput, SelectedYInput, Surfaces[i].InputSettings.ORData, i, SelectedZInput, models[m]);
                    }
                }
                else
                {
                    AppendSeries(view3D, SelectedFunc, SelectedXInput, SelectedYInput, Surfaces[i].InputSettings.ORData, i);
                }
                if (i == 0)
                {
                    IsFirstSurfaceObject = view3D.SurfaceMeshSeries3D.Any() || view3D.SurfaceGridSeries3D.Any();
                }
            }
            OnPropertyChanged(() => Objects3DPopulateInput);
            OnPropertyChanged(() => Objects3DNoPopulateInput);

            // The padding is a percent of each axis range. Example: X from 0 to 200 with the
            // default 0.1 gives 0.2, so the range becomes -0.2 to 200.2. The Y (height) axis uses
            // twice the percent. With a GA FigureSize of 5, the same X axis is padded by 10.
            double percProc = 0.1;
            // When any GA surface is shown, the padding percent becomes the largest GA FigureSize
            // (a whole number). This keeps the spheres at the edges inside the axes.
            if (Surfaces.Any(s => s.StateSettings.SurfaceType == ESurfaceType.eGA))
            {
                percProc = Surfaces.Where(s => s.StateSettings.SurfaceType == ESurfaceType.eGA).Max(s => s.StateSettings.FigureSize);
            }
            var minY = view3D.YAxisPrimary3D.Minimum;
            var maxY = view3D.YAxisPrimary3D.Maximum;
            var minX = view3D.XAxisPrimary3D.Minimum;
            var maxX = view3D.XAxisPrimary3D.Maximum;
            var minZ = view3D.ZAxisPrimary3D.Minimum;
            var maxZ = view3D.ZAxisPrimary3D.Maximum;
            var ppX = GetAbsRangeValue(minX, maxX) / 100 * percProc;
            var ppY = GetAbsRangeValue(minY, maxY) / 100 * (percProc * 2);
            var ppZ = GetAbsRangeValue(minZ, maxZ) / 100 * percProc;
            view3D.YAxisPrimary3D.SetRange(minY - ppY, maxY + ppY);
            view3D.XAxisPrimary3D.SetRange(minX - ppX, maxX + ppX);
            view3D.ZAxisPrimary3D.SetRange(minZ - ppZ, maxZ + ppZ);
            if (SelectedFunc >= 0 && Functions.Count() > SelectedFunc)
            {
                // The height axis shows the function name, the X axis the X input name, and the Z
                // axis the Y input name.
                view3D.YAxisPrimary3D.Title.Text = Functions.ElementAt(SelectedFunc);
            }
            if (SelectedXInput >= 0 && ORData.SingnalInputNames.Count() > SelectedXInput)
            {
                view3D.XAxisPrimary3D.Title.Text = ORData.SingnalInputNames.ElementAt(SelectedXInput);
            }
            if (SelectedYInput >= 0 && ORData.SingnalInputNames.Count() > SelectedYInput)
            {
                view3D.ZAxisPrimary3D.Title.Text = ORData.SingnalInputNames.ElementAt(SelectedYInput);
            }
            System.Diagnostics.Trace.TraceInformation("End Fill 3D Series");
        }


        /// <summary>
        /// Adds one series for a surface and fits the axes to it. It does nothing unless result
        /// data is loaded and the two axes use different inputs. The points are sorted by row and
        /// then stably by column, so they end up column-major. The hollow and surface flags are
        /// stored on the surface's settings for later checks. A mesh is made for non-GA data that
        /// can form a surface; anything else becomes a sphere point series.
        /// </summary>
        private void AppendSeries(View3D view3D, int func, int xInput, int yInput, IORData data, int index, int fixZInput = -1, double fixZValue = 0)
        {
            if (ORData != null && xInput != yInput)
            {
                double[] values; List<double> xValues; List<double> yValues;
                bool isContainsHollow = false;
                bool isSurfaceAvaible = true;
                var points = GetPoints(func, xInput, yInput, data, index, out values, out xValues, out yValues, out isContainsHollow, out isSurfaceAvaible, fixZInput, fixZValue).OrderBy(o => o.Row).OrderBy(o => o.Col).ToArray();
                Surfaces[index].StateSettings.IsContainsHollow = isContainsHollow;
                Surfaces[index].StateSettings.IsSurfaceAvaible = isSurfaceAvaible;
                double minY = 0; double maxY = 0; double minX = 0; double maxX = 0; double minZ = 0; double maxZ = 0;
                if (points.Any())
                {
                    // Chart Y takes the function value (point Z), chart X the X input, and chart Z
                    // the Y input (point Y).
                    minY = points.Select(p => p.Value.Z).Min();
                    maxY = points.Select(p => p.Value.Z).Max();
                    minX = points.Select(p => p.Value.X).Min();
                    maxX = points.Select(p => p.Value.X).Max();
                    minZ = points.Select(p => p.Value.Y).Min();
                    maxZ = points.Select(p => p.Value.Y).Max();
                    if (data.DataTypeComplete != ResultCompleteType.GA && isSurfaceAvaible != false)
                    {
                        var surface = new SurfaceMeshSeries3D(view3D, Axis3DBinding.Primary, Axis3DBinding.Primary, Axis3DBinding.Primary);
                        Objects3D.Add(new Points3DInfo(this, index, fixZValue, surface, fixZInput >= 0));
                        surface.RenderingOrder = SurfaceRenderingOrder.Opaque;
                        surface.ContourPalette.Type = PaletteType.Gradient;
                        surface.ContourLineType = ContourLineType3D.None;
                        surface.Material.SpecularPower = 25;
                        surface.ToneColor = ColorHelper.UpdateColorAlpha(Colors.WhiteSmoke, 100);
                        surface.MouseInteraction = true;
                        // The grid is sized X columns by Y rows, matching Data[Col, Row] below.
                        // Tag marks a cell that has a real data point.
                        surface.SetSize(xValues.Count, yValues.Count);
                        foreach (var point in points)
                        {
                            surface.Data[point.Col, point.Row].X = point.Value.X;
                            surface.Data[point.Col, point.Row].Z = point.Value.Y;
                            surface.Data[point.Col, point.Row].Y = point.Value.Z;
                            surface.Data[point.Col, point.Row].Value = point.Value.Z;
                            surface.Data[point.Col, point.Row].Tag = true;
                        }
                        // Cells with no data are given X and Z coordinates from a tagged cell
                        // nearer the origin, and NaN height and value. This keeps the grid
                        // coordinates filled while leaving the cell undrawn. The walk starts at
                        // the cell and alternately steps one index down on each axis, testing only
                        // after each step. It can land on a cell filled earlier in this pass.
                        // Example: an untagged (0,0) finds nothing and stays untagged.
                        for (int x = 0; x < surface.SizeX; x++)
                        {
                            for (int y = 0; y < surface.SizeZ; y++)
                            {
                                if (surface.Data[x, y].Tag == null)
                                {
                                    //Значения для геометрической фигуры
                                    bool isX = (double)x / surface.SizeX > (double)y / surface.SizeZ;
                                    int indX = y;
                                    int indY = x;
                                    bool isFound = true;
                                    do
                                    {
                                        isX = !isX;
                                        if (isX && indX > 0)
                                        {
                                            indX--;
                                        }
                                        else if (!isX && indY > 0)
                                        {
                                            indY--;
                                        }
                                        else if (indX == 0 && indY == 0)
                                        {
                                            isFound = false;
                                            break;
                                        }
                                    } while (surface.Data[indY, indX].Tag == null);
                                    if (isFound)
                                    {
                                        surface.Data[x, y].X = surface.Data[indY, indX].X;
                                        surface.Data[x, y].Z = surface.Data[indY, indX].Z;
                                        surface.Data[x, y].Y = Double.NaN;
                                        surface.Data[x, y].Value = Double.NaN;
                                        surface.Data[x, y].Tag = true;
                                    }
                                }
                            }
                        }
                        // The palette steps split the height range evenly. Example: minY 0, maxY
                        // 10 and five steps give upper bounds 2, 4, 6, 8 and 10.
                        var stepSize = GetAbsRangeValue(minY, maxY) / surface.ContourPalette.Steps.Count;
                        double lastVal = minY + stepSize;
                        surface.ContourPalette.MinValue = minY;
                        for (int i = 0; i < surface.ContourPalette.Steps.Count; i++)
                        {
                            surface.ContourPalette.Steps[i].MaxValue = lastVal;
                            lastVal += stepSize;
                        }
                        view3D.SurfaceMeshSeries3D.Add(surface);
                    }
                    else
                    {
                        // FigureSize sets the sphere size in all three directions, and the line
                        // width is one sixth of it. Lines are hidden for GA data, and the line
                        // color is transparent in either case.
                        var scale = Surfaces[index].StateSettings.FigureSize;
                        var pseries = new PointLineSeries3D(view3D, Axis3DBinding.Primary, Axis3DBinding.Primary, Axis3DBinding.Primary);
                        Objects3D.Add(new Points3DInfo(this, index, fixZValue, pseries, fixZInput >= 0));
                        pseries.MouseInteraction = true;
                        pseries.MouseHighlight = MouseOverHighlight.None;
                        pseries.PointStyle.Shape3D = PointShape3D.Sphere;
                        pseries.PointStyle.Size3D.SetValues(scale, scale, scale);
                        pseries.Material.SpecularPower = 20f;
                        pseries.LineVisible = !(data.DataTypeComplete == ResultCompleteType.GA);
                        pseries.LineStyle.Color = Colors.Transparent;
                        pseries.LineStyle.Width = scale / (float)6.0;

                        // Each point is passed as (X input, function value, Y input) to match the
                        // axis mapping above.
                        pseries.AddPoints(points.Select(p => { var tmpPoint = p.Value; return new SeriesPoint3D(tmpPoint.X, p.Value.Z, p.Value.Y); }).ToArray(), false);
                        view3D.PointLineSeries3D.Add(pseries);
                    }
                }
                // When the view holds more than one series, the new bounds are widened to include
                // the current axis ranges so earlier series stay inside. With only this series,
                // its own bounds replace the axis ranges. With no points, every bound stays 0.
                if (view3D.SurfaceMeshSeries3D.Count + view3D.PointLineSeries3D.Count > 1)
                {
                    if (view3D.YAxisPrimary3D.Minimum < minY)
                    {
                        minY = view3D.YAxisPrimary3D.Minimum;
                    }
                    if (view3D.YAxisPrimary3D.Maximum > maxY)
                    {
                        maxY = view3D.YAxisPrimary3D.Maximum;
                    }

                    if (view3D.XAxisPrimary3D.Minimum < minX)
                    {
                        minX = view3D.XAxisPrimary3D.Minimum;
                    }
                    if (view3D.XAxisPrimary3D.Maximum > maxX)
                    {
                        maxX = view3D.XAxisPrimary3D.Maximum;
                    }

                    if (view3D.ZAxisPrimary3D.Minimum < minZ)
                    {
                        minZ = view3D.ZAxisPrimary3D.Minimum;
                    }
                    if (view3D.ZAxisPrimary3D.Maximum > maxZ)
                    {
                        maxZ = view3D.ZAxisPrimary3D.Maximum;
                    }
                }

                // A zero-width range, such as one point or no points, is widened by
                // GetCorrectValue on each side so SetRange gets distinct limits.
                if (minY == maxY)
                {
                    var lcor = GetCorrectValue(minY);
                    minY -= lcor;
                    maxY += lcor;
                }
                if (minX == maxX)
                {
                    var lcor = GetCorrectValue(minX);
                    minX -= lcor;
                    maxX += lcor;
                }
                if (minZ == maxZ)
                {
                    var lcor = GetCorrectValue(minZ);
                    minZ -= lcor;
                    maxZ += lcor;
                }
                view3D.YAxisPrimary3D.SetRange(minY, maxY);
                view3D.XAxisPrimary3D.SetRange(minX, maxX);
                view3D.ZAxisPrimary3D.SetRange(minZ, maxZ);
            }
        }

        /// <summary>
        /// Returns half of ten to the minus n, where n comes from
        /// GetStringFormatDoubleCountForValue. Example: n = 2 gives 0.005, so 3.14 to 3.14 becomes
        /// 3.135 to 3.145. n = 0 gives 0.5.
        /// </summary>
        private double GetCorrectValue(double value)
        {
            double tempDouble = 1;
            var len = value.GetStringFormatDoubleCountForValue();
            for (int i = 0; i < len; i++)
            {
                tempDouble /= 10;
            }
            tempDouble /= 2;
            return tempDouble;
        }
        /// <summary>
        /// Shifting both ends by the same amount leaves their difference unchanged apart from
        /// rounding. Example: -10 and -4 become -6 and 0, which gives 6.
        /// </summary>
        private double GetAbsRangeValue(double min, double max)
        {
            if (max < 0)
            {
                min += Math.Abs(max);
                max += Math.Abs(max);
            }
            return max - min;
        }

        /// <summary>
        /// Reads column func of the value matrix for each row, in row order. GetPoints relies on
        /// this order to match rows by index.
        /// </summary>
        private List<double> GetValues(IORData data, int func)
        {
            var tmp = new List<double>();
            for (int i = 0; i < data.RowCount; i++)
            {
                tmp.Add(data.Value[i, func]);
            }
            return tmp;
        }
        /// <summary>
        /// Reads one input column for every row, in row order.
        /// </summary>
        private List<double> GetInputs(IORData data, int index)
        {
            var tmp = new List<double>();
            for (int i = 0; i < data.RowCount; i++)
            {
                tmp.Add(data.Input[i, index]);
            }
            return tmp;
        }
        /// <summary>
        /// Each registry value is applied only when it is present and parses. Values go through the
        /// property setters, so notifications fire. The surface view type is accepted only if it
        /// matches a defined ETypePopulateView value. The point-line view also rejects
        /// WireframeNotSelected. The "WaterLevelPosition" key feeds WaterZProc, not the field State
        /// writes to its own WaterLevelPosition.
        /// </summary>
        private void LoadSettings()
        {
            string tmp = String.Empty;
            bool tmpB = false;
            RegHelpers.ReadRegistryString(RegMain, "IsWaterLevel", ref tmp);
            if (!String.IsNullOrWhiteSpace(tmp) && Boolean.TryParse(tmp, out tmpB))
            {
                IsWaterLevelVisisble = tmpB;
            }
            RegHelpers.ReadRegistryString(RegMain, "IsWireframe", ref tmp);
            if (!String.IsNullOrWhiteSpace(tmp) && Boolean.TryParse(tmp, out tmpB))
            {
                IsWireframe = tmpB;
            }
            RegHelpers.ReadRegistryString(RegMain, "IsDisableMessage3DHollowData", ref tmp);
            if (!String.IsNullOrWhiteSpace(tmp) && Boolean.TryParse(tmp, out tmpB))
            {
                IsDisabledMessage3DHollowData = tmpB;
            }
            RegHelpers.ReadRegistryString(RegMain, "IsViewPopulateInputs", ref tmp);
            if (!String.IsNullOrWhiteSpace(tmp) && Boolean.TryParse(tmp, out tmpB))
            {
                IsViewPopulateInputs = tmpB;
            }

            double tmpD = 50;
            if (RegHelpers.ReadRegistryDouble(RegMain, "WaterLevelPosition", ref tmpD))
            {
                WaterZProc = tmpD;
            }
            var ir = Enum.GetValues(typeof(ETypePopulateView)).Cast<ETypePopulateView>().ToArray();
            int tmpI = 0;
            if (RegHelpers.ReadRegistryDWORD(RegMain, "TypePopulateSurfacesView", ref tmpI) && ir.Any(v => (int)v == tmpI))
            {
                TypePopulateSurfacesView = (ETypePopulateView)tmpI;
            }
            tmpI = 0;
            if (RegHelpers.ReadRegistryDWORD(RegMain, "TypePopulatePlinesView", ref tmpI) && ir.Where(v=>v!= ETypePopulateView.WireframeNotSelected).Any(v => (int)v == tmpI))
            {
                TypePopulatePlinesView = (ETypePopulateView)tmpI;
            }
        }

        /// <summary>
        /// The display defaults are written only when asDefault is set, which happens when the
        /// dialog's default checkbox is ticked. The hollow-data message flag and WaterZProc are
        /// written on every call, including the one from Dispose.
        /// </summary>
        private void SaveSettings(bool asDefault)
        {
            if (asDefault)
            {
                RegHelpers.SaveRegistryString(RegMain, "IsWaterLevel", IsWaterLevelVisisble.ToString());
                RegHelpers.SaveRegistryString(RegMain, "IsWireframe", IsWireframe.ToString());
                RegHelpers.SaveRegistryString(RegMain, "IsViewPopulateInputs", IsViewPopulateInputs.ToString());
                RegHelpers.SaveRegistryDWORD(RegMain, "TypePopulateSurfacesView", (int)TypePopulateSurfacesView);
                RegHelpers.SaveRegistryDWORD(RegMain, "TypePopulatePlinesView", (int)TypePopulatePlinesView);
            }
            RegHelpers.SaveRegistryString(RegMain, "IsDisableMessage3DHollowData", IsDisabledMessage3DHollowData.ToString());
            RegHelpers.SaveRegistryDouble(RegMain, "WaterLevelPosition", WaterZProc);
        }
        #endregion


        /// <summary>
        /// WaterZProc is applied through its setter so bindings update. The rest of the state is
        /// passed to the base class.
        /// </summary>
        public override void Udate3DState(Chart3DState state)
        {
            WaterZProc = state.WaterZProc;

            base.Udate3DState(state);
        }

        /// <summary>
        /// Picks default axes by distinct-value count. The input with the most distinct values goes
        /// to X, the next to Y and the third to Z. Example: counts [3, 10, 5] give X = input 1, Y =
        /// input 2, Z = input 0. The sort is stable, so ties keep the lower index first. The fields
        /// are set directly, skipping the swap logic, and then synced to indexes. LoadSettings runs
        /// last and only touches display settings.
        /// </summary>
        public void InitDefault()
        {
            Objects3D = new ObservableCollection<Points3DInfo>();
            if (ORData != null && ORData.SingnalInputNames != null && ORData.SingnalInputNames.Length > 0)
            {
                var cnts = new List<KeyValuePair<int, int>>();
                for (int i = 0; i < ORData.SingnalInputNames.Length; i++)
                {
                    cnts.Add(new KeyValuePair<int, int>(i, GetInputs(ORData, i).Distinct().Count()));
                }
                cnts = cnts.OrderByDescending(v => v.Value).ToList();
                if (cnts.Count > 0)
                {
                    _selectedInputNamesX = ORData.SingnalInputNames[cnts[0].Key];
                }
                if (cnts.Count > 1)
                {
                    _selectedInputNamesY = ORData.SingnalInputNames[cnts[1].Key];
                }
                if (cnts.Count > 2)
                {
                    _selectedInputNamesZ = ORData.SingnalInputNames[cnts[2].Key];
                }
                OnPropertyChanged(() => SelectedInputNamesX);
                OnPropertyChanged(() => SelectedInputNamesY);
                OnPropertyChanged(() => SelectedInputNamesZ);
                OnPropertyChanged(() => SelectedInputZRangeInfo);
                SynkSelectedInputs();
                OnPropertyChanged(() => DataCollection);
            }
            if (!String.IsNullOrWhiteSpace(ORData.FuncOptimizeName))
            {
                // IndexOf returns -1 when the optimized function name is not in Functions;
                // SelectedFuncName then shows an empty string.
                this.SelectedFunc = this.Functions.ToList().IndexOf(ORData.FuncOptimizeName);
            }
            LoadSettings();
        }
        public void Update()
        {
            OnPropertyChanged(() => DataCollection);
        }

        #region Change Settings


        /// <summary>
        /// Reading State here also writes temporary ORS files for later non-.mcreport surfaces.
        /// </summary>
        public override void backUp()
        {
            backupState = State;
        }

        /// <summary>
        /// Writes the fields directly, so the setters' swap rule, menu closing and index resync do
        /// not run. Names and indexes come from the same snapshot and so stay matched. The raw
        /// populate flag is restored, and its getter still applies the availability check.
        /// </summary>
        public override void restore()
        {
            _selectedFunc = backupState.SelectedFuncIndex;
            OnPropertyChanged(() => SelectedFunc);
            OnPropertyChanged(() => SelectedFuncName);
            _selectedXInput = backupState.SelectedXAxis;
            OnPropertyChanged(() => SelectedXInput);
            _selectedYInput = backupState.SelectedYAxis;
            OnPropertyChanged(() => SelectedYInput);
            _selectedInputNamesX = backupState.SelectedInputNamesXAxis;
            OnPropertyChanged(() => SelectedInputNamesX);
            _selectedInputNamesY = backupState.SelectedInputNamesYAxis;
            OnPropertyChanged(() => SelectedInputNamesY);
            _selectedInputNamesZ = backupState.SelectedInputNamesZAxis;
            OnPropertyChanged(() => SelectedInputNamesZ);
            OnPropertyChanged(() => SelectedInputZRangeInfo);
            _waterZProc = backupState.WaterZProc;
            OnPropertyChanged(() => WaterZProc);
            _isViewPopulateInputs = backupState.IsViewPopulateInputs;
            OnPropertyChanged(() => IsViewPopulateInputs);
            _selectedZInput = backupState.SelectedZAxis;
            OnPropertyChanged(() => SelectedZInput);
            _typePopulateSurfacesView = backupState.TypePopulateSurfacesView;
            OnPropertyChanged(() => TypePopulateSurfacesView);
            OnPropertyChanged(() => SelectedTypePopulateSurfacesViewIndex);
            _typePopulatePlinesView = backupState.TypePopulatePlinesView;
            OnPropertyChanged(() => TypePopulatePlinesView);
            OnPropertyChanged(() => SelectedTypePopulatePlinesViewIndex);
            base.restore();
            OnPropertyChanged(() => DataCollection);
        }

        #endregion
        /// <summary>
        /// The dialog is bound to this view model, so edits apply as they are made. The backup is
        /// taken before the dialog opens so that any result other than true can undo them with
        /// restore. IsShowSettings is cleared on both paths.
        /// </summary>
        public void Show3DChartLightningChartSettings(System.Windows.Window owner)
        {
            this.IsShowSettings = true;
            var wnd = new Chart3DLightningChartSettingsWindow();
            wnd.Owner = owner;
            wnd.DataContext = this;
            backUp();
            if (wnd.ShowDialog() != true)
            {
                restore();
                this.IsShowSettings = false;
            }
            else
            {
                this.IsShowSettings = false;
                if (wnd.makeTabFunctionDefaultChk.IsChecked != null && wnd.makeTabFunctionDefaultChk.IsChecked.Value)
                {
                    SaveSettings(true);
                }
                // When CompareFromMessage reports a difference between the backup and the new
                // state, a notification is raised for CheckShowMessageHollowData.
                if (!backupState.CompareFromMessage(State))
                {
                    OnPropertyChanged(() => Chart3DViewModel.CheckShowMessageHollowData);
                }
            }
        }

        /// <summary>
        /// Adding or removing surfaces changes the adapters, so both derived properties are
        /// re-read.
        /// </summary>
        private void Surfaces_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged(() => SurfacesExt);
            OnPropertyChanged(() => IsViewFixedInputs);
        }

        /// <summary>
        /// The Surfaces handler is removed first, then the series wrappers are disposed.
        /// SaveSettings(false) then stores only the hollow-data message flag and WaterZProc before
        /// the base class is disposed.
        /// </summary>
        public override void Dispose()
        {
            Surfaces.CollectionChanged -= Surfaces_CollectionChanged;
            foreach(var obj in Objects3D)
            {
                obj.Dispose();
            }
            Objects3D.Clear();
            SaveSettings(false);
            base.Dispose();
        }
    }
}
