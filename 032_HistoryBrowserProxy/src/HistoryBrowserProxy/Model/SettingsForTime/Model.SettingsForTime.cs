/*
 * Maps a recorded auto trading start (its event, command, optional strategy command, profile event
 * and optional preferences) onto two settings view models and gives them a caption built from the
 * strategy name and start time. All the mapping runs once, in the constructor. It first resolves
 * the strategy command into strategy, broker and dynamic trading property objects. Then it checks
 * the required inputs for null and copies each field across, turning enum values into booleans or
 * selection indexes. Title is computed on every read, so the setters of StrategyName and Started
 * also raise a change notice for Title.
 */
using System;
using BrineLia;
using ResourcesManaged.ViewModel;
using System.Windows;

namespace HistoryBrowserProxy.Model.SettingsForTime
{
	/// <summary>
	/// Represents adapter view model of the auto trading settings data
	/// </summary>
	public class AutoTradingSettingsAdapterVM : Notify 
	{
		#region Fields

		/// <summary>
		/// The view model of the auto trading
		/// </summary>
		private AutoTradingSettingsVM _autoTradingViewModel;

		/// <summary>
		/// The view model of the strategy properties
		/// </summary>
		private StrategyPropertiesVM _strategyPropertiesViewModel;

		/// <summary>
		/// The started date
		/// </summary>
		private DateTime _started = DateTime.MinValue;

		/// <summary>
		/// The strategy name
		/// </summary>
		private string _strategyName = "";
		#endregion

		#region Propeeties

		/// <summary>
		/// Get or set the view model of the auto trading settings data
		/// </summary>
		public AutoTradingSettingsVM AutoTradingViewModel
		{
			get { return _autoTradingViewModel; }
			set
			{
				_autoTradingViewModel = value;
				// The notice is raised even when the same instance is assigned again; there is no
				// equality check.
				OnPropertyChanged(() => AutoTradingViewModel);
			}
		}

		/// <summary>
		/// Get or set the view model of the strategy properties
		/// </summary>
		public StrategyPropertiesVM StrategyPropertiesViewModel
		{
			get { return _strategyPropertiesViewModel; }
			set
			{
				_strategyPropertiesViewModel = value;
				// As with AutoTradingViewModel, every assignment notifies, including assigning the
				// same view model.
				OnPropertyChanged(() => StrategyPropertiesViewModel);
			}
		}

		/// <summary>
		/// Gets started
		/// </summary>
		public DateTime Started
		{
			get { return _started; }
			private set
			{
				_started = value;
				OnPropertyChanged(() => Started);
				// Title is derived from Started, so bindings to the caption must be told to
				// re-read it as well.
				OnPropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// Gets or sets the strategy name
		/// </summary>
		public string StrategyName
		{
			get { return _strategyName; }
			set
			{
				_strategyName = value;
				OnPropertyChanged(() => StrategyName);
				// Title also embeds StrategyName, so it is announced alongside it.
				OnPropertyChanged(() => Title);
			}
		}

		/// <summary>
		/// Gets title
		/// </summary>
		public string Title
		{
			// Day and abbreviated month come from the "dd MMM" pattern and the time from
			// ToLongTimeString; both follow the current culture. For the unset Started of
			// DateTime.MinValue the day part reads "01 Jan".
			get { return string.Format("AT \"{0}\" started {1} {2}", StrategyName, Started.ToString("dd MMM"), Started.ToLongTimeString()); }
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="AutoTradingSettingsAdapterVM"/> class.
		/// </summary>
		/// <param name="started">The started date</param>
		/// <param name="dataEvent">The automation event command data</param>
		/// <param name="dataCommand">The command data</param>
		/// <param name="dataStrategy">The auto trading command data</param>
		/// <param name="dataProfile">The profile data</param>
		/// <param name="data">The preferences of the auto trading data</param>
		/// <exception cref="Exception">throw new Exception("Data can not must be null") if the data parameter is null</exception>
		public AutoTradingSettingsAdapterVM(DateTime started, eltavio.StartAutoTradingEvent dataEvent, eltavio.StartAutoTradingCmd dataCommand, eltavio.IMCCommand dataStrategy, eltavio.InitializeProfileEvent dataProfile, eltavio.PreferencesTrading data)
		{
			// Both view models are created before the strategy command is inspected, because the
			// branches below switch off some of their sections.
			StrategyPropertiesViewModel = new StrategyPropertiesVM() { IsDefaultVisibile = false };
			// The view model is given a predicate that accepts everything and two actions that do
			// nothing, so nothing is checked or handled through those callbacks here.
			AutoTradingViewModel = new AutoTradingSettingsVM(n => { return true; }, h => { }, h => { }) { IsDefaultVisibile = false };
			eltavio.StrategyProperties strt = null;
			eltavio.ATBrokerSettings marp = null;
			eltavio.DynamicTradingProps dynt = null;

			// The first branch is the only one that takes dynamic trading data from the command;
			// the other two hide that section. Each branch leaves strt, marp and dynt non-null,
			// because the copying below reads them without checks.
			if (dataStrategy != null && dataStrategy is eltavio.StrategyATSwitchOnCmd2)
			{
				var at = (eltavio.StrategyATSwitchOnCmd2)dataStrategy;
				strt = at.StrategyProperties;
				marp = at.ATBrokerSetting;
				dynt = at.DynamicTradingProps;
			}
			else if (dataStrategy != null && dataStrategy is eltavio.StrategyATSwitchOnCmd)
			{
				AutoTradingViewModel.IsDTVisible = false;
				var at = (eltavio.StrategyATSwitchOnCmd)dataStrategy;
				strt = at.StrategyProperties;
				marp = at.ATBrokerSetting;
				// An empty DynamicTradingProps keeps the later reads of dynt from failing. Its
				// default values still flow into the dynamic trading fields.
				dynt = new eltavio.DynamicTradingProps() { };//dont have a data for DT 
			}
			else
			{
				StrategyPropertiesViewModel.IsAllowDataStrategy = false;
				AutoTradingViewModel.IsDTVisible = false;
				var at = new eltavio.StrategyATSwitchOnCmd2() 
				{
					  StrategyProperties = new eltavio.StrategyProperties() { CommissionName = "TODO" },
					  ATBrokerSetting = new eltavio.ATBrokerSettings() { recalcOnMarketPositionChange = true },
					  DynamicTradingProps = new eltavio.DynamicTradingProps() 
				};
				strt = at.StrategyProperties;
				marp = at.ATBrokerSetting;
				dynt = at.DynamicTradingProps;
			}
			
			// dataEvent, dataCommand and dataProfile are required. dataStrategy and data may be
			// null, and their cases are handled above and below.
			if (dataEvent == null || dataCommand == null || dataProfile == null)
			{
				throw new Exception("Data can not must be null");
			}

			// The backing fields are written directly, so no change notices for StrategyName,
			// Started or Title fire during construction.
			_strategyName = dataCommand.strategy_name;
			_started = started;
			// The commission list holds only the recorded commission name, which is also the one
			// selected.
			StrategyPropertiesViewModel.Initialize(new[] { strt.CommissionName }, strt.CommissionName);
			StrategyPropertiesViewModel.Slippage = dataEvent.slippage;
			StrategyPropertiesViewModel.SlippagePerContract = dataEvent.slippagePerContract;
			// A negative currency code is clamped to 0 before the enum cast, then the enum is
			// turned into a list index.
			StrategyPropertiesViewModel.AccountCurrency = NorvoTor.EtagTSCURRENCYHelper.ToIndex((NorvoTor.EtagTSCURRENCY)((dataEvent.accountCurrency >= 0) ? dataEvent.accountCurrency : 0));
			// Pyramiding counts as on for any option other than eNoPyramiding;
			// IsPyramidingDifferent is set only for eAllowDifferent.
			StrategyPropertiesViewModel.IsPyramiding = !(dataEvent.pyramidingOptions == CSGeneratorEnums.EPyramidingOptions.eNoPyramiding);
			StrategyPropertiesViewModel.IsPyramidingDifferent = (dataEvent.pyramidingOptions == CSGeneratorEnums.EPyramidingOptions.eAllowDifferent);
			StrategyPropertiesViewModel.MaxPyramidingPos = dataEvent.maxPyramidingPos;
			StrategyPropertiesViewModel.MaxSharesPerPosition = dataEvent.maxSharesPerPosition;
			// At most one of the three trade size flags is true; for a mode outside these three,
			// all stay false.
			StrategyPropertiesViewModel.IsTradeSizeModeFixed = (dataEvent.tradeSizeMode == CSGeneratorEnums.ETradeSizeMode.eFixedShares);
			StrategyPropertiesViewModel.IsTradeSizeModePerTrade = (dataEvent.tradeSizeMode == CSGeneratorEnums.ETradeSizeMode.eDollarsPerTrade);
			StrategyPropertiesViewModel.IsTradeSizeModePercentOfEquity = (dataEvent.tradeSizeMode == CSGeneratorEnums.ETradeSizeMode.ePercentOfEquity);
			StrategyPropertiesViewModel.DefaultContracts = dataEvent.defaultContracts;
			// The casts to int drop any fractional part of these amounts.
			StrategyPropertiesViewModel.DollarsPerTrade = (int)dataEvent.dollarsPerTrade;
			StrategyPropertiesViewModel.PercentOfEquity = (int)dataEvent.PercentOfEquity;
			StrategyPropertiesViewModel.RoundDownTo = (int)dataEvent.roundDownTo;
			StrategyPropertiesViewModel.MinShares = dataEvent.minShares;
			// The custom currency code is applied only when preferences exist and carry a
			// NoneSign; otherwise the view model keeps its own value.
			if (data != null && data.NoneSign != null)
			{
				StrategyPropertiesViewModel.CustomCurrencyNoneCode = data.NoneSign;
			}
			// The profile list holds just the recorded profile, which is also the one selected.
			AutoTradingViewModel.Initialize(new[] { dataProfile.profileName }, dataProfile.profileName, false, !dataEvent.getRTfromChart, true);
			AutoTradingViewModel.IsConfirm = dataCommand.IsShowOrderConfirmation;
			AutoTradingViewModel.IsReport = dataCommand.IsStatusWndShow;
			AutoTradingViewModel.IsOptMode = dataEvent.optimize_send_mode;
			AutoTradingViewModel.IsPlayAudio = dataCommand.IsPlaySound;
			AutoTradingViewModel.IsRepeat = dataCommand.IsRepeatSound;
			AutoTradingViewModel.AudioPath = dataCommand.SoundFilePath;
			// When cancelling is enabled the timeout is integer-divided by 1000 (15500 gives 15);
			// when it is disabled the fixed value 40 is shown instead.
			AutoTradingViewModel.CancelMarketSeconds = (uint)(dataEvent.need_cancel_MarketOrders ? dataEvent.CancelMarketTimeOut / 1000 : 40);
			AutoTradingViewModel.IsCantWaitStop = dataCommand.Stop_AT_If_NotWaitOrderStatus;
			AutoTradingViewModel.RejectMaxCount = (uint)dataCommand.ATRejectLimit;
			// The maximum and the current reject count are both taken from the same ATRejectLimit.
			AutoTradingViewModel.RejectCount = (uint)dataCommand.ATRejectLimit;
			AutoTradingViewModel.StopOrdersSelected = EPriceOrdersEmulationHelper.ToIndex(HBUtility.ToEStopOrdersEmulation(dataCommand.StopOrdersMode));
			// Stop and stop-limit modes both go through ToEStopOrdersEmulation; limit orders use
			// their own converter.
			AutoTradingViewModel.StopLimitOrdersSelected = EPriceOrdersEmulationHelper.ToIndex(HBUtility.ToEStopOrdersEmulation(dataCommand.StopLimitOrdersMode));
			AutoTradingViewModel.LimitOrdersSelected = EPriceOrdersEmulationHelper.ToIndex(HBUtility.ToELimitOrdersEmulation(dataCommand.LimitOrdersMode));
			AutoTradingViewModel.IsConvertUnexecEntryOrders = dataEvent.convertEntryPricedOrders;
			AutoTradingViewModel.ConvertUnexecEntryOrdersSeconds = dataEvent.convertEntryTimeOut;
			AutoTradingViewModel.IsConvertUnexecExitOrders = dataEvent.convertExitPricedOrders;
			AutoTradingViewModel.ConvertUnexecExitOrdersSeconds = dataEvent.convertExitTimeOut;
			AutoTradingViewModel.IsConvertPartialEntryOrders = dataEvent.convertPartFillEntryPricedOrders;
			AutoTradingViewModel.ConvertPartialEntryOrdersSeconds = dataEvent.convertPartFillEntryTimeOut;
			AutoTradingViewModel.IsConvertPartialExitOrders = dataEvent.convertPartFillExitPricedOrders;
			AutoTradingViewModel.ConvertPartialExitOrdersSeconds = dataEvent.converPartFilltExitTimeOut;
			AutoTradingViewModel.IsModeSelectionConfirmationSynck = dataCommand.IsAT_SA_Mode;
			AutoTradingViewModel.IsRecalcMarketPosChange = marp.recalcOnMarketPositionChange;
			AutoTradingViewModel.IsRecalcOrderFilled = marp.recalcOnOrderFilled;
			AutoTradingViewModel.IsRecalcOrderRejected = marp.recalcOnOrderReject;
			// At most one of these five dialog mode flags is true; an unmatched atmpsDialogMode
			// leaves all of them false.
			AutoTradingViewModel.IsShowAssingInitialMarketAlways = (marp.atmpsDialogMode == CSGeneratorEnums.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlgAlways);
			AutoTradingViewModel.IsShowAssingInitialMarket = (marp.atmpsDialogMode == CSGeneratorEnums.EMarketPosSyncDlgShowMode.eMPSDSM_ShowDlg);
			AutoTradingViewModel.IsAssignInitialMarketFlat = (marp.atmpsDialogMode == CSGeneratorEnums.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_UseFlat);
			AutoTradingViewModel.IsAssignInitialMarketSameAsChart = (marp.atmpsDialogMode == CSGeneratorEnums.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_UseChartMP);
			AutoTradingViewModel.IsAssignInitialMarketActual = (marp.atmpsDialogMode == CSGeneratorEnums.EMarketPosSyncDlgShowMode.eMPSDSM_DontShowDlg_GetBrokerMP);
			AutoTradingViewModel.EnableDT = dynt.m_enable;
			AutoTradingViewModel.IsManualStart = (dynt.m_optTimeType == CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Manualy);
			AutoTradingViewModel.IsCheckOneTime = (dynt.m_optTimeType == CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Once);
			// Recurring is true for every optimization time type other than manual and once, not
			// only for the four listed below.
			AutoTradingViewModel.IsRecurring = (dynt.m_optTimeType != CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Manualy && dynt.m_optTimeType != CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Once);
			AutoTradingViewModel.IsCheckMinutes = (dynt.m_optTimeType == CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Minutes);
			AutoTradingViewModel.IsCheckHours = (dynt.m_optTimeType == CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Hours);
			AutoTradingViewModel.IsCheckDaily = (dynt.m_optTimeType == CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Daily);
			AutoTradingViewModel.IsCheckSessionly = (dynt.m_optTimeType == CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Sessionly);
			{
				// Seconds from midnight are added to a fixed base date, so only the time of day in
				// StartTime carries data. For example, 34200 seconds gives 09:30:00.
				DateTime startTime = new DateTime(2000, 1, 1, 0, 0, 0);
				// Manual and any unlisted type set neither CountRecur nor StartTime. Minutes and
				// hours both read the minute interval, and the sessionly case sets no start time.
				switch (dynt.m_optTimeType)
				{
					case CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Once:
						AutoTradingViewModel.StartTime = startTime.AddSeconds(dynt.m_timeOfDay);
						break;
					case CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Minutes:
					case CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Hours:
						AutoTradingViewModel.CountRecur = dynt.m_everyMinutesAfterLastOptimization;
						AutoTradingViewModel.StartTime = startTime.AddSeconds(dynt.m_timeOfDay);
						break;
					case CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Daily:
						AutoTradingViewModel.CountRecur = dynt.m_optTimeUnits;
						AutoTradingViewModel.StartTime = startTime.AddSeconds(dynt.m_timeOfDay);
						break;
					case CSGeneratorEnums.EnumOptimizationTimeType.eOptTime_Sessionly:
						AutoTradingViewModel.CountRecur = dynt.m_optTimeUnits;
						AutoTradingViewModel.StopOptimizeOnSessionStart = dynt.m_stopOptimizeSessionStart;
						break;
				}
				// These values are copied for every optimization time type, after the switch.
				AutoTradingViewModel.AskUserToApply = dynt.m_confirmation;
				// The flag is inverted: ApplyInputsIfBetter is true when automatic apply is off.
				AutoTradingViewModel.ApplyInputsIfBetter = !dynt.m_applyAuto;
				// The criterion is converted to double first and then to decimal.
				AutoTradingViewModel.CheckPercentCriteria = (decimal)(double)dynt.m_criterionPcntCheck;
				AutoTradingViewModel.SaveResults = dynt.m_save_results;
				AutoTradingViewModel.MaxCPUUse = (uint)dynt.m_MaxCores;
				// The current core count is the maximum minus the configured decrease; for
				// example, 8 cores with a decrease of 2 gives 6.
				AutoTradingViewModel.CurrentCPUUse = (uint)(dynt.m_MaxCores - dynt.m_processorCoresDecreaseFromMax);
				AutoTradingViewModel.MaxXHours = dynt.m_maxTimeHours;
				AutoTradingViewModel.ApplyInputsIfStop = dynt.m_applyOnMaxTimeExceeded;
				AutoTradingViewModel.ReportPath = dynt.m_reportsPath;
				AutoTradingViewModel.ManyTimesGlobalOption = dynt.m_useManyTimesOptimization;
			}
		}
		#endregion
	}
}
