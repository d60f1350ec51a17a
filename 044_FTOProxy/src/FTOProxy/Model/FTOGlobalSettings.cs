/*
 * Holds the proxy's user settings as one lazily created shared instance, which reads its values
 * from registry keys under a fixed root the first time Instance is used and writes them back
 * through the three save methods or Dispose. The constructor reads each value with a fallback
 * default, rejects out-of-range numbers and unknown enum values, and assigns most of them through
 * the property setters so change notifications fire. The general and orders table layouts are
 * checked against column names taken from enum members. Turning the Inputs aggregation on takes
 * the Inputs column out of the general table and keeps it in _inputColumn so it can be put back
 * later.
 */
using System;
using System.IO;
using System.Linq;
using BrineLia;
using BrineLia.SimplesWinForms;
using FTOProxy.EnumsType;
using FTOProxy.Model.Settings;


namespace FTOProxy.Model
{
    public class FTOGlobalSettings : Notify, IDisposable
    {
        /// <summary>
        /// Stays 1000 unless the registry holds a value of at least 500.
        /// </summary>
        private int _checkChangesTime = 1000;

        private static FTOGlobalSettings _globalSettings;
        private static object _syncInstance = new object();

        private TableInfo _tableGeneral;
        private TableInfo _tableOrders;
        private bool _isLocalTimeZone;
        private bool _isStrategyNameInputsAgregate;

        /// <summary>
        /// Enum.GetValues returns members sorted by underlying value, so the names come in that
        /// order. The constructor passes them to CheckColumns to match the loaded layout.
        /// </summary>
        private string[] _generalTableColumns = Enum.GetValues(typeof(ETypeGeneralColumn))
                                                    .Cast<ETypeGeneralColumn>()
                                                    .Select(t => t.ToString())
                                                    .ToArray();

        private string[] _orderTableColumns = Enum.GetValues(typeof(ETypeOrderColumn))
                                                  .Cast<ETypeOrderColumn>()
                                                  .Select(t => t.ToString())
                                                  .ToArray();

        /// <summary>
        /// The other registry paths are nested under this key with a backslash, for example
        /// "Forward Testing Orders\GeneralSpreadSheet".
        /// </summary>
        public static string RegistryPath
        {
            get { return @"Forward Testing Orders"; }
        }
        public static string RegistryGeneralTablePath
        {
            get { return String.Format(@"{0}\GeneralSpreadSheet", RegistryPath); }
        }
        public static string RegistryGeneratedOrdersTablePath
        {
            get { return String.Format(@"{0}\GeneratedOrdersSpreadSheet", RegistryPath); }
        }
        public static string RegistryOrdersTablePath
        {
            get { return String.Format(@"{0}\OrdersSpreadSheet", RegistryPath); }
        }

        public static string RegistryDataExportPath
        {
            get { return String.Format(@"{0}\DataExport", RegistryPath); }
        }

        public static FTOGlobalSettings Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the instance exists.
                // The inner test makes sure only one of two racing threads constructs it.
                if (_globalSettings == null)
                {
                    lock (_syncInstance)
                    {
                        if (_globalSettings == null)
	                    {
		                    _globalSettings = new FTOGlobalSettings();
	                    }
                    }
                }
                return _globalSettings;
            }
        }

        public int CheckChangesTime
        {
            get { return _checkChangesTime; }
            set
            {
                _checkChangesTime = value;
                OnPropertyChanged(() => CheckChangesTime);
            }
        }

        public TableInfo TableGeneral
        {
            get { return _tableGeneral; }
            set
            {
                _tableGeneral = value;
                OnPropertyChanged(() => TableGeneral);
            }
        }

        public TableInfo TableOrders
        {
            get { return _tableOrders; }
            set
            {
                _tableOrders = value;
                OnPropertyChanged(() => TableOrders);
            }
        }

        public string[] GeneralTableColumns
        {
            get { return _generalTableColumns; }
        }

        public string[] OrderTableColumns
        {
            get { return _orderTableColumns; }
        }

        public bool IsLocalTimeZone
        {
            get { return _isLocalTimeZone; }
            set
            {
                _isLocalTimeZone = value;
                OnPropertyChanged(() => IsLocalTimeZone);
            }
        }
        /// <summary>
        /// Holds the Inputs column while it is detached from the general table. Its RealIndex
        /// records where it stood, so it can be reinserted there.
        /// </summary>
        private ColumnInfo _inputColumn;
        public bool IsStrategyNameInputsAggregate
        {
            get { return _isStrategyNameInputsAgregate; }
            set
            {
                _isStrategyNameInputsAgregate = value;
                // Requires _tableGeneral to be loaded already. If Inputs sits at index 3,
                // RealIndex becomes 3 before removal, and turning the flag off later inserts it
                // back at 3.
                if (value)
                {
                    _inputColumn = _tableGeneral.Columns.SingleOrDefault((ColumnInfo c) => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString()));

                    if (_inputColumn != null)
                    {
                        _inputColumn.RealIndex = _tableGeneral.Columns.IndexOf(_inputColumn);
                        _tableGeneral.Columns.Remove(_inputColumn);
                    }
                }
                else
                {
                    // The column is restored only when it is absent, so setting false twice does
                    // not add it twice. With no stored column, a new checked one is appended at
                    // the end, with RealIndex set to the current column count.
                    if(
                        !_tableGeneral.Columns.Any((ColumnInfo c) => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString())))
                    {
                        if (_inputColumn != null)
                        {
                            _tableGeneral.Columns.Insert(_inputColumn.RealIndex, _inputColumn);
                        }
                        else
                        {
                            _tableGeneral.Columns.Add(new ColumnInfo() 
                            { 
                                Name = ETypeGeneralColumn.Inputs.ToString(), 
                                IsChecked = true, 
                                RealIndex = _tableGeneral.Columns.Count
                            });
                        }
                    }
                }
                // Raised on every assignment, even when the value is the same.
                OnPropertyChanged(() => IsStrategyNameInputsAggregate);
            }
        }

        public ColumnInfo InputColumn
        {
            get { return _inputColumn; }
            set { _inputColumn = value; }
        }

        private ETypeOrdersView _typeOrdersView;
        public ETypeOrdersView TypeOrdersView
        {
            get { return _typeOrdersView; }
            set
            {
                _typeOrdersView = value;
                // The three view flags are computed from this value, so each needs its own
                // notification here.
                OnPropertyChanged(() => TypeOrdersView);
                OnPropertyChanged(() => IsViewSingleTable);
                OnPropertyChanged(() => IsViewGeneratedTable);
                OnPropertyChanged(() => IsViewActiveTable);
            }
        }

        public bool IsViewSingleTable
        {
            get { return TypeOrdersView == ETypeOrdersView.Single; }
            set
            {
                // Assigning false does nothing; a flag goes false only when another view is
                // selected.
                if(value)
                TypeOrdersView = ETypeOrdersView.Single;
            }
        }

        public bool IsViewGeneratedTable
        {
            // GeneratedActivedFilled makes both this flag and IsViewActiveTable true.
            get { return TypeOrdersView == ETypeOrdersView.DynamicFilled || TypeOrdersView == ETypeOrdersView.GeneratedActivedFilled; }
            set
            {
                if (value)
                    TypeOrdersView = ETypeOrdersView.DynamicFilled;
            }
        }

        public bool IsViewActiveTable
        {
            get { return TypeOrdersView == ETypeOrdersView.GeneratedActivedFilled; }
            set
            {
                if (value)
                    TypeOrdersView = ETypeOrdersView.GeneratedActivedFilled;
            }
        }

        private ETypeTextSize _typeTextSize = ETypeTextSize.L;
        public ETypeTextSize TypeTextSize
        {
            get { return _typeTextSize; }
            set
            {
                _typeTextSize = value;
                OnPropertyChanged(() => TypeTextSize);
            }
        }

        private string _themeGuid = "";
        public string ThemeGuid
        {
            get { return _themeGuid; }
            set
            {
                _themeGuid = value;
                OnPropertyChanged(() => ThemeGuid);
            }
        }

        private bool _isShowExportSettings = true;
        public bool IsShowExportSettings
        {
            get { return _isShowExportSettings; }
            // No change notification is raised, unlike most other setters.
            set { _isShowExportSettings = value; }
        }

        public ExportTables ExportTablesSettings { get; set; }

        /// <summary>
        /// Static initializers run before any instance is built, so _exportPath below can start
        /// from this value.
        /// </summary>
        private static string _defExportPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        private string _exportPath = _defExportPath;
        public string ExportPath
        {
            get { return _exportPath; }
            set
            {
                // Only existing directories are accepted. An invalid value keeps the current path
                // unless that path no longer exists, in which case it falls back to the default.
                // For example, assigning a missing folder while the current folder exists leaves
                // ExportPath unchanged. Notification fires in every case.
                if (Directory.Exists(value))
                {
                    _exportPath = value;
                }
                else if (!Directory.Exists(_exportPath))
                {
                    _exportPath = _defExportPath;
                }
                OnPropertyChanged(() => ExportPath);
            }
        }

        private FTOGlobalSettings()
        {
            int iVal = 1000;

            // Values of zero or below are ignored, 1 to 499 become 1000, and 500 or more are used
            // as read. For example, 250 gives 1000 and 0 leaves the field default.
            if (RegHelpers.ReadRegistryDWORD(RegistryPath, "TimeMonitor", ref iVal))
            {
                if (iVal >= 1)
                {
                    CheckChangesTime = (iVal >= 500) ? iVal : 1000;
                }
            }

            // Must run before the IsStrategyNameInputsAggregate setter below, which dereferences
            // _tableGeneral and its Columns.
            _tableGeneral = TableInfo.LoadFromRegistry(RegistryGeneralTablePath);
            _tableGeneral.CheckColumns(_generalTableColumns);

            // Captured up front so that a later reinsertion can reuse this column object rather
            // than a new one.
            _inputColumn = _tableGeneral.Columns.SingleOrDefault((ColumnInfo c) => c.Name.Equals(ETypeGeneralColumn.Inputs.ToString()));

            // Each flag is applied only when the read succeeds, so a missing value keeps the field
            // default of false.
            iVal = 0;
            if (RegHelpers.ReadRegistryDWORD(RegistryPath, "IsStrategyNameInputsAggregate", ref iVal))
            {
                IsStrategyNameInputsAggregate = (iVal == 1);
            }

            iVal = 0;
            if (RegHelpers.ReadRegistryDWORD(RegistryPath, "IsLocalTimeZone", ref iVal))
            {
                IsLocalTimeZone = (iVal == 1);
            }

            iVal = 0;
            if (RegHelpers.ReadRegistryDWORD(RegistryPath, "TypeOrdersView", ref iVal))
            {
                // Stored integers that match no ETypeOrdersView member are ignored, and the
                // default view stays.
                if (Enum.GetValues(typeof(ETypeOrdersView)).Cast<ETypeOrdersView>().Any(v => (int)v == iVal))
                {
                    TypeOrdersView = (ETypeOrdersView)iVal;
                }
            }

            iVal = 0;
            if (RegHelpers.ReadRegistryDWORD(RegistryPath, "TypeTextSize", ref iVal))
            {
                if(Enum.GetValues(typeof(ETypeTextSize)).Cast<ETypeTextSize>().Any(v => (int)v == iVal))
                {
                    TypeTextSize = (ETypeTextSize)iVal;
                }
            }

            string sVal = "895B4C33-011E-4155-8959-A3C7ECE59DAE";
            // ThemeGuid changes only when the read reports success.
            if (RegHelpers.ReadRegistryString(RegistryPath, "ThemeGuid", ref sVal, sVal))
            {
                ThemeGuid = sVal;
            }

            _tableOrders = TableInfo.LoadFromRegistry(RegistryOrdersTablePath);
            _tableOrders.CheckColumns(_orderTableColumns);

            // Starts at 1 so the field default of true holds unless the registry says otherwise.
            iVal = 1;
            if (RegHelpers.ReadRegistryDWORD(RegistryDataExportPath, "IsShowSettings", ref iVal))
            {
                IsShowExportSettings = iVal == 1;
            }
            // Must exist before SaveDataExportSettings or Dispose, both of which call its Save.
            ExportTablesSettings = new ExportTables();

            string sExportPath = _defExportPath;
            if (RegHelpers.ReadRegistryString(RegistryDataExportPath, "Path", ref sExportPath, null))
            {
                // Goes through the ExportPath setter, so a stored folder that no longer exists is
                // not adopted.
                ExportPath = sExportPath;
            }
        }

        public void SaveGeneralSettings(bool isDefault)
        {
            // The table layout is saved on every call, with isDefault passed through. The scalar
            // values below are written only when isDefault is true.
            _tableGeneral.SaveFromRegistry(RegistryGeneralTablePath, isDefault);

            if (isDefault)
            {
                RegHelpers.SaveRegistryDWORD(RegistryPath, "TimeMonitor", CheckChangesTime);
                RegHelpers.SaveRegistryDWORD(RegistryPath, "IsStrategyNameInputsAggregate", IsStrategyNameInputsAggregate ? 1 : 0);

                // While aggregation is on, the Inputs column is missing from Columns, so the
                // detached copy is saved on its own under the same key.
                if(IsStrategyNameInputsAggregate && _inputColumn != null)
                    _inputColumn.SaveFromRegistry(RegistryGeneralTablePath, true);
            }
        }

        public void SaveDetailsSettings(bool isDefault)
        {
            _tableOrders.SaveFromRegistry(RegistryOrdersTablePath, isDefault);

            // Text size and theme are written on every call, while time zone and view type are
            // written only when isDefault is true.
            RegHelpers.SaveRegistryDWORD(RegistryPath, "TypeTextSize", (int)TypeTextSize);
            RegHelpers.SaveRegistryString(RegistryPath, "ThemeGuid", ThemeGuid);

            if (isDefault)
            {
                RegHelpers.SaveRegistryDWORD(RegistryPath, "IsLocalTimeZone", _isLocalTimeZone ? 1 : 0);
                RegHelpers.SaveRegistryDWORD(RegistryPath, "TypeOrdersView", (int)TypeOrdersView);
            }
        }

        public void SaveDataExportSettings(bool isDefault)
        {
            // Both values are written whatever isDefault is; only ExportTablesSettings receives
            // the flag.
            RegHelpers.SaveRegistryDWORD(RegistryDataExportPath, "IsShowSettings", IsShowExportSettings ? 1 : 0);
            RegHelpers.SaveRegistryString(RegistryDataExportPath, "Path", ExportPath);
            ExportTablesSettings.Save(isDefault);
        }

        public void Dispose()
        {
            // Saves with isDefault false, so values gated on isDefault are not written here.
            // Instance is not cleared, so later calls still return this object.
            SaveGeneralSettings(false);
            SaveDetailsSettings(false);
            SaveDataExportSettings(false);
        }
    }
}
