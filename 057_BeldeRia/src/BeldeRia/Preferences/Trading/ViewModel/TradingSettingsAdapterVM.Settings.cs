/*
 * Saves the trading page. SaveSettings writes the view model's fields into the trading group of
 * Preferences, turning each set of alternative flags into one int mode. It then writes registry
 * values under three keys: RegMain gets the section check flags and RegTraderServer the order
 * alerts with their times, both as DWORDs. RegMCDiagnostics gets diagnostic checks and millisecond
 * limits as strings, through the two static helpers at the end. Every write reads _viewModel, so
 * it has to be set before a save.
 */
using System;
using System.Linq;
using BraraVex;
using BrineLia;

namespace BeldeRia.Preferences.Trading.ViewModel
{
    // Writing the trading page back: the same bag, keys and registry values that Init reads.
    public partial class TradingSettingsAdapterVM
    {
        public override void SaveSettings(IntPtr hwnd)
        {
            // Without an initialized container the method returns before touching Preferences or
            // the registry.
            if (!IsContainerInit)
                return;

            // All the preference writes below go to this one bag, the trading group.
            IParams hprm = Preferences[tagBraraVexTradeGroup.MC_PREF_GROUP_TRADING];
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_AvgPriceFromBroker] = _viewModel.AvgPriceFromBroker;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateStop] = _viewModel.StopOrdersSelected;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateStopLimit] = _viewModel.StopLimitOrdersSelected;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateLimit] = _viewModel.LimitOrdersSelected;

            // Each group of flags is one stored mode; with no flag set the stored mode is kept.
            if (_viewModel.IsCancelActiveOrders)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CancelATOrdersMode] = (int)tagCancelOrdersATMode.TS_AT_CancelMode_Cancel;
            else if (_viewModel.IsNotCancelActiveOrders)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CancelATOrdersMode] = (int)tagCancelOrdersATMode.TS_AT_CancelMode_NotCancel;
            else if (_viewModel.IsCancelActiveOrdersConfirmation)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CancelATOrdersMode] = (int)tagCancelOrdersATMode.TS_AT_CancelMode_ShowDlg;

            // The checks run in order, so the first true flag wins. With both IsCloseOpenPosition
            // and IsNotCloseOpenPosition true, Close is stored; the cancel and exit-strategy
            // groups resolve the same way.
            if (_viewModel.IsCloseOpenPosition)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CloseATPositionMode] = (int)tagClosePositionATMode.TS_AT_ClosePositionMode_Close;
            else if (_viewModel.IsNotCloseOpenPosition)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CloseATPositionMode] = (int)tagClosePositionATMode.TS_AT_ClosePositionMode_NotClose;
            else if (_viewModel.IsCloseOpenPositionConfirmation)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CloseATPositionMode] = (int)tagClosePositionATMode.TS_AT_ClosePositionMode_ShowDlg;

            if (_viewModel.IsExitStrategiesModeFirst)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ExitStrategiesMode] = (int)tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_FirstPositionThenOrders;
            else if (_viewModel.IsExitStrategiesModeAllPositions)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ExitStrategiesMode] = (int)tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_AllPosition;
            else if (_viewModel.IsExitStrategiesModeAllOrders)
                hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ExitStrategiesMode] = (int)tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_AllOrders;

            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_NeedConfirmHotKeyTrading] = _viewModel.IsShowOrderConfDlg;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireOrderConfirmation] = _viewModel.IsRequireOrderConf;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireFlatEverythingConfirm] = _viewModel.IsRequireConfCommand;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireClosePositionConfirm] = _viewModel.IsRequireConfClosePosition;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireReversePositionConfirm] = _viewModel.IsRequireConfReversePosition;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_SoundAlert] = _viewModel.IsSoundAlert;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ShowErrorPopupAlert] = _viewModel.IsShowErrorPopupAlert;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrentCurrency] = _viewModel.CurrenciesSelected;
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_DelayDblClick] = _viewModel.IsDelayDblClick;
            // Unlike its bool neighbours, this flag is stored as an int: 1 when set and 0 when
            // not.
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_AskUserFinishAT_on_SystemResourceLack] = _viewModel.IsAskUserSwitchOffATOnResourceLack ? 1 : 0;
            // The recent signs are stored one a line, the chosen one apart. Init puts each line it
            // reads in front of the ones before, so the list is written last first to read back in
            // the order shown.
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrSignForNoneRecent] = string.Join("\n", _viewModel.CurrenciesNone.Reverse());
            hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrSignForNone] = _viewModel.CurrenciesNoneSelected;

            // One 1-or-0 DWORD is written under RegMain for each Check flag of the view model,
            // using the three-argument overload.
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckGeneral", _viewModel.IsCheckGeneral ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckConfirmations", _viewModel.IsCheckConfirmations ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckManualTradingOptions", _viewModel.IsCheckManualTradingOptions ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckAutoTradingOptions", _viewModel.IsCheckAutoTradingOptions ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegMain, "CheckCurrencyOptions", _viewModel.IsCheckCurrencyOptions ? 1 : 0);

            // Each TR alert is a pair: its flag as 1 or 0, then its time stored as the int it is.
            // TR01 switched on with 250 writes OrderStatusDelayAlert = 1 and
            // OrderStatusDelayWarning = 250.
            RegHelpers.SaveRegistryDWORD(RegTraderServer, "OrderStatusDelayAlert", _viewModel.IsWarningAlerts_TR01 ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegTraderServer, "OrderStatusDelayWarning", _viewModel.WarningAlerts_TR01);
            RegHelpers.SaveRegistryDWORD(RegTraderServer, "PlaceTimeOutAlert", _viewModel.IsWarningAlerts_TR02 ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegTraderServer, "PlaceTimeOut", _viewModel.WarningAlerts_TR02);
            RegHelpers.SaveRegistryDWORD(RegTraderServer, "ModifyCancelTimeOutAlert", _viewModel.IsWarningAlerts_TR03 ? 1 : 0);
            RegHelpers.SaveRegistryDWORD(RegTraderServer, "ModifyCancelTimeOut", _viewModel.WarningAlerts_TR03);

            // A check is on while its value reads "-1"; "0" turns it off.
            SaveCheck("OPT_Checks", _viewModel.IsWarningAlerts_FS01);
            // Not every FS value has both forms. FS01, FS03, FS05 and FS07 write a check and a
            // time; FS02, FS04 and FS06 write only a time; FS08 writes only a check.
            SaveMs("OPTMaxExecTime_ms", _viewModel.WarningAlerts_FS01);
            SaveMs("OPTTimeout_ms", _viewModel.WarningAlerts_FS02);
            SaveCheck("OrderGenerate_Checks", _viewModel.IsWarningAlerts_FS03);
            SaveMs("OrderMaxTimeline_ms", _viewModel.WarningAlerts_FS03);
            SaveMs("OrderGenerateTimeout_ms", _viewModel.WarningAlerts_FS04);
            SaveCheck("StrategyCalcDelay_Checks", _viewModel.IsWarningAlerts_FS05);
            SaveMs("StrategyCalcDelayWarnTimeout_ms", _viewModel.WarningAlerts_FS05);
            SaveMs("StrategyCalcDelayStopATTimeout_ms", _viewModel.WarningAlerts_FS06);
            SaveCheck("UIChecker_Checks", _viewModel.IsWarningAlerts_FS07);
            SaveMs("UICheckerTimeout_ms", _viewModel.WarningAlerts_FS07);
            SaveCheck("StudyServer_Checks", _viewModel.IsWarningAlerts_FS08);
        }

        /// <summary>
        /// Checks are stored under RegMCDiagnostics as registry strings rather than DWORDs.
        /// </summary>
        private static void SaveCheck(string name, bool isOn)
        {
            RegHelpers.SaveRegistryString(RegMCDiagnostics, name, isOn ? "-1" : "0");
        }

        /// <summary>
        /// The int is written as plain decimal text under the same key, so 1500 becomes "1500".
        /// </summary>
        private static void SaveMs(string name, int ms)
        {
            RegHelpers.SaveRegistryString(RegMCDiagnostics, name, ms.ToString());
        }
    }
}
