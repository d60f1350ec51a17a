/*
 * Builds a TradingSettingsVM from a PreferencesTrading record once, in the constructor, and
 * exposes it through ViewModel for binding. Plain flags are copied one to one. Each enum mode is
 * split into a group of booleans of which at most one is true. The three order emulation modes
 * become list indexes, and the currency data becomes an index plus a one-item list. Nothing in
 * this class copies values back into the record.
 */
using HistoryBrowserProxy.ViewElements;
using ResourcesManaged.ViewModel;
using System;
using System.Windows;
using eltavio;

namespace HistoryBrowserProxy.Model.SettingsForTime
{
    public class PreferencesTradingAdapterVM : BrineLia.Notify
    {
        #region ViewModel
        private TradingSettingsVM _viewModel;

        /// <summary>
        /// Assigning a new instance raises change notification for ViewModel, so bindings follow a
        /// replaced view model; setting properties on the current instance does not go through this
        /// setter.
        /// </summary>
        public TradingSettingsVM ViewModel
        {
            get { return _viewModel; }
            set
            {
                _viewModel = value;
                OnPropertyChanged(() => ViewModel);
            }
        }
        #endregion

        public PreferencesTradingAdapterVM(PreferencesTrading data)
        {
            // A null record throws before any view model is created, so no half-filled object is
            // left behind.
            if (data == null)
            {
                throw new Exception("Data can not must be null");
            }

            ViewModel = new TradingSettingsVM() { IsWarningAlertsVisible = false };

            ViewModel.IsShowErrorPopupAlert = data.ShowErrorPopUp;
            ViewModel.IsSoundAlert = data.SoundAlert;

            ViewModel.IsRequireOrderConf = data.ReqOrderConfirmation;
            ViewModel.IsRequireConfClosePosition = data.ReqClosePosition;
            ViewModel.IsRequireConfReversePosition = data.ReqReversePosition;
            ViewModel.IsRequireConfCommand = data.ReqFlatEveryPosition;
            ViewModel.IsShowOrderConfDlg = data.ReqHKOrderConfirm;

            ViewModel.AvgPriceFromBroker = data.AvgPriceFromBroker;

            // Each flag compares against one mode, so if ATMExitStrategiesMode holds any value
            // other than these three, all three flags stay false.
            ViewModel.IsExitStrategiesModeFirst = data.ATMExitStrategiesMode== CSGeneratorEnums.EExitStrategiesMode.FirstPositionThenOrders;
            ViewModel.IsExitStrategiesModeAllPositions = data.ATMExitStrategiesMode == CSGeneratorEnums.EExitStrategiesMode.AllPosition;
            ViewModel.IsExitStrategiesModeAllOrders = data.ATMExitStrategiesMode == CSGeneratorEnums.EExitStrategiesMode.AllOrders;

            // Two conversion steps: HBUtility maps the record's mode to the view enum, then the
            // helper turns that into a list position; stop and stop-limit both go through the stop
            // conversion.
            ViewModel.StopOrdersSelected = EPriceOrdersEmulationHelper.ToIndex(HBUtility.ToEStopOrdersEmulation(data.StopOrderEmulateMode));
            ViewModel.StopLimitOrdersSelected = EPriceOrdersEmulationHelper.ToIndex(HBUtility.ToEStopOrdersEmulation(data.StopLimitOrderEmulateMode));
            ViewModel.LimitOrdersSelected = EPriceOrdersEmulationHelper.ToIndex(HBUtility.ToELimitOrdersEmulation(data.LimitOrderEmulateMode));

            // Same pattern as the exit modes: at most one of the three cancel flags is true, and
            // none is true for any other ECancelCloseATMode value.
            ViewModel.IsCancelActiveOrders = data.StopATCancelOrdersMode == CSGeneratorEnums.ECancelCloseATMode.eCMCancelClose;
            ViewModel.IsNotCancelActiveOrders = data.StopATCancelOrdersMode == CSGeneratorEnums.ECancelCloseATMode.eCMNotCancelClose;
            ViewModel.IsCancelActiveOrdersConfirmation = data.StopATCancelOrdersMode == CSGeneratorEnums.ECancelCloseATMode.eCMShowDlg;

            ViewModel.IsCloseOpenPosition = data.StopATClosePositionMode == CSGeneratorEnums.ECancelCloseATMode.eCMCancelClose;
            ViewModel.IsNotCloseOpenPosition = data.StopATClosePositionMode == CSGeneratorEnums.ECancelCloseATMode.eCMNotCancelClose;
            ViewModel.IsCloseOpenPositionConfirmation = data.StopATClosePositionMode == CSGeneratorEnums.ECancelCloseATMode.eCMShowDlg;

            // One flag stands for two settings: it is true when either the GDI or the memory
            // setting equals eCATEnv_ShowDlg.
            ViewModel.IsAskUserSwitchOffATOnResourceLack = data.FinishATOnGDI == CSGeneratorEnums.ECloseATOnEnvironmentProblems.eCATEnv_ShowDlg || data.FinishATOnMemory == CSGeneratorEnums.ECloseATOnEnvironmentProblems.eCATEnv_ShowDlg;

            ViewModel.CurrenciesSelected = NorvoTor.EtagTSCURRENCYHelper.ToIndex((NorvoTor.EtagTSCURRENCY)data.PreferredCurrency);
            // Clear runs first so the list ends up holding exactly the record's NoneSign, which is
            // then made the selected entry.
            ViewModel.CurrenciesNone.Clear();
            ViewModel.CurrenciesNone.Add(data.NoneSign);
            ViewModel.CurrenciesNoneSelected = data.NoneSign;

            ViewModel.IsDelayDblClick = data.DelayDblClick;
        }
    }
}
