/*
 * Connects the auto-trading settings tab's AutoTradingSettingsVM to COM broker-settings and
 * dynamic-trading objects and to registry values. The constructor builds the view model and loads
 * the section checkbox flags and the reject ceiling from the registry. Initialize must then
 * receive the COM objects, copy their values into the view model, and last hand the plugin list to
 * the view model. SaveSettings writes the view model back to the same objects and keys, turning
 * booleans into 1/0, seconds into milliseconds and clock times into seconds since midnight. The
 * view model calls back here through three delegates, and Dispose releases every COM reference
 * held.
 */
using System;
using System.Linq;

using ComAutomationWrappers;
using ResourcesManaged.ViewModel;
using BeldeRia.Helper;

using BrineLia;
using BugSlayerClientNET;

namespace BeldeRia.AutoTrading.ViewModel
{
    /// <summary>
    /// A tab item whose state lives in two places. The registry holds the per-section check flags
    /// and the reject ceiling. The COM objects passed to Initialize hold the trading options
    /// themselves.
    /// </summary>
    public class AutoTradingSettingsAdapterVM : TabItemComAuto
    {
        #region public const
        /// <summary>
        /// Registry subkey for the section check flags, nested under the strategy-properties
        /// dialog's key. preInit reads these flags from it and SaveSettings writes them back.
        /// </summary>
        public static string RegMain
        {
            get { return string.Format("{0}\\AutoTrading", StrategyPropertiesDlgVM.RegMain); }
        }
        #endregion

        #region private const
        /// <summary>
        /// Key that holds the GlobalMessenger ShowAlerts value and the AT_MaxRejectsLimit ceiling.
        /// Initialize can also write that ceiling back here.
        /// </summary>
        private const string RegTraderServer = "TraderServer";
        private const string RegMCCharting = "MC\\MCCharting";
        #endregion

        #region private fields
        private AutoTradingSettingsVM _viewModel;

        /// <summary>
        /// Cache for the BrokerHandler property. It is filled from _brokerSettings on first
        /// successful access and released separately in Dispose.
        /// </summary>
        private torlelio.interop.IMCBrokerHandler _brokerHandler = null;
        #endregion

        #region override properties
        /// <summary>
        /// This tab never reports validation errors to its container.
        /// </summary>
        public override bool HazErrors
        {
            get { return false; }
        }

        public override string Title
        {
            get { return BeldeRia.Properties.GeneralResource.TitleAT; }
        }
        #endregion

        #region public properties

        public AutoTradingSettingsVM ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                OnPropertyChanged(() => ViewModel);
            }
        }
        #endregion

        #region private properties
        private torlelio.interop.IBrokerSettings _brokerSettings { get; set; }
        private torlelio.interop.IAutoTradingProperty _autoTradingProperty { get; set; }
        /// <summary>
        /// Lazily casts the broker settings to the handler interface and caches the result. It
        /// stays null before Initialize, and also when the settings object does not implement the
        /// interface, because the "as" cast yields null. In that case every access retries the
        /// cast.
        /// </summary>
        private torlelio.interop.IMCBrokerHandler BrokerHandler
        {
            get
            {
                if (_brokerHandler == null && _brokerSettings != null)
                    _brokerHandler = _brokerSettings as torlelio.interop.IMCBrokerHandler;
                return _brokerHandler;
            }
        }
        private torlelio.interop.IDynamicTradingOptions _dynTrOptions { get; set; }
        private torlelio.interop.IDynamicTradingActions _dynTrActions { get; set; }
        #endregion

        #region constructor
        /// <summary>
        /// Parameterless form: no container, with isContainerRelease set to true.
        /// </summary>
        public AutoTradingSettingsAdapterVM()
            : this(null, true) { }

        public AutoTradingSettingsAdapterVM(ContainerWrapper container, bool isContainerRelease = false)
            : base(container, isContainerRelease)
        {
            preInit();
        }


        /// <summary>
        /// операции выполняемые только для первичной инициализации TabItemAdapterType
        /// </summary>
        private void preInit()
        {
            // The three delegates let the view model probe a plugin, open the broker dialog and
            // open the optimization dialog without holding the COM objects itself.
            _viewModel = new AutoTradingSettingsVM(
                bName => GetIsBrokerPluginsSettingsEnabled(bName),
                handle => ShowBrokerSettings(handle),
                handle => ShowOptSettings(handle)
                );

            String reg_Value = string.Empty;
            bool reg_Bool = false;

            // A failed parse leaves reg_Bool false, so any value other than a case-insensitive
            // "true" hides alerts.
            RegHelpers.ReadRegistryString(string.Format("{0}\\GlobalMessenger", RegTraderServer), "ShowAlerts", ref reg_Value, "False");
            bool.TryParse(reg_Value, out reg_Bool);
            _viewModel.IsShowAlerts = reg_Bool;

            // The view-model ceiling is changed only if the stored text parses as an unsigned
            // integer, and it is clamped to 99999. For example, "150000" becomes 99999, while
            // "abc" leaves the view model's own default in place.
            uint MAX_REJECTS = 100;
            RegHelpers.ReadRegistryString(RegTraderServer, "AT_MaxRejectsLimit", ref reg_Value, "100");
            if (UInt32.TryParse(reg_Value, out MAX_REJECTS))
            {
                if (MAX_REJECTS > 99999)
                    MAX_REJECTS = 99999;
                _viewModel.RejectMaxCount = MAX_REJECTS;
            }

            // Each check flag is true only when its DWORD equals exactly 1. A stored 2 reads as
            // false. reg_int is reset to 1 before each read so a value from the previous key
            // cannot carry over.
            int reg_int = 1;

            RegHelpers.ReadRegistryDWORD(RegMain, "CheckAutoOrderExecution", ref reg_int, 1);
            _viewModel.IsCheckAutoOrderExecution = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckSelfAdaptiveTrading", ref reg_int, 1);
            _viewModel.IsCheckSelfAdaptiveTrading = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckUnfilledStrategy", ref reg_int, 1);
            _viewModel.IsCheckUnfilledStrategy = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckPartialStrategy", ref reg_int, 1);
            _viewModel.IsCheckPartialStrategy = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckRecalcOnBroker", ref reg_int, 1);
            _viewModel.IsCheckRecalcOnBroker = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckGetRealTimeData", ref reg_int, 1);
            _viewModel.IsCheckGetRealTimeData = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckModeSelection", ref reg_int, 1);
            _viewModel.IsCheckModeSelection = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckAssingInitialMarket", ref reg_int, 1);
            _viewModel.IsCheckAssingInitialMarket = reg_int == 1 ? true : false;

            reg_int = 1;
            RegHelpers.ReadRegistryDWORD(RegMain, "CheckSelectBrokerPlugin", ref reg_int, 1);
            _viewModel.IsCheckSelectBrokerPlugin = reg_int == 1 ? true : false;
        }
        #endregion

        /// <summary>
        /// Precondition: brokerSettings must be non-null, because it is used without a check. The
        /// ref parameters are only read. After this call, SaveSettings, ShowBrokerSettings and the
        /// plugin probe all act on the objects stored here.
        /// </summary>
        public void Initialize(ref torlelio.interop.IBrokerSettings brokerSettings, ref torlelio.interop.IAutoTradingProperty autoTradingProperty, torlelio.interop.IDynamicTradingOptions dynTrOptions, torlelio.interop.IDynamicTradingActions dynTrActions, bool isFromPortfolioSettings)
        {
            _autoTradingProperty = autoTradingProperty;
            _brokerSettings = brokerSettings;

            _dynTrOptions = dynTrOptions;
            _dynTrActions = dynTrActions;

            int reg_int = 0;
            string reg_string = string.Empty;

            _brokerSettings.get_ConfirmWndShow(out reg_int);
            _viewModel.IsConfirm = reg_int > 0;

            _brokerSettings.get_StatusWndShow(out reg_int);
            _viewModel.IsReport = reg_int > 0;

            _brokerSettings.get_OptimizeSendOrdersMode(ref reg_int);
            _viewModel.IsOptMode = reg_int > 0;

            _brokerSettings.get_CancelMarketOrders(ref reg_int);
            _viewModel.IsCancelMarket = reg_int > 0;

            uint reg_int_2 = 0;
            _brokerSettings.get_CancelMarketTimeOut(ref reg_int_2);
            // The stored timeout is in milliseconds and is shown in whole seconds. For example,
            // 30000 becomes 30 and 2500 becomes 2. When cancelling was off, the box shows 40
            // seconds instead. SaveSettings multiplies by 1000 again.
            _viewModel.CancelMarketSeconds = _viewModel.IsCancelMarket ? reg_int_2 / 1000 : 40;
            _viewModel.IsCancelMarket = true; // the value of this setting is fixed for good

            // Audio values are read, and in SaveSettings written, only when audio is enabled, so
            // with audio disabled the broker's sound settings are left untouched.
            if (_viewModel.IsEnableAudio)
            {
                _brokerSettings.get_PlaySound(out reg_int);
                _viewModel.IsPlayAudio = reg_int > 0;

                _brokerSettings.get_SoundFilePath(out reg_string);
                _viewModel.AudioPath = reg_string;

                _brokerSettings.get_RepeatSound(out reg_int);
                _viewModel.IsRepeat = reg_int > 0;
            }
            _brokerSettings.get_StopAT_If_not_Wait(ref reg_int);
            _viewModel.IsCantWaitStop = reg_int > 0;

            // reg_int_2 is unsigned, so this test catches only zero, which falls back to the
            // ceiling. A limit above the ceiling raises the ceiling and persists it for the next
            // preInit. For example, with a ceiling of 100 and a broker value of 250, both become
            // 250 and "250" is saved.
            _brokerSettings.get_ATRejectLimit(ref reg_int_2);
            if (reg_int_2 <= 0)
                _viewModel.RejectCount = _viewModel.RejectMaxCount;
            else
            {
                if (reg_int_2 > _viewModel.RejectMaxCount)
                {
                    _viewModel.RejectMaxCount = reg_int_2;
                    RegHelpers.SaveRegistryString(RegTraderServer, "AT_MaxRejectsLimit", _viewModel.RejectMaxCount.ToString());
                }
                _viewModel.RejectCount = reg_int_2;
            }

            // The three emulation values are used directly as selection indexes and are cast back
            // to uint on save.
            _brokerSettings.get_Emulate_Stop(ref reg_int_2);
            _viewModel.StopOrdersSelected = (int)reg_int_2;

            _brokerSettings.get_Emulate_Stop_Limit(ref reg_int_2);
            _viewModel.StopLimitOrdersSelected = (int)reg_int_2;

            _brokerSettings.get_Emulate_Limit(ref reg_int_2);
            _viewModel.LimitOrdersSelected = (int)reg_int_2;

            _brokerSettings.get_ConvertLimitEntryToMarket(out reg_int);
            _viewModel.IsConvertUnexecEntryOrders = reg_int > 0;

            _brokerSettings.get_ConvertEntryInterval(out reg_int);
            _viewModel.ConvertUnexecEntryOrdersSeconds = reg_int;

            _brokerSettings.get_ConvertLimitExitToMarket(ref reg_int);
            _viewModel.IsConvertUnexecExitOrders = reg_int > 0;

            _brokerSettings.get_ConvertExitInterval(out reg_int);
            _viewModel.ConvertUnexecExitOrdersSeconds = reg_int;

            _brokerSettings.get_ConvertPartFillEntryToMarket(out reg_int);
            _viewModel.IsConvertPartialEntryOrders = reg_int > 0;

            _brokerSettings.get_ConvertPartFillEntryInterval(out reg_int);
            _viewModel.ConvertPartialEntryOrdersSeconds = reg_int;

            _brokerSettings.get_ConvertPartFillExitToMarket(ref reg_int);
            _viewModel.IsConvertPartialExitOrders = reg_int > 0;

            _brokerSettings.get_ConvertPartFillExitInterval(out reg_int);
            _viewModel.ConvertPartialExitOrdersSeconds = reg_int;

            _brokerSettings.get_RecalcOnMPChangeEvent(out reg_int);
            _viewModel.IsRecalcMarketPosChange = reg_int > 0;

            _brokerSettings.get_RecalcOnOrderFillEvent(out reg_int);
            _viewModel.IsRecalcOrderFilled = reg_int > 0;

            _brokerSettings.get_RecalcOnOrderRejectEvent(out reg_int);
            _viewModel.IsRecalcOrderRejected = reg_int > 0;

            _brokerSettings.get_IsRealTimeFromBroker(out reg_int);
            bool isRealTimeDataBroker = reg_int > 0;

            _brokerSettings.get_SyncMode(out reg_int);
            _viewModel.IsModeSelectionConfirmationSynck = reg_int > 0;

            // Exactly one of the five flags becomes true for a known mode, or none for any other
            // value. SaveSettings tests them in this same order and falls back to ShowDlg when
            // none is set.
            torlelio.interop.EMarketPosSyncDlgShowMode mcMarketPosSyncDlgMode = _brokerSettings.get_MarketPosSyncDlgMode();
            _viewModel.IsShowAssingInitialMarket = mcMarketPosSyncDlgMode == torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlg;
            _viewModel.IsShowAssingInitialMarketAlways = mcMarketPosSyncDlgMode == torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlgAlways;
            _viewModel.IsAssignInitialMarketFlat = mcMarketPosSyncDlgMode == torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_UseFlat;
            _viewModel.IsAssignInitialMarketSameAsChart = mcMarketPosSyncDlgMode == torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_UseChartMP;
            _viewModel.IsAssignInitialMarketActual = mcMarketPosSyncDlgMode == torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_GetBrokerMP;

            // The current system name and the list of systems go to the view model's Initialize at
            // the end. A list that is not a string array reaches it as null, because of the "as"
            // cast.
            _brokerSettings.get_SystemName(out reg_string);

            object sysList = null;
            _brokerSettings.GetSystemsList(out sysList);

            // Dynamic-trading values are loaded only when both the options and the actions objects
            // exist. Otherwise the section is hidden. SaveSettings, however, checks only the
            // options object.
            if (_dynTrOptions != null && _dynTrActions != null)
            {
                _viewModel.EnableDT = _dynTrOptions.DTEnable > 0 && _dynTrOptions.Authorized > 0;
                var enType = _dynTrOptions.OptimizationTimeType;
                _viewModel.IsManualStart = enType == torlelio.interop.EnumOptimizationTimeType.eOptTime_Manualy;
                _viewModel.IsCheckOneTime = enType == torlelio.interop.EnumOptimizationTimeType.eOptTime_Once;
                // Every type other than manual and once counts as recurring.
                _viewModel.IsRecurring = enType != torlelio.interop.EnumOptimizationTimeType.eOptTime_Manualy && enType != torlelio.interop.EnumOptimizationTimeType.eOptTime_Once;
                _viewModel.IsCheckMinutes = enType == torlelio.interop.EnumOptimizationTimeType.eOptTime_Minutes;
                _viewModel.IsCheckHours = enType == torlelio.interop.EnumOptimizationTimeType.eOptTime_Hours;
                _viewModel.IsCheckDaily = enType == torlelio.interop.EnumOptimizationTimeType.eOptTime_Daily;
                _viewModel.IsCheckSessionly = enType == torlelio.interop.EnumOptimizationTimeType.eOptTime_Sessionly;

                // OptimizationTime is a count of seconds since midnight, added to a fixed date so
                // that only the clock part matters. For example, 34200 shows as 09:30:00, and
                // SaveSettings rebuilds 9*3600+30*60+0 = 34200. Sessionly and manual types set no
                // start time.
                var d3 = new DateTime(2000, 1, 1, 0, 0, 0);
                switch (enType)
                {
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Once:
                        _viewModel.StartTime = d3.AddSeconds(_dynTrOptions.OptimizationTime);
                        break;
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Minutes:
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Hours:
                        _viewModel.CountRecur = _dynTrOptions.EveryXMinuteAfter;
                        _viewModel.StartTime = d3.AddSeconds(_dynTrOptions.OptimizationTime);
                        break;
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Daily:
                        _viewModel.CountRecur = _dynTrOptions.OptimizeEveryXUnits;
                        _viewModel.StartTime = d3.AddSeconds(_dynTrOptions.OptimizationTime);
                        break;
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Sessionly:
                        _viewModel.CountRecur= _dynTrOptions.OptimizeEveryXUnits;
                        _viewModel.StopOptimizeOnSessionStart = _dynTrOptions.StopOptimizeOnSessionStart > 0;
                        break;
                }

                _viewModel.AskUserToApply = _dynTrOptions.ConfirmInputsApply > 0;
                // The mapping is inverted: ApplyAuto 0 means true here, and SaveSettings writes 0
                // back when the flag is true.
                _viewModel.ApplyInputsIfBetter = _dynTrOptions.ApplyAuto == 0;
                _viewModel.CheckPercentCriteria = (decimal)_dynTrOptions.ApplyAutoCheckCriteria;
                _viewModel.SaveResults = _dynTrOptions.SaveOptimizationResults > 0;
                _viewModel.MaxCPUUse = (uint)_dynTrOptions.MaxCores;
                // The view model holds the complement of the cores used. For example, MaxCores 8
                // and UseCores 6 give 2, and SaveSettings restores 8 - 2 = 6.
                _viewModel.CurrentCPUUse = _viewModel.MaxCPUUse - (uint)_dynTrOptions.UseCores;
                _viewModel.MaxXHours = _dynTrOptions.MaxOptimizationTimeHours;
                _viewModel.ApplyInputsIfStop = _dynTrOptions.ApplyInputsIfMaxTime > 0;
                // Any failure to create the reports folder is swallowed, and the path is shown
                // whether or not the folder now exists.
                try
                {
                    System.IO.Directory.CreateDirectory(_dynTrOptions.ReportsPath);
                }
                catch (Exception)
                {
                }
                _viewModel.ReportPath = _dynTrOptions.ReportsPath;
                _viewModel.ManyTimesGlobalOption = _dynTrOptions.ManyTimesOptimizationEnable > 0;
            }
            else
            {
                _viewModel.IsDTVisible = false;
            }

            // Must run last, after all fields above are set. The authorization flag needs only the
            // options object, unlike the dynamic-trading block above.
            _viewModel.Initialize(sysList as string[], reg_string, isFromPortfolioSettings, isRealTimeDataBroker, _dynTrOptions != null && _dynTrOptions.Authorized > 0);
        }

        /// <summary>
        /// Used as the view model's probe callback. As a side effect, it writes the plugin name
        /// into the broker settings. The results of both plugin queries are ignored, so the answer
        /// is false only when a call throws, and true even when no handler is available.
        /// </summary>
        private bool GetIsBrokerPluginsSettingsEnabled(string brokerPluginName)
        {
            try
            {
                if (BrokerHandler != null)
                {
                    _brokerSettings.put_SystemName(brokerPluginName);
                    BrokerHandler.IsPluginHaveProperties();

                    if (_autoTradingProperty != null)
                        _autoTradingProperty.IsPluginHaveSettings();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The window handle is not used. Broker values are written only after Initialize has
        /// supplied settings. The registry check flags are saved in every case.
        /// </summary>
        public override void SaveSettings(IntPtr hwnd)
        {
            if (_brokerSettings != null)
            {
                _brokerSettings.put_ConfirmWndShow(_viewModel.IsConfirm ? 1 : 0);
                _brokerSettings.put_StatusWndShow(_viewModel.IsReport ? 1 : 0);

                _brokerSettings.put_OptimizeSendOrdersMode(_viewModel.IsOptMode ? 1 : 0);

                _brokerSettings.put_CancelMarketOrders(_viewModel.IsCancelMarket ? 1 : 0);
                _brokerSettings.put_CancelMarketTimeOut(_viewModel.CancelMarketSeconds * 1000);

                if (_viewModel.IsEnableAudio)
                {
                    _brokerSettings.put_PlaySound(_viewModel.IsPlayAudio ? 1 : 0);
                    _brokerSettings.put_SoundFilePath(_viewModel.AudioPath);
                    _brokerSettings.put_RepeatSound(_viewModel.IsRepeat ? 1 : 0);
                }

                _brokerSettings.put_StopAT_If_not_Wait(_viewModel.IsCantWaitStop ? 1 : 0);
                _brokerSettings.put_ATRejectLimit(_viewModel.RejectCount);

                _brokerSettings.put_Emulate_Stop((uint)_viewModel.StopOrdersSelected);
                _brokerSettings.put_Emulate_Stop_Limit((uint)_viewModel.StopLimitOrdersSelected);
                _brokerSettings.put_Emulate_Limit((uint)_viewModel.LimitOrdersSelected);

                _brokerSettings.put_ConvertLimitEntryToMarket(_viewModel.IsConvertUnexecEntryOrders ? 1 : 0);
                _brokerSettings.put_ConvertEntryInterval(_viewModel.ConvertUnexecEntryOrdersSeconds);
                _brokerSettings.put_ConvertLimitExitToMarket(_viewModel.IsConvertUnexecExitOrders ? 1 : 0);
                _brokerSettings.put_ConvertExitInterval(_viewModel.ConvertUnexecExitOrdersSeconds);

                _brokerSettings.put_ConvertPartFillEntryToMarket(_viewModel.IsConvertPartialEntryOrders ? 1 : 0);
                _brokerSettings.put_ConvertPartFillEntryInterval(_viewModel.ConvertPartialEntryOrdersSeconds);
                _brokerSettings.put_ConvertPartFillExitToMarket(_viewModel.IsConvertPartialExitOrders ? 1 : 0);
                _brokerSettings.put_ConvertPartFillExitInterval(_viewModel.ConvertPartialExitOrdersSeconds);

                _brokerSettings.put_RecalcOnMPChangeEvent(_viewModel.IsRecalcMarketPosChange ? 1 : 0);
                _brokerSettings.put_RecalcOnOrderFillEvent(_viewModel.IsRecalcOrderFilled ? 1 : 0);
                _brokerSettings.put_RecalcOnOrderRejectEvent(_viewModel.IsRecalcOrderRejected ? 1 : 0);

                _brokerSettings.put_IsRealTimeFromBroker(_viewModel.IsRealTimeDataBroker ? 1 : 0);
                _brokerSettings.put_SyncMode(_viewModel.IsModeSelectionConfirmationSynck ? 1 : 0);

                torlelio.interop.EMarketPosSyncDlgShowMode mcMarketPosSyncDlgMode = torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlg;
                if (_viewModel.IsShowAssingInitialMarket)
                    mcMarketPosSyncDlgMode = torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlg;
                else if (_viewModel.IsShowAssingInitialMarketAlways)
                    mcMarketPosSyncDlgMode = torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlgAlways;
                else if (_viewModel.IsAssignInitialMarketFlat)
                    mcMarketPosSyncDlgMode = torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_UseFlat;
                else if (_viewModel.IsAssignInitialMarketSameAsChart)
                    mcMarketPosSyncDlgMode = torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_UseChartMP;
                else if (_viewModel.IsAssignInitialMarketActual)
                    mcMarketPosSyncDlgMode = torlelio.interop.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_GetBrokerMP;
                _brokerSettings.put_MarketPosSyncDlgMode(mcMarketPosSyncDlgMode);

                // BrokerPluginsSelected must be a valid index into BrokerPlugins, or ElementAt
                // throws.
                if (_viewModel.IsBrokerPluginsEnabled)
                    _brokerSettings.put_SystemName(_viewModel.BrokerPlugins.ElementAt(_viewModel.BrokerPluginsSelected));
            }

            if (_dynTrOptions != null)
            {
                _dynTrOptions.DTEnable = _viewModel.EnableDT ? 1 : 0;
                // The first set flag wins in this order. When none of them is set, the type
                // becomes Minutes without consulting IsCheckMinutes.
                if(_viewModel.IsManualStart)
                    _dynTrOptions.OptimizationTimeType = torlelio.interop.EnumOptimizationTimeType.eOptTime_Manualy;
                else if (_viewModel.IsCheckOneTime)
                    _dynTrOptions.OptimizationTimeType = torlelio.interop.EnumOptimizationTimeType.eOptTime_Once;
                else if (_viewModel.IsCheckHours)
                    _dynTrOptions.OptimizationTimeType = torlelio.interop.EnumOptimizationTimeType.eOptTime_Hours;
                else if (_viewModel.IsCheckDaily)
                    _dynTrOptions.OptimizationTimeType = torlelio.interop.EnumOptimizationTimeType.eOptTime_Daily;
                else if (_viewModel.IsCheckSessionly)
                    _dynTrOptions.OptimizationTimeType = torlelio.interop.EnumOptimizationTimeType.eOptTime_Sessionly;
                else
                    _dynTrOptions.OptimizationTimeType = torlelio.interop.EnumOptimizationTimeType.eOptTime_Minutes;

                // The branch follows the type just assigned, so only the fields that the chosen
                // schedule uses are written. Manual writes none of them.
                switch (_dynTrOptions.OptimizationTimeType)
                {
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Once:
                        _dynTrOptions.OptimizationTime = _viewModel.StartTime.Hour * 60 * 60 + _viewModel.StartTime.Minute * 60 + _viewModel.StartTime.Second;
                        break;
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Minutes:
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Hours:
                        _dynTrOptions.OptimizationTime = _viewModel.StartTime.Hour * 60 * 60 + _viewModel.StartTime.Minute * 60 + _viewModel.StartTime.Second;
                        _dynTrOptions.EveryXMinuteAfter = _viewModel.CountRecur;
                        break;
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Daily:
                        _dynTrOptions.OptimizationTime = _viewModel.StartTime.Hour * 60 * 60 + _viewModel.StartTime.Minute * 60 + _viewModel.StartTime.Second;
                        _dynTrOptions.OptimizeEveryXUnits = _viewModel.CountRecur;
                        break;
                    case torlelio.interop.EnumOptimizationTimeType.eOptTime_Sessionly:
                        _dynTrOptions.StopOptimizeOnSessionStart = _viewModel.StopOptimizeOnSessionStart ? 1 : 0;
                        _dynTrOptions.OptimizeEveryXUnits = _viewModel.CountRecur;
                        break;
                }
                _dynTrOptions.ConfirmInputsApply = _viewModel.AskUserToApply ? 1 : 0;
                _dynTrOptions.ApplyAuto = _viewModel.ApplyInputsIfBetter ? 0 : 1;
                _dynTrOptions.ApplyAutoCheckCriteria = (double)_viewModel.CheckPercentCriteria;
                _dynTrOptions.SaveOptimizationResults = _viewModel.SaveResults ? 1 : 0;
                // This reverses the complement taken in Initialize. The subtraction is unsigned,
                // cast to int.
                _dynTrOptions.UseCores = (int)(_viewModel.MaxCPUUse - _viewModel.CurrentCPUUse);
                _dynTrOptions.MaxOptimizationTimeHours = _viewModel.MaxXHours;
                _dynTrOptions.ApplyInputsIfMaxTime = _viewModel.ApplyInputsIfStop ? 1 : 0;
                // The path is stored only if the folder exists after the create attempt, so an
                // invalid path keeps the previous ReportsPath. Exceptions are swallowed.
                try
                {
                    System.IO.Directory.CreateDirectory(_viewModel.ReportPath);
                    if (System.IO.Directory.Exists(_viewModel.ReportPath))
                        _dynTrOptions.ReportsPath = _viewModel.ReportPath;
                }
                catch (Exception)
                {
                }
            }

            RegHelpers.SaveRegistryDWORD(RegMain, "CheckAutoOrderExecution", _viewModel.IsCheckAutoOrderExecution ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckSelfAdaptiveTrading", _viewModel.IsCheckSelfAdaptiveTrading ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckUnfilledStrategy", _viewModel.IsCheckUnfilledStrategy ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckPartialStrategy", _viewModel.IsCheckPartialStrategy ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckRecalcOnBroker", _viewModel.IsCheckRecalcOnBroker ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckGetRealTimeData", _viewModel.IsCheckGetRealTimeData ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckModeSelection", _viewModel.IsCheckModeSelection ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckAssingInitialMarket", _viewModel.IsCheckAssingInitialMarket ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckSelectBrokerPlugin", _viewModel.IsCheckSelectBrokerPlugin ? 1 : 0);
        }

        public override void RevertSettings()
        {
        }

        /// <summary>
        /// The selected plugin name is written first so that the dialog opens for that plugin.
        /// Nothing happens until Initialize has provided a handler. The handle goes through int to
        /// uint for the COM call.
        /// </summary>
        public void ShowBrokerSettings(IntPtr hwnd)
        {
            if (BrokerHandler != null && ViewModel != null)
            {
                _brokerSettings.put_SystemName(_viewModel.BrokerPlugins.ElementAt(_viewModel.BrokerPluginsSelected));

                var cmdid = IDSGeneratorNet.nextCmdID();
                BrokerHandler.ShowTraderProperty(cmdid, (uint)(int)hwnd);
            }
        }

        /// <summary>
        /// Opens the optimization-settings dialog only when an actions object was supplied to
        /// Initialize.
        /// </summary>
        public void ShowOptSettings(IntPtr hwnd)
        {
            if(_dynTrActions != null && ViewModel != null)
            {
                _dynTrActions.DoCallOptimizationSettings((uint)(int)hwnd);
            }
        }

        /// <summary>
        /// Each COM reference is released and nulled. After this, BrokerHandler returns null,
        /// because _brokerSettings is null too.
        /// </summary>
        public override void Dispose()
        {
            COMUtils.ReleaseComRef(_brokerSettings);
            _brokerSettings = null;
            COMUtils.ReleaseComRef(_brokerHandler);
            _brokerHandler = null;

            COMUtils.ReleaseComRef(_autoTradingProperty);
            _autoTradingProperty = null;

            COMUtils.ReleaseComRef(_dynTrOptions);
            _dynTrOptions = null;
            COMUtils.ReleaseComRef(_dynTrActions);
            _dynTrActions = null;
        }
    }
}
