using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Input;
using BrineLia;
using OptimizeManager.interop;
using ORV.Controls;
using ORV.OResultData;
using ORV.Properties;

namespace ORV
{
    /// <summary>
    /// The report window's model: the optimization results (from a file or from the native
    /// optimizer) and the models of its table and charts.
    /// </summary>
    public partial class ORVViewModel : BaseViewModel
    {
        private int _selectedTab;
        private TableViewDataContext _spreadsheet;

        private ORVViewModel(IORData data, MainWindowMode mode, string settingsFileName)
            : base(null)
        {
            Data = data;
            Mode = mode;
            SettingsFileName = settingsFileName;
        }

        /// <summary>Opens a saved .ors/.tmp/.mcreport file; on an error the message is shown and Data stays null.</summary>
        public static ORVViewModel FromFile(string fileName, MainWindowMode mode, string settingsFileName)
        {
            fileName = fileName?.Trim();
            settingsFileName = settingsFileName?.Trim();
            var data = Factory.createORData(fileName, out bool isError, out string error);
            if (isError)
            {
                ShowError(string.IsNullOrEmpty(error) ? Resources.FileNotLoaded : error);
                return new ORVViewModel(null, mode, settingsFileName);
            }
            return new ORVViewModel(data, mode, settingsFileName);
        }

        /// <summary>The results the native optimizer hands in; null (after showing the error) when they can't be read.</summary>
        public static ORVViewModel FromStrategyOptimizerResults(ref IOptimizationResultsHelper helper, string report_file_path, bool isFileMode)
        {
            var data = Factory.createORData(ref helper, isFileMode, out bool isError, out string error);
            if (isError || data == null)
            {
                ShowError(error);
                return null;
            }
            return new ORVViewModel(data, MainWindowMode.All, null) { ReportFilePath = report_file_path };
        }

        /// <summary>A small model for the warm-up window.</summary>
        public static ORVViewModel FakeResults()
        {
            return new ORVViewModel(new FakeDataOR(), MainWindowMode.All, null);
        }

        private static void ShowError(string error)
        {
            Trace.TraceError("ORVViewModel: {0}", error);
            try
            {
                MessageBox.Show(error, ProductPathInfo.ProductPathInfo.ProductName, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            catch (Exception ex)
            {
                Trace.TraceError(ex.Message);
            }
        }

        public IORData Data { get; private set; }
        public MainWindowMode Mode { get; }
        public string SettingsFileName { get; }
        /// <summary>The file the native optimizer named for this report.</summary>
        public string ReportFilePath { get; private set; }
        public bool IsFakeWnd { get; set; }

        public string Title
        {
            get
            {
                string file = Data?.FileName;
                return string.IsNullOrEmpty(file) ? Resources.Title : string.Format("{0} - {1}", Resources.Title, Path.GetFileName(file));
            }
        }

        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                OnPropertyChanged(() => SelectedTab);
                OnPropertyChanged(() => Is3DTabShown);
            }
        }

        /// <summary>The 3D tab is the third one.</summary>
        public bool Is3DTabShown => SelectedTab == 2;

        public TableViewDataContext SpreadsheetDataContext
        {
            get { return _spreadsheet ?? (_spreadsheet = TableViewDataContext.FromORSData(Data, this)); }
        }

        /// <summary>
        /// Saves the results in the format chosen in the dialog: the native .ors, a .mcreport, or a
        /// CSV file of the rows and columns that the table shows.
        /// </summary>
        public ICommand SaveContentCommand => new BaseCommand(o => SaveContent(o as TableControl));

        private void SaveContent(TableControl table)
        {
            if (Data == null)
                return;
            var dlg = new Microsoft.Win32.SaveFileDialog
            {
                Filter = Data.IsMCReport
                    ? string.Join("|", Resources.FileFilter_ors, Resources.FileFilter_MCReport, Resources.FileFilter_csv)
                    : string.Join("|", Resources.FileFilter_ors, Resources.FileFilter_csv),
                FileName = Path.GetFileNameWithoutExtension(Data.FileName ?? ReportFilePath ?? string.Empty)
            };
            if (dlg.ShowDialog() != true)
                return;
            try
            {
                SaveAs(dlg.FileName, table?.grid?.CustomDgv);
            }
            catch (Exception ex)
            {
                ShowError(ex.Message);
            }
        }

        /// <summary>Saves by the file's extension; a CSV holds what the grid shows (all rows when there is no grid).</summary>
        public void SaveAs(string fileName, System.Windows.Forms.DataGridView grid)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".csv":
                    if (grid != null)
                        SpreadsheetDataContext.SaveAsCSV(fileName, grid);
                    else
                        Data.SaveAsCSV(fileName);
                    break;
                case ".mcreport":
                    Data.SaveAsMCReport(fileName);
                    break;
                default:
                    Data.SaveAsORS(fileName);
                    break;
            }
        }

        /// <summary>Writes the results where the old 3D viewer reads them.</summary>
        public void SaveAsFormatReport(string fileName)
        {
            Data?.SaveAsORS(fileName);
        }

        public void ApplyRow(int rowIndex, Window owner)
        {
            Data?.ApplyRow(rowIndex, owner);
        }

        public override void Dispose()
        {
            DisposeCharts();
            _spreadsheet?.Dispose();
            _spreadsheet = null;
            Data?.Dispose();
            Data = null;
            base.Dispose();
        }

        partial void DisposeCharts();
    }
}
