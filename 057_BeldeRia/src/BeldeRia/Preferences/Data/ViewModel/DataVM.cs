/*
 * Builds the Data tab of the preferences dialog. On construction it reads the data group and the
 * chart-scale group from the container's preferences and fills the online-mode sub-model, the
 * currency request timeout, the incomplete-data flag and a sorted data-source list. Two check
 * flags skip the preferences object and read or write registry DWORDs under RegMain on every
 * access. Setters raise change notifications, and dependent properties (HazErrors, the two
 * data-source notes) are notified together with the value they derive from.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using ComAutomationWrappers;
using BeldeRia.Helper;
using BeldeRia.Properties;
using BraraVex;
using ResourcesManaged.ViewModel;
using BrineLia;

namespace BeldeRia.Preferences.Data.ViewModel
{
    public partial class DataVM : TabItemComAuto
    {
        /// <summary>
        /// Bounds of the timeout in seconds, 30 to 120. They reach the view only through
        /// CurrencyRequestTimeoutMin and CurrencyRequestTimeoutMax; the CurrencyRequestTimeout
        /// setter stores whatever it receives.
        /// </summary>
        private readonly int _currencyRequestTimeoutMin = 30;
        private readonly int _currencyRequestTimeoutMax = 120;
        private DataServerModeVM _dsModeVM = new DataServerModeVM();
        private int _currencyRequestTimeout;
        private bool _isErrorCurrencyRequestTimeout;
        private bool _isAllowCalcCCDataIsIncomplete;
        /// <summary>
        /// Index of the data source that was active when Init ran. IsDataSourceNoteRestart compares
        /// the current selection against it.
        /// </summary>
        private int _dataSourceSelectedIndexDefault;
        private int _dataSourceSelectedIndex;

        /// <summary>
        /// Registry key of this tab, the parent preferences key plus "\Data". For a parent key "X"
        /// this gives "X\Data".
        /// </summary>
        public static string RegMain { get { return string.Format("{0}\\Data", BeldeRia.Preferences.ViewModel.PreferencesVM.RegMain); } }


        #region Properties

        public override bool HazErrors
        {
            get { return IsErrorCurrencyRequestTimeout; }
        }

        public override string Title
        {
            get { return GeneralResource.TitleData; }
        }

        /// <summary>
        /// Returns null while the container is not initialised. Init tests IsContainerInit before
        /// using it.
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
        #endregion

        #region public
        /// <summary>
        /// Время таймаута для CurrencyConverter (секунды)
        /// </summary>
        public int CurrencyRequestTimeout
        {
            get { return _currencyRequestTimeout; }
            set
            {
                _currencyRequestTimeout = value;
                OnPropertyChanged(() => CurrencyRequestTimeout);
            }
        }
        /// <summary>
        /// Ошибка в CurrencyRequestTimeout
        /// </summary>
        public bool IsErrorCurrencyRequestTimeout
        {
            get { return _isErrorCurrencyRequestTimeout; }
            set
            {
                _isErrorCurrencyRequestTimeout = value;
                OnPropertyChanged(() => IsErrorCurrencyRequestTimeout);
                // HazErrors is derived from this flag, so bindings on it need the notification
                // too.
                OnPropertyChanged(() => HazErrors);
            }
        }
        //Границы используемого интревала CurrencyRequestTimeout
        public int CurrencyRequestTimeoutMin
        {
            get { return _currencyRequestTimeoutMin; }
        }
        public int CurrencyRequestTimeoutMax
        {
            get { return _currencyRequestTimeoutMax; }
        }
        /// <summary>
        /// Флаг - разрешить строить Close, если данные неполны
        /// </summary>
        public bool IsAllowCalcCCDataIsIncomplete
        {
            get { return _isAllowCalcCCDataIsIncomplete; }
            set
            {
                _isAllowCalcCCDataIsIncomplete = value;
                OnPropertyChanged(() => IsAllowCalcCCDataIsIncomplete);
            }
        }
        /// <summary>
        /// Лист Data Source
        /// </summary>
        public ObservableCollection<string> DataSource { get; private set; }
        public int DataSourceSelectedIndex
        {
            get { return _dataSourceSelectedIndex; }
            set
            {
                _dataSourceSelectedIndex = value;
                OnPropertyChanged(() => DataSourceSelectedIndex);
                // Both note flags are computed from the selected index, so they are re-announced
                // whenever it changes.
                OnPropertyChanged(() => IsDataSourceNoteRestart);
                OnPropertyChanged(() => IsDataSourceNoteOffline);
            }
        }
        /// <summary>
        /// Для уведомления - при DataSource &lt;&gt; default при необходиности рестарта
        /// </summary>
        public bool IsDataSourceNoteRestart
        {
            // True when the selection differs from the source active at load. If the active source
            // was not found in the list, the default index is -1 and any real selection counts as
            // a change.
            get { return !(_dataSourceSelectedIndex == _dataSourceSelectedIndexDefault); }
        }
        /// <summary>
        /// Для уведомления - DataSource &lt;&gt; offline
        /// </summary>
        public bool IsDataSourceNoteOffline
        {
            // Index 0 is the first list entry. When a "default" entry exists, Init places it
            // there.
            get { return !(_dataSourceSelectedIndex == 0); }
        }
        /// <summary>
        /// Модель для контролов (ResourcesManaged) Data Server mode
        /// </summary>
        public DataServerModeVM DSModeVM
        {
            get { return _dsModeVM; }
        }
        /// <summary>
        /// Вкл/Выкл - отправка Data Server Mode подтверждения при отсоединении от провайдера
        /// </summary>
        public bool IsCheckDataServerMode
        {
            get
            {
                // ret starts at 1, so if the read does not assign it, the flag reads as enabled.
                // Nothing is cached; each get reads the registry again.
                var ret = 1;
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckDataServerMode", ref ret);
                return ret == 1;
            }
            set
            {
                // Writes to the registry at once rather than waiting for a save step.
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckDataServerMode", value ? 1 : 0);
                OnPropertyChanged(() => IsCheckDataServerMode);
            }
        }

        public bool IsCheckCurrencyConversion {
            get {
                var ret = 1;
                RegHelpers.ReadRegistryDWORD(RegMain, "CheckCurrencyConversion", ref ret);
                return ret == 1;
            }
            set {
                RegHelpers.SaveRegistryDWORD(RegMain, "CheckCurrencyConversion", value ? 1 : 0);
                OnPropertyChanged(() => IsCheckCurrencyConversion);
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates its own wrapper and passes true for isContainerRelease, whereas the other
        /// overload defaults to false.
        /// </summary>
        public DataVM()
            : this(new ContainerWrapper(), true)
        { }
        public DataVM(ContainerWrapper container, bool isContainerRelease = false)
            : base(container, isContainerRelease)
        {
            // A one-entry placeholder list, so the view has something to bind to if Init returns
            // early.
            DataSource = new ObservableCollection<string> { GeneralResource.Default };
            Init();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Инициализация
        /// </summary>
        private void Init()
        {
            if (!IsContainerInit)
                return;
            // Each group is indexed by attribute and returns untyped values, which are cast to the
            // expected types below.
            var prms = Preferences[tagBraraVexPreferencesGroup.MC_PREF_GROUP_DATA];
            InitMode((tagBraraVexOnlineMode)prms[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_MODE]);
            DSModeVM.IsSave_RT_Minutes = (bool)prms[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SAVE_RT_MINUTES_FROM_TICKS];
            DSModeVM.IsShowDlg = (bool)prms[tagBraraVexPreferencesAttribute.MC_PREF_ONLINE_SHOW_DLG];
            prms = Preferences[tagBraraVexPreferencesGroup.MC_PREF_GROUP_DATA_CHARTSCALE];
            CurrencyRequestTimeout = (int)prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_REQUEST_TIMEOUT];
            IsAllowCalcCCDataIsIncomplete = (bool)prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_ALLOW_CALC];
            //Data Source и его текущий выбор
            var dataSource = new ObservableCollection<string>();
            // Sorts the names, then moves any case-insensitive "default" to the front. For
            // example, Zeta, Alpha, default sorts to Alpha, default, Zeta. Alpha is added, default
            // is inserted at 0 and Zeta is added, giving default, Alpha, Zeta.
            BrineLia.LinqExtention.ForEach(((string[])prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_DATASOURCE_LIST]).OrderBy(d => d), item =>
                        {
                            if (item.Equals("default", StringComparison.InvariantCultureIgnoreCase))
                                dataSource.Insert(0, item);
                            else
                                dataSource.Add(item);
                        });
            // IndexOf uses exact, case-sensitive matching. A miss yields -1 for both the selection
            // and the remembered default. Assigning through the property raises the note
            // notifications.
            DataSourceSelectedIndex = _dataSourceSelectedIndexDefault = dataSource.IndexOf((string)prms[tagBraraVexPreferencesAttribute.MC_PREF_CC_ACTIVE_DATASOURCE]);
            // DataSource has a plain private setter, so the explicit notification below is what
            // tells the view the list was replaced.
            DataSource = dataSource;
            
            OnPropertyChanged(() => DataSource);
        }

        private void InitMode(tagBraraVexOnlineMode dsMode)
        {
            // Offline gives IsOnline false and IsDemand true. Online gives IsOnline true and
            // IsDemand false. Any other mode sets both to true.
            DSModeVM.IsOnline = !(dsMode == tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_Offline);
            DSModeVM.IsDemand = !(dsMode == tagBraraVexOnlineMode.MC_PREF_ONLINE_MODE_Online);
        }
        #endregion

        #region ITabItem
        /// <summary>
        /// Intentionally empty: no settings are restored on revert.
        /// </summary>
        public override void RevertSettings()
        { }
        #endregion
    }
}
