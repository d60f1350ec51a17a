/*
 * Backs the miscellaneous preferences tab. It loads directory locations and charting and scanner
 * switches from the container's preference categories, loads confirmation switches from a registry
 * key, and exposes them all as bindable properties that raise change notifications. Construction
 * runs Init, which does nothing when the container is not initialised, so the field initialisers
 * stay in force. Each of the five directory locations pairs a current value with a default:
 * location setters refresh IsLocationsNotDefault, and error-flag setters refresh HazErrors. The
 * IsCheck properties have no fields and read or write the registry on every access, while the
 * command properties build dialog-driven or reset-to-default actions that go through the location
 * setters.
 */
using System;
using System.Windows;
using System.Windows.Input;
using ComAutomationWrappers;
using BeldeRia.Preferences.ViewModel;
using BeldeRia.Properties;
using BraraVex;
using BrineLia;
using VisualLibrary.SimplesNET;
using TabItemComAuto = BeldeRia.Helper.TabItemComAuto;

namespace BeldeRia.Preferences.Misc.ViewModel
{
    public partial class MiscVM : TabItemComAuto
    {
        #region Fields
        /// <summary>
        /// Category keys passed to the Preferences indexer in Init. Each one selects which group of
        /// attributes the reads that follow it use.
        /// </summary>
        private const int PrefCategoryCharting = 4;
        private const int PrefCategoryDirectories = 16;
        private const int PrefCategoryScanner = 32;

        /// <summary>
        /// Backing fields for values that Init loads from the charting and scanner categories. They
        /// stay false when Init returns early because the container is not initialised.
        /// </summary>
        private bool _isVisualAppearanceDrawing = false;
        private bool _isNotConfirmStudyRemoval = false;
        private bool _isSwitchIndicatorStatus = false;
        private bool _isDelKeyRemoveDrawing = false;
        private bool _isEnableDataSourceMerging = false;
        private bool _isInsertOccursActiveCell = false;
        private bool _isNotDelDrawingsByStudy = false;
        private bool _isReverceBarSpacing = false;

        /// <summary>
        /// Each location has four fields: the value captured by Init, the current value bound for
        /// editing, the default reported by the preferences, and an error flag that feeds
        /// HazErrors.
        /// </summary>
        private string _locationDatabasesInit;
        private string _locationDatabases;
        private string _locationDatabasesDefault;
        private bool _isErrorLocationDatabases;

        private string _locationCacheInit;
        private string _locationCache;
        private string _locationCacheDefault;
        private bool _isErrorLocationCache;

        private string _locationStudiesInit;
        private string _locationStudies;
        private string _locationStudiesDefault;
        private bool _isErrorLocationStudies = false;

        private string _locationLogsInit;
        private string _locationLogs;
        private string _locationLogsDefault;
        private bool _isErrorLocationLogs = false;

        private string _locationOPTDataInit;
        private string _locationOPTData;
        private string _locationOPTDataDefault;
        private bool _isErrorLocationOPTData = false;
        #endregion

        #region Properties
        /// <summary>
        /// Built from the preferences root with a Misc subkey appended, so a root of A gives
        /// A\Misc. The IsCheck properties read and write their values under this path.
        /// </summary>
        public static string RegMain
        {
            get { return string.Format(@"{0}\Misc", PreferencesVM.RegMain); }
        }

        /// <summary>
        /// A fixed path, not derived from PreferencesVM.RegMain, under which Init reads the six
        /// confirmation switches.
        /// </summary>
        public static string RegCharting
        {
            get { return @"MC\MCCharting"; }
        }

        /// <summary>
        /// True when any of the five location error flags is set. Each flag's setter raises a
        /// notification for this property, so bound views re-query it whenever a flag changes.
        /// </summary>
        public override bool HazErrors
        {
            get { return IsErrorLocationDatabases || IsErrorLocationCache || IsErrorLocationStudies || IsErrorLocationLogs || IsErrorLocationOPTData; }
        }
        public override string Title
        {
            get { return GeneralResource.TitleMisc; }
        }
        /// <summary>
        /// Returns null until the container is initialised. Callers must check IsContainerInit
        /// first, as Init does, because indexing the null result would throw.
        /// </summary>
        private IMCPreferences Preferences
        {
            get
            {
                if (!IsContainerInit)
                    return null;

                return Container.Container.Preferences;
            }
        }
        /// <summary>
        /// Each switch setter stores the value and notifies with no comparison against the old
        /// value, so assigning the same value still raises a change notification.
        /// </summary>
        public bool IsVisualAppearanceDrawing
        {
            get { return _isVisualAppearanceDrawing; }
            set
            {
                _isVisualAppearanceDrawing = value;
                OnPropertyChanged(() => IsVisualAppearanceDrawing);
            }
        }
        public bool IsNotConfirmStudyRemoval
        {
            get { return _isNotConfirmStudyRemoval; }
            set
            {
                _isNotConfirmStudyRemoval = value;
                OnPropertyChanged(() => IsNotConfirmStudyRemoval);
            }
        }
        public bool IsSwitchIndicatorStatus
        {
            get { return _isSwitchIndicatorStatus; }
            set
            {
                _isSwitchIndicatorStatus = value;
                OnPropertyChanged(() => IsSwitchIndicatorStatus);
            }
        }
        public bool IsDelKeyRemoveDrawing
        {
            get { return _isDelKeyRemoveDrawing; }
            set
            {
                _isDelKeyRemoveDrawing = value;
                OnPropertyChanged(() => IsDelKeyRemoveDrawing);
            }
        }
        public bool IsEnableDataSourceMerging
        {
            get { return _isEnableDataSourceMerging; }
            set
            {
                _isEnableDataSourceMerging = value;
                OnPropertyChanged(() => IsEnableDataSourceMerging);
            }
        }
        public bool IsInsertOccursActiveCell
        {
            get { return _isInsertOccursActiveCell; }
            set
            {
                _isInsertOccursActiveCell = value;
                OnPropertyChanged(() => IsInsertOccursActiveCell);
            }
        }
        public bool IsNotDelDrawingsByStudy
        {
            get { return _isNotDelDrawingsByStudy; }
            set
            {
                _isNotDelDrawingsByStudy = value;
                OnPropertyChanged(() => IsNotDelDrawingsByStudy);
            }
        }
        public bool IsReverceBarSpacing
        {
            get { return _isReverceBarSpacing; }
            set
            {
                _isReverceBarSpacing = value;
                OnPropertyChanged(() => IsReverceBarSpacing);
            }
        }

        /// <summary>
        /// Also raises IsLocationsNotDefault, because that property has no field of its own and
        /// compares every location with its default each time it is read.
        /// </summary>
        public string LocationDatabases
        {
            get { return _locationDatabases; }
            set
            {
                _locationDatabases = value;
                OnPropertyChanged(() => LocationDatabases);
                OnPropertyChanged(() => IsLocationsNotDefault);
            }
        }
        public string LocationDatabasesDefault
        {
            get { return _locationDatabasesDefault; }
            set
            {
                _locationDatabasesDefault = value;
                OnPropertyChanged(() => LocationDatabasesDefault);
            }
        }
        /// <summary>
        /// Raises HazErrors as well, since that property is an OR over this flag and the other four
        /// location error flags.
        /// </summary>
        public bool IsErrorLocationDatabases
        {
            get { return _isErrorLocationDatabases; }
            set
            {
                _isErrorLocationDatabases = value;
                OnPropertyChanged(() => IsErrorLocationDatabases);

                OnPropertyChanged(() => HazErrors);
            }
        }

        /// <summary>
        /// As with LocationDatabases, a change here also refreshes IsLocationsNotDefault.
        /// </summary>
        public string LocationCache
        {
            get { return _locationCache; }
            set
            {
                _locationCache = value;
                OnPropertyChanged(() => LocationCache);
                OnPropertyChanged(() => IsLocationsNotDefault);
            }
        }
        public string LocationCacheDefault
        {
            get { return _locationCacheDefault; }
            set
            {
                _locationCacheDefault = value;
                OnPropertyChanged(() => LocationCacheDefault);
            }
        }
        /// <summary>
        /// Like the other error flags, this setter notifies both itself and HazErrors.
        /// </summary>
        public bool IsErrorLocationCache
        {
            get { return _isErrorLocationCache; }
            set
            {
                _isErrorLocationCache = value;
                OnPropertyChanged(() => IsErrorLocationCache);
                OnPropertyChanged(() => HazErrors);
            }
        }

        public string LocationStudies
        {
            get { return _locationStudies; }
            set
            {
                _locationStudies = value;
                OnPropertyChanged(() => LocationStudies);
                OnPropertyChanged(() => IsLocationsNotDefault);
            }
        }
        public string LocationStudiesDefault
        {
            get { return _locationStudiesDefault; }
            set
            {
                _locationStudiesDefault = value;
                OnPropertyChanged(() => LocationStudiesDefault);
            }
        }
        public bool IsErrorLocationStudies
        {
            get { return _isErrorLocationStudies; }
            set
            {
                _isErrorLocationStudies = value;
                OnPropertyChanged(() => IsErrorLocationStudies);

                OnPropertyChanged(() => HazErrors);
            }
        }

        public string LocationLogs
        {
            get { return _locationLogs; }
            set
            {
                _locationLogs = value;
                OnPropertyChanged(() => LocationLogs);
                OnPropertyChanged(() => IsLocationsNotDefault);
            }
        }
        public string LocationLogsDefault
        {
            get { return _locationLogsDefault; }
            set
            {
                _locationLogsDefault = value;
                OnPropertyChanged(() => LocationLogsDefault);
            }
        }
        public bool IsErrorLocationLogs
        {
            get { return _isErrorLocationLogs; }
            set
            {
                _isErrorLocationLogs = value;
                OnPropertyChanged(() => IsErrorLocationLogs);

                OnPropertyChanged(() => HazErrors);
            }
        }

        public string LocationOPTData
        {
            get { return _locationOPTData; }
            set
            {
                _locationOPTData = value;
                OnPropertyChanged(() => LocationOPTData);
                OnPropertyChanged(() => IsLocationsNotDefault);
            }
        }
        public string LocationOPTDataDefault
        {
            get { return _locationOPTDataDefault; }
            set
            {
                _locationOPTDataDefault = value;
                OnPropertyChanged(() => LocationOPTDataDefault);
            }
        }
        public bool IsErrorLocationOPTData
        {
            get { return _isErrorLocationOPTData; }
            set
            {
                _isErrorLocationOPTData = value;
                OnPropertyChanged(() => IsErrorLocationOPTData);

                OnPropertyChanged(() => HazErrors);
            }
        }

        /// <summary>
        /// Checks the locations in order: databases, cache, studies, logs, then OPT data. It
        /// ignores case under the invariant culture and returns true at the first mismatch. A pair
        /// where either side is null is skipped rather than counted as different. For example,
        /// C:\Data against c:\data counts as equal, while C:\Data against D:\Data returns true;
        /// when every pair is equal or has a null, the result is false.
        /// </summary>
        public bool IsLocationsNotDefault
        {
            get
            {
                if (LocationDatabases != null && LocationDatabasesDefault != null)
                {
                    if (!LocationDatabases.Equals(LocationDatabasesDefault, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }

                if (LocationCache != null && LocationCacheDefault != null)
                {
                    if (!LocationCache.Equals(LocationCacheDefault, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }

                if (LocationStudies != null && LocationStudiesDefault != null)
                {
                    if (!LocationStudies.Equals(LocationStudiesDefault, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }

                if (LocationLogs != null && LocationLogsDefault != null)
                {
                    if (!LocationLogs.Equals(LocationLogsDefault, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }

                if (LocationOPTData != null && LocationOPTDataDefault != null)
                {
                    if (!LocationOPTData.Equals(LocationOPTDataDefault, StringComparison.InvariantCultureIgnoreCase))
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Reads the registry on every get, passing 1 both as the starting ref value and as the
        /// fallback. It returns true only when the stored value is exactly 1, so a stored 2 reads
        /// as false. The setter writes 1 or 0 straight away, not on apply, and then notifies.
        /// </summary>
        public bool IsCheckDirectories
        {
            get
            {
                int value = 1;
                // The read may overwrite value through ref; when it leaves value alone, the
                // initial 1 makes the property true.
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckDirectories", ref value, value, false);
                return value == 1;
            }
            set
            {
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckDirectories", value ? 1 : 0, false);
                OnPropertyChanged(() => IsCheckDirectories);
            }
        }
        /// <summary>
        /// Same read and write pattern as IsCheckDirectories, under its own value name below
        /// RegMain.
        /// </summary>
        public bool IsCheckRequireConfirmationFOW
        {
            get
            {
                int value = 1;
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckRequireConfirmationFOW", ref value, value, false);
                return value == 1;
            }
            set
            {
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckRequireConfirmationFOW", value ? 1 : 0, false);
                OnPropertyChanged(() => IsCheckRequireConfirmationFOW);
            }
        }
        /// <summary>
        /// Same registry pattern, so only a stored 1 counts as true.
        /// </summary>
        public bool IsCheckCharting
        {
            get
            {
                int value = 1;
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckCharting", ref value, value, false);
                return value == 1;
            }
            set
            {
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckCharting", value ? 1 : 0, false);
                OnPropertyChanged(() => IsCheckCharting);
            }
        }
        /// <summary>
        /// Same registry pattern under the CheckDrawings value name.
        /// </summary>
        public bool IsCheckDrawings
        {
            get
            {
                int value = 1;
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckDrawings", ref value, value, false);
                return value == 1;
            }
            set
            {
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckDrawings", value ? 1 : 0, false);
                OnPropertyChanged(() => IsCheckDrawings);
            }
        }
        /// <summary>
        /// Same registry pattern under the CheckScannerOptions value name.
        /// </summary>
        public bool IsCheckScannerOptions
        {
            get
            {
                int value = 1;
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckScannerOptions", ref value, value, false);
                return value == 1;
            }
            set
            {
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckScannerOptions", value ? 1 : 0, false);
                OnPropertyChanged(() => IsCheckScannerOptions);
            }
        }

        /// <summary>
        /// These fields start true, unlike the switches declared at the top. Without an initialised
        /// container they stay on; otherwise Init replaces them.
        /// </summary>
        private bool _isChartScrollWheelRolling = true;
        public bool IsChartScrollWheelRolling
        {
            get { return _isChartScrollWheelRolling; }
            set
            {
                _isChartScrollWheelRolling = value;
                OnPropertyChanged(() => IsChartScrollWheelRolling);
            }
        }

        private bool _isConfirmRemoveStudies = true;
        public bool IsConfirmRemoveStudies
        {
            get { return _isConfirmRemoveStudies; }
            set
            {
                _isConfirmRemoveStudies = value;
                OnPropertyChanged(() => IsConfirmRemoveStudies);
            }
        }
        
        private bool _isConfirmSwitchStatusStudies = true;
        public bool IsConfirmSwitchStatusStudies
        {
            get { return _isConfirmSwitchStatusStudies; }
            set
            {
                _isConfirmSwitchStatusStudies = value;
                OnPropertyChanged(() => IsConfirmSwitchStatusStudies);
            }
        }

        private bool _isConfirmRemoveSignals = true;
        public bool IsConfirmRemoveSignals
        {
            get { return _isConfirmRemoveSignals; }
            set
            {
                _isConfirmRemoveSignals = value;
                OnPropertyChanged(() => IsConfirmRemoveSignals);
            }
        }

        private bool _isConfirmRemoveDrawings = true;
        public bool IsConfirmRemoveDrawings
        {
            get { return _isConfirmRemoveDrawings; }
            set
            {
                _isConfirmRemoveDrawings = value;
                OnPropertyChanged(() => IsConfirmRemoveDrawings);
            }
        }
        
        private bool _isConfirmSwitchStatusDrawings = true;
        public bool IsConfirmSwitchStatusDrawings
        {
            get { return _isConfirmSwitchStatusDrawings; }
            set
            {
                _isConfirmSwitchStatusDrawings = value;
                OnPropertyChanged(() => IsConfirmSwitchStatusDrawings);
            }
        }

        private bool _isConfirmRemoveInstruments = true;
        public bool IsConfirmRemoveInstruments
        {
            get { return _isConfirmRemoveInstruments; }
            set
            {
                _isConfirmRemoveInstruments = value;
                OnPropertyChanged(() => IsConfirmRemoveInstruments);
            }
        }
        #endregion

        #region .ctor
        /// <summary>
        /// Builds its own ContainerWrapper and passes true for isContainerRelease, whereas the
        /// other constructor defaults that flag to false.
        /// </summary>
        public MiscVM() : this(new ContainerWrapper(), true) { }

        /// <summary>
        /// The base constructor receives the container first, so IsContainerInit and Preferences
        /// are available when Init runs.
        /// </summary>
        public MiscVM(ContainerWrapper container, bool isContainerRelease = false)
            : base(container, isContainerRelease)
        {
            Init();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Fills the properties in four passes: the directories category, the charting category,
        /// the scanner category, and the charting registry key. The early return keeps the null
        /// Preferences from being indexed.
        /// </summary>
        private void Init()
        {
            if (!IsContainerInit)
                return;

            // Each location goes through its public setter, so notifications fire, and the same
            // value is kept in the matching Init field. The string cast throws if the stored value
            // is not a string, while a null value passes through and IsLocationsNotDefault
            // tolerates it.
            IParams pref = Preferences[PrefCategoryDirectories];
            _locationDatabasesInit = LocationDatabases = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_DATABASES];
            LocationDatabasesDefault = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_DATABASES_DEFAULT];

            _locationCacheInit = LocationCache = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_CACHE];
            LocationCacheDefault = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_CACHE_DEFAULT];

            _locationStudiesInit = LocationStudies = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_STUDIES];
            LocationStudiesDefault = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_STUDIES_DEFAULT];

            _locationLogsInit = LocationLogs = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_LOGS];
            LocationLogsDefault = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_LOGS_DEFAULT];

            _locationOPTDataInit = LocationOPTData = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_OPT_DATA];
            LocationOPTDataDefault = (string)pref[tagBraraVexPreferencesAttribute.MC_PREF_DIRECTORY_OPT_DATA_DEFAULT];

            // The bool casts unbox each stored value. A null or non-bool value throws at that
            // point and stops Init before the scanner and registry reads run.
            pref = Preferences[PrefCategoryCharting];
            IsVisualAppearanceDrawing = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_ImproveVisual];
            IsNotConfirmStudyRemoval = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_NotConfirmStudyRemoving];
            IsSwitchIndicatorStatus = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_WSP_OPEN_ON_START_MODE];
            IsDelKeyRemoveDrawing = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_DeleteDrawingOnly];
            IsEnableDataSourceMerging = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_EnableDataSourceMerging];
            IsNotDelDrawingsByStudy = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_DoNotDeleteDrawingByStudy];
            IsReverceBarSpacing = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_ReverseBarSpacing];
            // The read here replaces the initial true of the scroll-wheel field.
            IsChartScrollWheelRolling = (bool)pref[tagBraraVexPreferencesAttribute.MC_PREF_CHARTING_ScrollWheelRolling];

            // The scanner category is read only for the insert mode. The flag is true only when
            // the mode equals the BEFORE member; any other mode gives false.
            pref = Preferences[PrefCategoryScanner];
            IsInsertOccursActiveCell =
                (tagBraraVexScannerInsertMode)pref[tagBraraVexPreferencesAttribute.MC_PREF_SCANNER_INSERT_MODE] ==
                tagBraraVexScannerInsertMode.MC_PREF_SCANNER_INSERT_MODE_BEFORE;

            // These switches test value != 0, unlike the IsCheck properties, so a stored 2 reads
            // as true here. The fallback of 1 makes a switch true when the read supplies nothing
            // else.
            int value = 1;
            RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveStudies", ref value, value, false);
            IsConfirmRemoveStudies = value != 0;

            // value is reset before each read because the previous call may have changed it
            // through ref, and value also serves as the fallback argument.
            value = 1;
            RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmSwitchStatusStudies", ref value, value, false);
            IsConfirmSwitchStatusStudies = value != 0;

            value = 1;
            RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveSignals", ref value, value, false);
            IsConfirmRemoveSignals = value != 0;

            value = 1;
            RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveDrawings", ref value, value, false);
            IsConfirmRemoveDrawings = value != 0;

            value = 1;
            RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmSwitchStatusDrawings", ref value, value, false);
            IsConfirmSwitchStatusDrawings = value != 0;

            value = 1;
            RegHelpers.ReadRegistryDWORD(RegCharting, "IsConfirmRemoveInstruments", ref value, value, false);
            IsConfirmRemoveInstruments = value != 0;
        }

        public override void RevertSettings()
        {
            
        }
        #endregion

        #region Commands
        /// <summary>
        /// Each get builds a new BaseCommand. Executing it copies every default into its location
        /// through the setters, so each copy notifies. Afterwards IsLocationsNotDefault is false,
        /// because every pair is equal or both sides are null; a null default sets its location to
        /// null.
        /// </summary>
        public ICommand LocationsToDefaultCommand
        {
            get
            {
                return new BaseCommand(
                    () =>
                    {
                        // Each assignment notifies IsLocationsNotDefault, so it is raised five
                        // times; only the last one reflects all five copies.
                        LocationDatabases = LocationDatabasesDefault;
                        LocationCache = LocationCacheDefault;
                        LocationStudies = LocationStudiesDefault;
                        LocationLogs = LocationLogsDefault;
                        LocationOPTData = LocationOPTDataDefault;
                    });
            }
        }

        /// <summary>
        /// The dialog starts from the current path, and the result is assigned only when
        /// GetPathDialog returns true, so cancelling leaves the location unchanged. The command
        /// parameter is converted with as, so a parameter that is not a Window passes null as the
        /// owner.
        /// </summary>
        public ICommand SelectLocationDatabaseCommand
        {
            get
            {
                return new BaseCommand(obj =>
                {
                    // The copy goes into a local because a property cannot be passed by ref. The
                    // setter runs only on success, so notifications fire only then.
                    string path = LocationDatabases;
                    if (VLFileHelper.GetPathDialog(ref path, obj as Window))
                        LocationDatabases = path;
                });
            }
        }
        /// <summary>
        /// Same dialog pattern as SelectLocationDatabaseCommand, applied to the cache location.
        /// </summary>
        public ICommand SelectLocationCacheCommand
        {
            get
            {
                return new BaseCommand(obj =>
                {
                    string path = LocationCache;
                    if (VLFileHelper.GetPathDialog(ref path, obj as Window))
                        LocationCache = path;
                });
            }
        }
        /// <summary>
        /// Same dialog pattern, applied to the studies location.
        /// </summary>
        public ICommand SelectLocationStudiesCommand
        {
            get
            {
                return new BaseCommand(obj =>
                {
                    string path = LocationStudies;
                    if (VLFileHelper.GetPathDialog(ref path, obj as Window))
                        LocationStudies = path;
                });
            }
        }
        /// <summary>
        /// Same dialog pattern, applied to the logs location.
        /// </summary>
        public ICommand SelectLocationLogsCommand
        {
            get
            {
                return new BaseCommand(obj =>
                {
                    string path = LocationLogs;
                    if (VLFileHelper.GetPathDialog(ref path, obj as Window))
                        LocationLogs = path;
                });
            }
        }
        /// <summary>
        /// Same dialog pattern, applied to the OPT data location. A successful pick also refreshes
        /// IsLocationsNotDefault through the setter.
        /// </summary>
        public ICommand SelectLocationOPTDataCommand
        {
            get
            {
                return new BaseCommand(obj =>
                {
                    string path = LocationOPTData;
                    if (VLFileHelper.GetPathDialog(ref path, obj as Window))
                        LocationOPTData = path;
                });
            }
        }
        #endregion
    }
}
