/*
 * Holds the trading settings dialog's state as bindable properties: each setter stores a backing
 * field and raises a change notification through BaseViewModel's OnPropertyChanged. Three index
 * properties translate combo-box positions to and from the order-emulation enums through
 * EPriceOrdersEmulationHelper, and three boolean properties act as radio buttons over one private
 * exit-strategies mode. The constructor fills the two currency lists before any binding reads
 * them, while field initializers supply the defaults, most of the booleans starting true. Dispose
 * has nothing of its own to release.
 */
using System.Collections.ObjectModel;
using System.Windows;
using ResourcesManaged.EnumTypes;
using BrineLia;
using NorvoTor;
using ResourcesManaged.Helper;

namespace ResourcesManaged.ViewModel
{
    /// <summary>
    /// Derives from BaseViewModel, passing null to its constructor; OnPropertyChanged and the
    /// Dispose override both come from that base.
    /// </summary>
    public class TradingSettingsVM : BaseViewModel
    {
        /// <summary>
        /// Plain flag: the setter stores and notifies on every assignment, even when the value is
        /// unchanged. Most booleans below follow this same store-then-notify pattern.
        /// </summary>
        public bool IsShowErrorPopupAlert
        {
            get { return _isShowErrorPopupAlert; }
            set
            {
                _isShowErrorPopupAlert = value;
                OnPropertyChanged(() => IsShowErrorPopupAlert);
            }
        }
        private bool _isShowErrorPopupAlert = true;

        public bool IsSoundAlert
        {
            get { return _isSoundAlert; }
            set
            {
                _isSoundAlert = value;
                OnPropertyChanged(() => IsSoundAlert);
            }
        }
        private bool _isSoundAlert = true;

        public bool IsShowOrderConfDlg
        {
            get { return _isShowOrderConfDlg; }
            set
            {
                _isShowOrderConfDlg = value;
                OnPropertyChanged(() => IsShowOrderConfDlg);
            }
        }
        private bool _isShowOrderConfDlg = true;


        public bool IsRequireOrderConf
        {
            get { return _isRequireOrderConf; }
            set
            {
                _isRequireOrderConf = value;
                OnPropertyChanged(() => IsRequireOrderConf);
            }
        }
        private bool _isRequireOrderConf = true;

        public bool IsRequireConfCommand
        {
            get { return _isRequireConfCommand; }
            set
            {
                _isRequireConfCommand = value;
                OnPropertyChanged(() => IsRequireConfCommand);
            }
        }
        /// <summary>
        /// Starts false by field default, unlike the neighbouring confirmation flags, which start
        /// true.
        /// </summary>
        private bool _isRequireConfCommand;

        public bool IsRequireConfClosePosition
        {
            get { return _isRequireConfClosePosition; }
            set
            {
                _isRequireConfClosePosition = value;
                OnPropertyChanged(() => IsRequireConfClosePosition);
            }
        }
        private bool _isRequireConfClosePosition = true;

        public bool IsRequireConfReversePosition
        {
            get { return _isRequireConfReversePosition; }
            set
            {
                _isRequireConfReversePosition = value;
                OnPropertyChanged(() => IsRequireConfReversePosition);
            }
        }
        private bool _isRequireConfReversePosition = true;

        public bool AvgPriceFromBroker
        {
            get { return _avgPriceFromBroker; }
            set
            {
                _avgPriceFromBroker = value;
                OnPropertyChanged(() => AvgPriceFromBroker);
            }
        }
        /// <summary>
        /// Starts false by field default.
        /// </summary>
        private bool _avgPriceFromBroker;

        /// <summary>
        /// Single source for the three exit-strategy radio properties. The setter ignores values
        /// outside 0..2 and repeats of the current value; on a real change it notifies all three
        /// boolean views but not this private property. Example: mode 0,
        /// IsExitStrategiesModeAllOrders set true, so the mode becomes 2 and
        /// IsExitStrategiesModeFirst now reads false.
        /// </summary>
        private int ExitStrategiesMode
        {
            get { return _exitStrategiesMode; }
            set
            {
                if ((_exitStrategiesMode != value) && (value >= 0) && (value <= 2))
                {
                    _exitStrategiesMode = value;
                    OnPropertyChanged(() => IsExitStrategiesModeFirst);
                    OnPropertyChanged(() => IsExitStrategiesModeAllPositions);
                    OnPropertyChanged(() => IsExitStrategiesModeAllOrders);
                }
            }
        }

        /// <summary>
        /// Zero by field default, so a new instance reports IsExitStrategiesModeFirst as true.
        /// </summary>
        private int _exitStrategiesMode;

        /// <summary>
        /// Only a true assignment changes the mode; a false assignment is ignored, so unchecking
        /// one radio button never leaves the mode unset.
        /// </summary>
        public bool IsExitStrategiesModeFirst
        {
            get { return ExitStrategiesMode == 0; }
            set
            {
                if (value)
                    ExitStrategiesMode = 0;
            }
        }

        public bool IsExitStrategiesModeAllPositions
        {
            get { return ExitStrategiesMode == 1; }
            set
            {
                if (value)
                    ExitStrategiesMode = 1;
            }
        }


        public bool IsExitStrategiesModeAllOrders
        {
            get { return ExitStrategiesMode == 2; }
            set
            {
                if (value)
                    ExitStrategiesMode = 2;
            }
        }


        /// <summary>
        /// Display texts for stop-order emulation, built once per instance in enum declaration
        /// order (Native, EmulateBidAsk, EmulateTrade). This overload is called with a second
        /// argument of false; the limit lists below use the one-argument overload.
        /// </summary>
        private string[] _eStopOrdersEmulations = new string[]
                          {
                              EPriceOrdersEmulationHelper.ToString(EStopOrdersEmulation.Native, false),
                              EPriceOrdersEmulationHelper.ToString(EStopOrdersEmulation.EmulateBidAsk, false),
                              EPriceOrdersEmulationHelper.ToString(EStopOrdersEmulation.EmulateTrade, false)
                          };

        public string[] EStopOrdersEmulations { get { return _eStopOrdersEmulations; } }

        /// <summary>
        /// Stop-limit choices reuse the first three ELimitOrdersEmulation texts, while
        /// StopLimitOrders is typed EStopOrdersEmulation and converts its index through
        /// FromIndexForStop.
        /// </summary>
        private string[] _eStopLimitOrdersEmulations = new string[]
                          {
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.Native),
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.LimitByBidAsk),
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.LimitByTrade)
                          };

        public string[] EStopLimitOrdersEmulations { get { return _eStopLimitOrdersEmulations; } }

        /// <summary>
        /// All five ELimitOrdersEmulation members in declaration order, from Native to
        /// MarketByTrade.
        /// </summary>
        private string[] _eLimitOrdersEmulations = new string[]
                          {
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.Native),
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.LimitByBidAsk),
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.LimitByTrade),
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.MarketByBidAsk),
                              EPriceOrdersEmulationHelper.ToString(ELimitOrdersEmulation.MarketByTrade)
                          };

        public string[] ELimitOrdersEmulations { get { return _eLimitOrdersEmulations; } }


        private EStopOrdersEmulation _stopOrders;

        /// <summary>
        /// Repeated values are ignored. On a change it raises notification for StopOrdersSelected
        /// only, so a binding on StopOrders itself receives no update.
        /// </summary>
        public EStopOrdersEmulation StopOrders
        {
            get { return _stopOrders; }
            set
            {
                if (_stopOrders != value)
                {
                    _stopOrders = value;
                    OnPropertyChanged(() => StopOrdersSelected);
                }
            }
        }

        /// <summary>
        /// Index view of StopOrders for a combo box. The setter converts through FromIndexForStop
        /// and goes through StopOrders, so the equality guard and the notification apply there.
        /// </summary>
        public int StopOrdersSelected
        {
            get { return EPriceOrdersEmulationHelper.ToIndex(StopOrders); }
            set
            {
                StopOrders = EPriceOrdersEmulationHelper.FromIndexForStop(value);
            }
        }

        private EStopOrdersEmulation _stopLimitOrders;

        /// <summary>
        /// Same guard as StopOrders; on change only StopLimitOrdersSelected is notified.
        /// </summary>
        public EStopOrdersEmulation StopLimitOrders
        {
            get { return _stopLimitOrders; }
            set
            {
                if (_stopLimitOrders != value)
                {
                    _stopLimitOrders = value;
                    OnPropertyChanged(() => StopLimitOrdersSelected);
                }
            }
        }

        /// <summary>
        /// Converts the combo index with the stop-order mapping and routes it through
        /// StopLimitOrders.
        /// </summary>
        public int StopLimitOrdersSelected
        {
            get { return EPriceOrdersEmulationHelper.ToIndex(StopLimitOrders); }
            set
            {
                StopLimitOrders = EPriceOrdersEmulationHelper.FromIndexForStop(value);
            }
        }



        private ELimitOrdersEmulation _limitOrders;

        /// <summary>
        /// Ignores repeated values and notifies only LimitOrdersSelected on change.
        /// </summary>
        public ELimitOrdersEmulation LimitOrders
        {
            get { return _limitOrders; }
            set
            {
                if (_limitOrders != value)
                {
                    _limitOrders = value;
                    OnPropertyChanged(() => LimitOrdersSelected);
                }
            }
        }

        /// <summary>
        /// Converts with FromIndexForLimit, the mapping used for the five-entry limit list, and
        /// routes through LimitOrders.
        /// </summary>
        public int LimitOrdersSelected
        {
            get { return EPriceOrdersEmulationHelper.ToIndex(LimitOrders); }
            set
            {
                LimitOrders = EPriceOrdersEmulationHelper.FromIndexForLimit(value);
            }
        }

        /// <summary>
        /// Stored in its own field, separate from IsNotCancelActiveOrders; nothing in this class
        /// sets one when the other changes, and both start false.
        /// </summary>
        public bool IsCancelActiveOrders
        {
            get { return _isCancelActiveOrders; }
            set
            {
                _isCancelActiveOrders = value;
                OnPropertyChanged(() => IsCancelActiveOrders);
            }
        }
        private bool _isCancelActiveOrders;

        public bool IsNotCancelActiveOrders
        {
            get { return _isNotCancelActiveOrders; }
            set
            {
                _isNotCancelActiveOrders = value;
                OnPropertyChanged(() => IsNotCancelActiveOrders);
            }
        }
        private bool _isNotCancelActiveOrders;

        /// <summary>
        /// Starts true, unlike the two cancel flags above it.
        /// </summary>
        public bool IsCancelActiveOrdersConfirmation
        {
            get { return _isCancelActiveOrdersConfirmation; }
            set
            {
                _isCancelActiveOrdersConfirmation = value;
                OnPropertyChanged(() => IsCancelActiveOrdersConfirmation);
            }
        }
        private bool _isCancelActiveOrdersConfirmation = true;

        /// <summary>
        /// Like the cancel pair, this flag and IsNotCloseOpenPosition have separate fields, both
        /// start false, and neither setter touches the other.
        /// </summary>
        public bool IsCloseOpenPosition
        {
            get { return _isCloseOpenPosition; }
            set
            {
                _isCloseOpenPosition = value;
                OnPropertyChanged(() => IsCloseOpenPosition);
            }
        }
        private bool _isCloseOpenPosition;

        public bool IsNotCloseOpenPosition
        {
            get { return _isNotCloseOpenPosition; }
            set
            {
                _isNotCloseOpenPosition = value;
                OnPropertyChanged(() => IsNotCloseOpenPosition);
            }
        }
        private bool _isNotCloseOpenPosition;

        /// <summary>
        /// Starts true.
        /// </summary>
        public bool IsCloseOpenPositionConfirmation
        {
            get { return _isCloseOpenPositionConfirmation; }
            set
            {
                _isCloseOpenPositionConfirmation = value;
                OnPropertyChanged(() => IsCloseOpenPositionConfirmation);
            }
        }
        private bool _isCloseOpenPositionConfirmation = true;


        /// <summary>
        /// Filled by the constructor. The public auto setter lets a caller replace the whole
        /// collection, but replacing it raises no change notification.
        /// </summary>
        public ObservableCollection<string> Currencies { get; set; }
        private int _currenciesSelected;
        /// <summary>
        /// Index into Currencies; index 0 is the text for TS_CURRENCY_NONE. The setter performs no
        /// range check and notifies even when the value is unchanged.
        /// </summary>
        public int CurrenciesSelected
        {
            get { return _currenciesSelected; }
            set
            {
                _currenciesSelected = value;
                OnPropertyChanged(() => CurrenciesSelected);
            }
        }

        /// <summary>
        /// Two-entry list built by the constructor; only this class can replace it.
        /// </summary>
        public ObservableCollection<string> CurrenciesNone { get; private set; }
        private string _currenciesNoneSelected = "";
        /// <summary>
        /// Writes the same string into NewCurrencyNone, so one assignment raises two notifications.
        /// Example: selecting the second list entry sets both properties to None_Solnyshko.
        /// </summary>
        public string CurrenciesNoneSelected
        {
            get { return _currenciesNoneSelected; }
            set
            {
                _currenciesNoneSelected = NewCurrencyNone = value;
                OnPropertyChanged(() => CurrenciesNoneSelected);
            }
        }

        private string _newCurrencyNone = "";
        /// <summary>
        /// Can also be set on its own, which lets it differ from CurrenciesNoneSelected until the
        /// next selection overwrites it.
        /// </summary>
        public string NewCurrencyNone
        {
            get { return _newCurrencyNone; }
            set
            {
                _newCurrencyNone = value;
                OnPropertyChanged(() => NewCurrencyNone);
            }
        }

        /// <summary>
        /// One of five IsCheck flags (General, Confirmations, ManualTradingOptions,
        /// AutoTradingOptions, CurrencyOptions), each stored and notified independently and each
        /// starting true.
        /// </summary>
        public bool IsCheckGeneral
        {
            get { return _isCheckGeneral; }
            set
            {
                _isCheckGeneral = value;
                OnPropertyChanged(() => IsCheckGeneral);
            }
        }
        private bool _isCheckGeneral = true;

        public bool IsCheckConfirmations
        {
            get { return _isCheckConfirmations; }
            set
            {
                _isCheckConfirmations = value;
                OnPropertyChanged(() => IsCheckConfirmations);
            }
        }
        private bool _isCheckConfirmations = true;

        public bool IsCheckManualTradingOptions
        {
            get { return _isCheckManualTradingOptions; }
            set
            {
                _isCheckManualTradingOptions = value;
                OnPropertyChanged(() => IsCheckManualTradingOptions);
            }
        }
        private bool _isCheckManualTradingOptions = true;

        public bool IsCheckAutoTradingOptions
        {
            get { return _isCheckAutoTradingOptions; }
            set
            {
                _isCheckAutoTradingOptions = value;
                OnPropertyChanged(() => IsCheckAutoTradingOptions);
            }
        }
        private bool _isCheckAutoTradingOptions = true;

        public bool IsCheckCurrencyOptions
        {
            get { return _isCheckCurrencyOptions; }
            set
            {
                _isCheckCurrencyOptions = value;
                OnPropertyChanged(() => IsCheckCurrencyOptions);
            }
        }
        private bool _isCheckCurrencyOptions = true;

        /// <summary>
        /// Starts true.
        /// </summary>
        public bool IsDelayDblClick
        {
            get { return _isDelayDblClick; }
            set
            {
                _isDelayDblClick = value;
                OnPropertyChanged(() => IsDelayDblClick);
            }
        }
        private bool _isDelayDblClick = true;

        /// <summary>
        /// The backing field has a different name, _isAskUserFSOResourceLack, which matters when
        /// searching for usages.
        /// </summary>
        public bool IsAskUserSwitchOffATOnResourceLack
        {
            get { return _isAskUserFSOResourceLack; }
            set
            {
                _isAskUserFSOResourceLack = value;
                OnPropertyChanged(() => IsAskUserSwitchOffATOnResourceLack);
            }
        }
        private bool _isAskUserFSOResourceLack = true;

        /// <summary>
        /// Integer setting with no validation, so any value, including zero or negative, is stored
        /// and notified. It starts at 1000.
        /// </summary>
        public int WarningAlerts_Minimum
        {
            get { return _warningAlerts_Minimum; }
            set
            {
                _warningAlerts_Minimum = value;
                OnPropertyChanged(() => WarningAlerts_Minimum);
            }
        }
        private int _warningAlerts_Minimum = 1000;

        /// <summary>
        /// TR01 to TR03 each pair an IsWarningAlerts flag with a WarningAlerts integer of the same
        /// suffix. The pairing is by name only, because neither setter reads the other.
        /// </summary>
        public bool IsWarningAlerts_TR01
        {
            get { return _isWarningAlerts_TR01; }
            set
            {
                _isWarningAlerts_TR01 = value;
                OnPropertyChanged(() => IsWarningAlerts_TR01);
            }
        }
        private bool _isWarningAlerts_TR01 = true;

        /// <summary>
        /// Starts at 3000; TR02 starts at 1500 and TR03 at 2000.
        /// </summary>
        public int WarningAlerts_TR01
        {
            get { return _warningAlerts_TR01; }
            set
            {
                _warningAlerts_TR01 = value;
                OnPropertyChanged(() => WarningAlerts_TR01);
            }
        }
        private int _warningAlerts_TR01 = 3000;

        public bool IsWarningAlerts_TR02
        {
            get { return _isWarningAlerts_TR02; }
            set
            {
                _isWarningAlerts_TR02 = value;
                OnPropertyChanged(() => IsWarningAlerts_TR02);
            }
        }
        private bool _isWarningAlerts_TR02 = true;

        public int WarningAlerts_TR02
        {
            get { return _warningAlerts_TR02; }
            set
            {
                _warningAlerts_TR02 = value;
                OnPropertyChanged(() => WarningAlerts_TR02);
            }
        }
        private int _warningAlerts_TR02 = 1500;

        public bool IsWarningAlerts_TR03
        {
            get { return _isWarningAlerts_TR03; }
            set
            {
                _isWarningAlerts_TR03 = value;
                OnPropertyChanged(() => IsWarningAlerts_TR03);
            }
        }
        private bool _isWarningAlerts_TR03 = true;

        public int WarningAlerts_TR03
        {
            get { return _warningAlerts_TR03; }
            set
            {
                _warningAlerts_TR03 = value;
                OnPropertyChanged(() => WarningAlerts_TR03);
            }
        }
        private int _warningAlerts_TR03 = 2000;

        /// <summary>
        /// FS alerts mix pairs and singles: FS01, FS03, FS05 and FS07 have both a flag and an
        /// integer, FS02, FS04 and FS06 have only an integer, and FS08 has only a flag.
        /// </summary>
        public bool IsWarningAlerts_FS01
        {
            get { return _isWarningAlerts_FS01; }
            set
            {
                _isWarningAlerts_FS01 = value;
                OnPropertyChanged(() => IsWarningAlerts_FS01);
            }
        }
        private bool _isWarningAlerts_FS01 = true;

        public int WarningAlerts_FS01
        {
            get { return _warningAlerts_FS01; }
            set
            {
                _warningAlerts_FS01 = value;
                OnPropertyChanged(() => WarningAlerts_FS01);
            }
        }
        private int _warningAlerts_FS01 = 1000;

        /// <summary>
        /// Integer only, with no matching IsWarningAlerts_FS02 flag; starts at 5000.
        /// </summary>
        public int WarningAlerts_FS02
        {
            get { return _warningAlerts_FS02; }
            set
            {
                _warningAlerts_FS02 = value;
                OnPropertyChanged(() => WarningAlerts_FS02);
            }
        }
        private int _warningAlerts_FS02 = 5000;

        public bool IsWarningAlerts_FS03
        {
            get { return _isWarningAlerts_FS03; }
            set
            {
                _isWarningAlerts_FS03 = value;
                OnPropertyChanged(() => IsWarningAlerts_FS03);
            }
        }
        private bool _isWarningAlerts_FS03 = true;

        public int WarningAlerts_FS03
        {
            get { return _warningAlerts_FS03; }
            set
            {
                _warningAlerts_FS03 = value;
                OnPropertyChanged(() => WarningAlerts_FS03);
            }
        }
        private int _warningAlerts_FS03 = 1000;

        public int WarningAlerts_FS04
        {
            get { return _warningAlerts_FS04; }
            set
            {
                _warningAlerts_FS04 = value;
                OnPropertyChanged(() => WarningAlerts_FS04);
            }
        }
        private int _warningAlerts_FS04 = 5000;

        public bool IsWarningAlerts_FS05
        {
            get { return _isWarningAlerts_FS05; }
            set
            {
                _isWarningAlerts_FS05 = value;
                OnPropertyChanged(() => IsWarningAlerts_FS05);
            }
        }
        private bool _isWarningAlerts_FS05 = true;

        public int WarningAlerts_FS05
        {
            get { return _warningAlerts_FS05; }
            set
            {
                _warningAlerts_FS05 = value;
                OnPropertyChanged(() => WarningAlerts_FS05);
            }
        }
        private int _warningAlerts_FS05 = 5000;

        /// <summary>
        /// Integer only, starting at 30000, the largest default among the alert integers.
        /// </summary>
        public int WarningAlerts_FS06
        {
            get { return _warningAlerts_FS06; }
            set
            {
                _warningAlerts_FS06 = value;
                OnPropertyChanged(() => WarningAlerts_FS06);
            }
        }
        private int _warningAlerts_FS06 = 30000;

        public bool IsWarningAlerts_FS07
        {
            get { return _isWarningAlerts_FS07; }
            set
            {
                _isWarningAlerts_FS07 = value;
                OnPropertyChanged(() => IsWarningAlerts_FS07);
            }
        }
        private bool _isWarningAlerts_FS07 = true;

        public int WarningAlerts_FS07
        {
            get { return _warningAlerts_FS07; }
            set
            {
                _warningAlerts_FS07 = value;
                OnPropertyChanged(() => WarningAlerts_FS07);
            }
        }
        private int _warningAlerts_FS07 = 5000;

        /// <summary>
        /// Flag only, with no matching WarningAlerts_FS08 integer.
        /// </summary>
        public bool IsWarningAlerts_FS08
        {
            get { return _isWarningAlerts_FS08; }
            set
            {
                _isWarningAlerts_FS08 = value;
                OnPropertyChanged(() => IsWarningAlerts_FS08);
            }
        }
        private bool _isWarningAlerts_FS08 = true;

        /// <summary>
        /// Starts true and is stored separately from the individual alert flags, which it does not
        /// change.
        /// </summary>
        public bool IsWarningAlertsVisible
        {
            get { return _isWarningAlertsVisible; }
            set
            {
                _isWarningAlertsVisible = value;
                OnPropertyChanged(() => IsWarningAlertsVisible);
            }
        }
        private bool _isWarningAlertsVisible = true;


        /// <summary>
        /// Builds the currency lists and picks the initial selections through the public setters,
        /// so the same notifications fire as for later edits.
        /// </summary>
        public TradingSettingsVM() : base(null)
        {
            Currencies = new ObservableCollection<string>();
            // The loop stops at TS_CURRENCY_COUNT (15), so it adds the 15 values from
            // TS_CURRENCY_NONE (0) through TS_CURRENCY_ZAR (14).
            // TS_CURRENCY_QM_IMPORT_UNINITIALIZED, which shares the value 15, is never listed.
            for (int i = 0; i < (int)EtagTSCURRENCY.TS_CURRENCY_COUNT; i++)
                Currencies.Add(EtagTSCURRENCYHelper.ToString((EtagTSCURRENCY)i));
            CurrenciesSelected = 0;

            // First entry is an empty string and the second comes from EtagTSCURRENCYHelper.
            CurrenciesNone = new ObservableCollection<string>()
            {
                "",
                EtagTSCURRENCYHelper.None_Solnyshko
            };
            // Assigned through the setter, so NewCurrencyNone starts with the same string.
            CurrenciesNoneSelected = EtagTSCURRENCYHelper.None_default_sign;
        }

        /// <summary>
        /// No member of this class is disposable, so the override has no body.
        /// </summary>
        public override void Dispose()
        {   
        }

    }
}
