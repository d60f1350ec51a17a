/*
 * Acts as the view model for the data export settings dialog. It edits a copy of the given
 * ExportTables, and on save writes the copy's values into the caller's object. When IsDefault is
 * set, the copy also becomes the global export settings, and the global save is told whether it is
 * the default.
 */
using FTOProxy.Interface;
using FTOProxy.Model;
using FTOProxy.Model.Settings;
using FTOProxy.Properties;
using BrineLia;

namespace FTOProxy.ViewModel 
{
    public class DataExportSettingsVM : BaseViewModel, ISettings
    {
        public string Title { get { return Resources.TitleDataExportSettings; } }

        public FTOGlobalSettings GlobalSettings { get { return FTOGlobalSettings.Instance; } }

        bool _isDefault;

        public bool IsDefault
        {
            get { return _isDefault; }
            set { _isDefault = value; OnPropertyChanged(() => IsDefault); }
        }

        public ExportTables ExportTablesSettings { get; set; }
        ExportTables _exportTablesSettingsOrig;

        public DataExportSettingsVM(ref ExportTables exportTables)
            :base(null)
        {
            _exportTablesSettingsOrig = exportTables;
            ExportTablesSettings = exportTables.Copy();
        }

        /// <summary>
        /// There is nothing to undo, since edits touch only the copy, which is dropped unless
        /// SaveSettings runs.
        /// </summary>
        public void RevertSettings()
        {
        }

        public void SaveSettings()
        {
            // The caller's object is updated in place rather than replaced.
            _exportTablesSettingsOrig.SetObj(ExportTablesSettings);
            if (IsDefault)
            {
                // The global setting receives the edited copy itself rather than another copy.
                GlobalSettings.ExportTablesSettings = ExportTablesSettings;
            }
            GlobalSettings.SaveDataExportSettings(IsDefault);
        }

        public override void Dispose()
        {
        }
    }
}
