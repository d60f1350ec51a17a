using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using BrineLia;
using ORV.OResultData;

namespace ORV.Controls
{
    /// <summary>
    /// Base of the 3D chart's view model (the LightningChart one derives from it): the surfaces
    /// shown, the first from the report's results and the others from files the user adds, and the
    /// water level and grid switches.
    /// </summary>
    public abstract class Chart3DViewModel : BaseViewModel
    {
        /// <summary>The settings kept by backUp, put back by restore.</summary>
        protected Chart3DState backupState;
        protected bool _isWaterLevelVisisble;
        protected bool _isWireframe;
        protected double _waterLevelAltitudePosition;
        private bool _isDisabledMessage3DHollowData;

        protected Chart3DViewModel(ORVViewModel orvVM)
            : base(orvVM)
        {
            OrvVM = orvVM;
            Surfaces = new ObservableCollection<Surface>();
            if (orvVM?.Data != null)
                Surfaces.Add(MakeSurface(orvVM.Data, null));
        }

        public ORVViewModel OrvVM { get; }

        public ObservableCollection<Surface> Surfaces { get; }

        /// <summary>The results of the first surface (the report's own).</summary>
        public IORData ORData => Surfaces.Count > 0 ? Surfaces[0].InputSettings.ORData : null;

        public string[] Functions => ORData?.FuncNames;

        /// <summary>Only its name is used: the view shows the hollow-data message when it is raised.</summary>
        public static bool CheckShowMessageHollowData => true;

        public bool IsWaterLevelVisisble
        {
            get { return _isWaterLevelVisisble; }
            set { _isWaterLevelVisisble = value; OnPropertyChanged(() => IsWaterLevelVisisble); }
        }

        public bool IsWireframe
        {
            get { return _isWireframe; }
            set { _isWireframe = value; OnPropertyChanged(() => IsWireframe); }
        }

        public bool IsDisabledMessage3DHollowData
        {
            get { return _isDisabledMessage3DHollowData; }
            set { _isDisabledMessage3DHollowData = value; OnPropertyChanged(() => IsDisabledMessage3DHollowData); }
        }

        /// <summary>The chart's settings as they are saved.</summary>
        public abstract Chart3DState State { get; }

        public virtual void Udate3DState(Chart3DState state)
        {
            IsWaterLevelVisisble = state.ShowWaterLevel;
            IsWireframe = state.ShowGrid;
        }

        /// <summary>Keeps the settings before the settings dialog, so that Cancel can restore them.</summary>
        public abstract void backUp();

        public virtual void restore()
        {
            if (backupState == null)
                return;
            _isWaterLevelVisisble = backupState.ShowWaterLevel;
            _isWireframe = backupState.ShowGrid;
            OnPropertyChanged(() => IsWaterLevelVisisble);
            OnPropertyChanged(() => IsWireframe);
        }

        /// <summary>Adds the results of another file (.ors, .tmp, .mcreport) as one more surface.</summary>
        public void AddORSFile()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog
            {
                Filter = string.Join("|", Properties.Resources.FileFilter_ors, Properties.Resources.FileFilter_MCReport, Properties.Resources.FileFilter_all),
            };
            if (dlg.ShowDialog() != true)
                return;
            var data = Factory.createORData(dlg.FileName, out bool isError, out string error);
            if (isError || data == null)
            {
                MessageBox.Show(string.IsNullOrEmpty(error) ? Properties.Resources.FileNotLoaded : error,
                    ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            Surfaces.Add(MakeSurface(data, dlg.FileName));
        }

        /// <summary>A surface of results: all inputs are held at values; the model picks the axes.</summary>
        protected static Surface MakeSurface(IORData data, string sourceFile)
        {
            var inputs = new NoAxisInputSelector(sourceFile != null) { ORData = data };
            var state = new SurfaceParams(data.DataTypeComplete)
            {
                SourceFile = sourceFile ?? data.FileName ?? string.Empty,
                SourceName = sourceFile == null ? null : Path.GetFileName(sourceFile),
            };
            return new Surface(inputs, state);
        }

        public override void Dispose()
        {
            // The report's own results belong to its model; the added files' results to their surfaces.
            foreach (var surface in Surfaces.Where(s => OrvVM == null || s.InputSettings.ORData != OrvVM.Data).ToList())
                surface.Dispose();
            Surfaces.Clear();
            base.Dispose();
        }
    }
}
