/*
 * Fills a TradingSettingsVM with the current trading preferences when this tab adapter is built.
 * The constructor creates the view model first and then calls Init. Init stops early unless the
 * container is initialized. Otherwise it reads a single preferences group through the container:
 * plain values are copied across, and stored enum modes are turned into groups of radio-style
 * booleans. It also builds the currency-sign list. Last, it reads warning flags and timeouts from
 * the registry, and every read falls back to a hard-coded value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Win32;
using BeldeRia.Helper;
using BeldeRia.Preferences.ViewModel;
using BeldeRia.Properties;
using BraraVex;
using ResourcesManaged.ViewModel;
using BrineLia;

namespace BeldeRia.Preferences.Trading.ViewModel
{
	public partial class TradingSettingsAdapterVM:TabItemComAuto
	{
#region  properties

		/// <summary>
		/// Init writes straight to this field rather than through ViewModel, so filling the
		/// settings raises no ViewModel change notification; only the view model's own properties
		/// notify.
		/// </summary>
		private TradingSettingsVM _viewModel;
		public TradingSettingsVM ViewModel { get { return _viewModel; } private set { _viewModel = value; OnPropertyChanged(() => ViewModel); } }

		/// <summary>
		/// Built from the preferences root key, so this key always sits one level below
		/// PreferencesVM.RegMain, under "Trading".
		/// </summary>
		public static string RegMain
		{
			get { return String.Format("{0}\\Trading", PreferencesVM.RegMain); }
		}

		/// <summary>
		/// Unlike RegMain, this key name is not built from PreferencesVM.RegMain; it is passed to
		/// RegHelpers exactly as written.
		/// </summary>
		public static string RegTraderServer
		{
			get { return "TraderServer"; }
		}

		public static string RegMCDiagnostics
		{
			get { return @"MC\Diagnostics"; }
		}
#endregion

		/// <summary>
		/// Always false, so this tab never reports errors to its base class.
		/// </summary>
		public override bool HazErrors
		{
			get
			{
				return false;
			}
		}

		public override string Title
		{
			get { return GeneralResource.TitleTrading; }
		}

		/// <summary>
		/// Returns null while the container is not initialized, so callers must check
		/// IsContainerInit before indexing it, as Init does.
		/// </summary>
		private IMCPreferences Preferences
		{
			get
			{
				if ( !IsContainerInit )
					return null;

				return Container.Container.Preferences;
			}
		}

		#region ctors

		/// <summary>
		/// Supplies a new wrapper and passes true for isContainerRelease; the other constructor
		/// defaults that flag to false.
		/// </summary>
		public TradingSettingsAdapterVM() : this(new ComAutomationWrappers.ContainerWrapper(), true)
		{
		}

		public TradingSettingsAdapterVM(ComAutomationWrappers.ContainerWrapper container, bool isContainerRelease = false):base(container, isContainerRelease)
		{
			// The view model is created before Init runs, so ViewModel is never null, even when
			// Init returns early and leaves it at its defaults.
			_viewModel = new TradingSettingsVM();
			Init();
		}

		
		#endregion

		private void Init()
		{
			if ( !IsContainerInit )
				return;

			// This one group lookup serves every preference read below; the registry-backed values
			// further down do not use it.
			IParams hprm = Preferences[tagBraraVexTradeGroup.MC_PREF_GROUP_TRADING];

			_viewModel.AvgPriceFromBroker = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_AvgPriceFromBroker];
			_viewModel.StopOrdersSelected = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateStop];
			_viewModel.StopLimitOrdersSelected = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateStopLimit];
			_viewModel.LimitOrdersSelected = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_EmulateLimit];

			// The stored mode becomes three booleans. At most one is true, and a value matching
			// none of the three enum members leaves all three false.
			tagCancelOrdersATMode cancelMode = (tagCancelOrdersATMode)hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CancelATOrdersMode];
			_viewModel.IsCancelActiveOrders = cancelMode == tagCancelOrdersATMode.TS_AT_CancelMode_Cancel;
			_viewModel.IsNotCancelActiveOrders = cancelMode == tagCancelOrdersATMode.TS_AT_CancelMode_NotCancel;
			_viewModel.IsCancelActiveOrdersConfirmation = cancelMode == tagCancelOrdersATMode.TS_AT_CancelMode_ShowDlg;

			tagClosePositionATMode closePositionMode = (tagClosePositionATMode)hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CloseATPositionMode];
			_viewModel.IsCloseOpenPosition = closePositionMode == tagClosePositionATMode.TS_AT_ClosePositionMode_Close;
			_viewModel.IsNotCloseOpenPosition = closePositionMode == tagClosePositionATMode.TS_AT_ClosePositionMode_NotClose;
			_viewModel.IsCloseOpenPositionConfirmation = closePositionMode == tagClosePositionATMode.TS_AT_ClosePositionMode_ShowDlg;

			tagBraraVexTradeExitStrategiesMode exitMode = (tagBraraVexTradeExitStrategiesMode)hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ExitStrategiesMode];
			_viewModel.IsExitStrategiesModeFirst = exitMode == tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_FirstPositionThenOrders;
			_viewModel.IsExitStrategiesModeAllPositions = exitMode == tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_AllPosition;
			_viewModel.IsExitStrategiesModeAllOrders = exitMode == tagBraraVexTradeExitStrategiesMode.MC_PREF_TRADE_ExitStrategiesMode_AllOrders;

			_viewModel.IsShowOrderConfDlg = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_NeedConfirmHotKeyTrading];
			_viewModel.IsRequireOrderConf = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireOrderConfirmation];
			_viewModel.IsRequireConfCommand = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireFlatEverythingConfirm];
			_viewModel.IsRequireConfClosePosition = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireClosePositionConfirm];
			_viewModel.IsRequireConfReversePosition = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_RequireReversePositionConfirm];
			_viewModel.IsSoundAlert = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_SoundAlert];
			_viewModel.IsShowErrorPopupAlert = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_ShowErrorPopupAlert];
			_viewModel.CurrenciesSelected = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrentCurrency];
			_viewModel.IsDelayDblClick = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_DelayDblClick];

			// An explicit non-zero test, so any non-zero stored value turns the option on.
			_viewModel.IsAskUserSwitchOffATOnResourceLack = (hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_AskUserFinishAT_on_SystemResourceLack] != 0);

			// The recent signs are stored as newline-separated text. Splitting on '\n' and
			// trimming '\r' handles both LF and CRLF, so "$\r\nEUR" yields "$" and "EUR".
			string currSignNone = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrSignForNoneRecent];
			if ( !String.IsNullOrWhiteSpace(currSignNone) )
			{
				string[] arr = currSignNone.Split('\n');
				var list = arr.Select(s => s.Trim('\r')).ToArray();
				// Each new sign is inserted at index 0 and duplicates are skipped, so the signs
				// end up ahead of any existing entries, in reverse of their stored order.
				foreach ( var s in list )
				{
					if ( !_viewModel.CurrenciesNone.Contains(s) )
						_viewModel.CurrenciesNone.Insert(0, s);
				}
			}

			string currSignNoneDefault = hprm[tagBraraVexPreferencesAttribute.MC_PREF_TRADE_CurrSignForNone];
			// If the default sign is null, the helper's None_curr_sign is used instead, so the
			// list always gets a non-null first entry.
			if ( currSignNoneDefault == null )
				currSignNoneDefault = NorvoTor.EtagTSCURRENCYHelper.None_curr_sign;

			// The sign is removed first and then inserted at index 0, so the default appears
			// exactly once, at the top, and is also the selected item.
			if ( _viewModel.CurrenciesNone.Contains(currSignNoneDefault) )
				_viewModel.CurrenciesNone.Remove(currSignNoneDefault);
			_viewModel.CurrenciesNone.Insert(0, currSignNoneDefault);
			_viewModel.CurrenciesNoneSelected = currSignNoneDefault;


			//warnings
			int mode = 1;

			// Each read passes mode both by ref and as the default, which is why mode is reset
			// before every call. A flag is on only when the value is exactly 1, and it starts as
			// 1.
			RegHelpers.ReadRegistryDWORD(RegMain, "CheckGeneral", ref mode, mode);
			_viewModel.IsCheckGeneral = mode == 1;
			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegMain, "CheckConfirmations", ref mode, mode);
			_viewModel.IsCheckConfirmations = mode == 1;
			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegMain, "CheckManualTradingOptions", ref mode, mode);
			_viewModel.IsCheckManualTradingOptions = mode == 1;
			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegMain, "CheckAutoTradingOptions", ref mode, mode);
			_viewModel.IsCheckAutoTradingOptions = mode == 1;
			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegMain, "CheckCurrencyOptions", ref mode, mode);
			_viewModel.IsCheckCurrencyOptions = mode == 1;

			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegTraderServer, "OrderStatusDelayAlert", ref mode, mode);
			_viewModel.IsWarningAlerts_TR01 = mode == 1;
			// Unlike the flags above, these thresholds are kept as the raw number, starting at
			// 3000 here and 1500 for the next two.
			mode = 3000;
			RegHelpers.ReadRegistryDWORD(RegTraderServer, "OrderStatusDelayWarning", ref mode, mode);
			_viewModel.WarningAlerts_TR01 = mode;

			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegTraderServer, "PlaceTimeOutAlert", ref mode, mode);
			_viewModel.IsWarningAlerts_TR02 = mode == 1;
			mode = 1500;
			RegHelpers.ReadRegistryDWORD(RegTraderServer, "PlaceTimeOut", ref mode, mode);
			_viewModel.WarningAlerts_TR02 = mode;

			mode = 1;
			RegHelpers.ReadRegistryDWORD(RegTraderServer, "ModifyCancelTimeOutAlert", ref mode, mode);
			_viewModel.IsWarningAlerts_TR03 = mode == 1;
			mode = 1500;
			RegHelpers.ReadRegistryDWORD(RegTraderServer, "ModifyCancelTimeOut", ref mode, mode);
			_viewModel.WarningAlerts_TR03 = mode;

			string modeStr = "-1";
			// The diagnostic checks are stored as strings, and a check counts as on only when the
			// text equals "-1". The starting value is "-1", so it begins on, while "0" or "1"
			// would turn it off.
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "OPT_Checks", ref modeStr, modeStr);
			_viewModel.IsWarningAlerts_FS01 = modeStr.Equals("-1", StringComparison.InvariantCultureIgnoreCase);
			modeStr = "1000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "OPTMaxExecTime_ms", ref modeStr, modeStr);
			// TryParse sets mode to 0 when it fails, so the starting value is restated here; a
			// value such as "abc" gives 1000, not 0.
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS01 = 1000;
			else
				_viewModel.WarningAlerts_FS01 = mode;

			// The same parse-or-default pattern as above, falling back to 5000 here and to 30000
			// for the stop-AT timeout.
			modeStr = "5000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "OPTTimeout_ms", ref modeStr, modeStr);
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS02 = 5000;
			else
				_viewModel.WarningAlerts_FS02 = mode;

			modeStr = "-1";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "OrderGenerate_Checks", ref modeStr, modeStr);
			_viewModel.IsWarningAlerts_FS03 = modeStr.Equals("-1", StringComparison.InvariantCultureIgnoreCase);
			modeStr = "1000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "OrderMaxTimeline_ms", ref modeStr, modeStr);
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS03 = 1000;
			else
				_viewModel.WarningAlerts_FS03 = mode;

			modeStr = "5000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "OrderGenerateTimeout_ms", ref modeStr, modeStr);
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS04 = 5000;
			else
				_viewModel.WarningAlerts_FS04 = mode;

			modeStr = "-1";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "StrategyCalcDelay_Checks", ref modeStr, modeStr);
			_viewModel.IsWarningAlerts_FS05 = modeStr.Equals("-1", StringComparison.InvariantCultureIgnoreCase);
			modeStr = "5000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "StrategyCalcDelayWarnTimeout_ms", ref modeStr, modeStr);
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS05 = 5000;
			else
				_viewModel.WarningAlerts_FS05 = mode;

			modeStr = "30000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "StrategyCalcDelayStopATTimeout_ms", ref modeStr, modeStr);
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS06 = 30000;
			else
				_viewModel.WarningAlerts_FS06 = mode;

			modeStr = "-1";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "UIChecker_Checks", ref modeStr, modeStr);
			_viewModel.IsWarningAlerts_FS07 = modeStr.Equals("-1", StringComparison.InvariantCultureIgnoreCase);
			modeStr = "5000";
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "UICheckerTimeout_ms", ref modeStr, modeStr);
			if ( !Int32.TryParse(modeStr, out mode) )
				_viewModel.WarningAlerts_FS07 = 5000;
			else
				_viewModel.WarningAlerts_FS07 = mode;

			modeStr = "-1";
			// The last check has only an on/off flag and no paired timeout read.
			RegHelpers.ReadRegistryString(RegMCDiagnostics, "StudyServer_Checks", ref modeStr, modeStr);
			_viewModel.IsWarningAlerts_FS08 = modeStr.Equals("-1", StringComparison.InvariantCultureIgnoreCase);
		}

		public override void RevertSettings()
		{

		}

		/// <summary>
		/// Adds nothing beyond the base class's cleanup.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
		}
	}
}
