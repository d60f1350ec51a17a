/*
 * Holds the editable settings of a strategy, covering commission rule, slippage, account currency,
 * pyramiding and trade sizing, as bindable properties. Most setters store the value and raise a
 * notification unconditionally. CurrencyCode is derived from the selected currency position and
 * the custom code, so both of those setters also notify it. The three trade size modes share one
 * private integer and appear as mutually exclusive booleans. The constructor loads a default rule
 * list and fifteen currency names; Initialize can then replace the rules and pick the selected one
 * by name.
 */
using NorvoTor;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;

namespace ResourcesManaged.ViewModel
{
    public class StrategyPropertiesVM : BrineLia.BaseViewModel
    {
        private bool _isAllowDataStrategy = true;
        private int _commissionRulesSelected = 0;
        private double _slippage = 0;
        private bool _slippagePerContract = false;
        /// <summary>
        /// A position in Currencies, not a currency value.
        /// </summary>
        private int _accountCurrency = 0;
        private string _customCurrencyNoneCode;
        private bool _isPyramiding = false;
        private int _maxPyramidingPos = 1;
        private bool _isPyramidingDifferent = false;
        private int _maxSharesPerPosition = 1;
        private int _tradeSizeMode = 0;
        private int _defaultContracts = 1;
        private int _dollarsPerTrade = 1;
        private int _percentOfEquity = 1;
        /// <summary>
        /// These back RoundDownTo and MinShares; being public fields, writing them directly skips
        /// the change notification.
        /// </summary>
        public int _roundDownTo = 1;
        public int _minShares = 1;
        private bool _isDefault = false;
        private bool _isDefaultVisibile = true;


        public bool IsAllowDataStrategy
        {
            get { return _isAllowDataStrategy; }
            set
            {
                _isAllowDataStrategy = value;
                OnPropertyChanged(() => IsAllowDataStrategy);
            }
        }


      
        /// <summary>
        /// CommissionRulesSelected is a position in this list, which Initialize can replace.
        /// </summary>
        public ObservableCollection<string> CommissionRules { get; protected set; }

        public int CommissionRulesSelected
        {
            get { return _commissionRulesSelected; }
            set
            {
                _commissionRulesSelected = value;
                OnPropertyChanged(() => CommissionRulesSelected);
            }
        }


        public double Slippage
        {
            get { return _slippage; }
            set
            {
                _slippage = value;
                OnPropertyChanged(() => Slippage);
            }
        }

        public bool SlippagePerContract
        {
            get { return _slippagePerContract; }
            set
            {
                _slippagePerContract = value;
                OnPropertyChanged(() => SlippagePerContract);
            }
        }


        public IEnumerable<string> Currencies { get; private set; }

        public int AccountCurrency
        {
            get { return _accountCurrency; }
            set
            {
                _accountCurrency = value;
                OnPropertyChanged(() => AccountCurrency);
                OnPropertyChanged(() => CurrencyCode);
            }
        }


        public string CustomCurrencyNoneCode
        {
            get { return _customCurrencyNoneCode; }
            set
            {
                _customCurrencyNoneCode = value;
                OnPropertyChanged(() => CustomCurrencyNoneCode);
                OnPropertyChanged(() => CurrencyCode);
            }
        }


        /// <summary>
        /// Derived, not stored: the name at position AccountCurrency is converted together with
        /// CustomCurrencyNoneCode. ElementAt throws ArgumentOutOfRangeException when
        /// AccountCurrency is outside 0..14.
        /// </summary>
        public string CurrencyCode
        {
            get { return EtagTSCURRENCYHelper.ToCodeByName(Currencies.ElementAt(AccountCurrency), CustomCurrencyNoneCode); }
        }


        public bool IsPyramiding
        {
            get { return _isPyramiding; }
            set
            {
                _isPyramiding = value;
                OnPropertyChanged(() => IsPyramiding);
            }
        }

        public int MaxPyramidingPos
        {
            get { return _maxPyramidingPos; }
            set
            {
                _maxPyramidingPos = value;
                OnPropertyChanged(() => MaxPyramidingPos);
            }
        }

        public bool IsPyramidingDifferent
        {
            get { return _isPyramidingDifferent; }
            set
            {
                _isPyramidingDifferent = value;
                OnPropertyChanged(() => IsPyramidingDifferent);
            }
        }


        public int MaxSharesPerPosition
        {
            get { return _maxSharesPerPosition; }
            set
            {
                _maxSharesPerPosition = value;
                OnPropertyChanged(() => MaxSharesPerPosition);
            }
        }

        /// <summary>
        /// Accepts only 0, 1 or 2 and ignores other values; on change it notifies the three public
        /// booleans rather than itself.
        /// </summary>
        private int TradeSizeMode
        {
            get { return _tradeSizeMode; }
            set
            {
                if (_tradeSizeMode != value && value >= 0 && value <= 2)
                {
                    _tradeSizeMode = value;
                    OnPropertyChanged(() => IsTradeSizeModeFixed);
                    OnPropertyChanged(() => IsTradeSizeModePerTrade);
                    OnPropertyChanged(() => IsTradeSizeModePercentOfEquity);
                }
            }
        }

        /// <summary>
        /// Setting true switches the mode and setting false is ignored, so clearing one radio
        /// button cannot leave no mode. Example: setting IsTradeSizeModePerTrade makes the mode 1,
        /// and this property turns false.
        /// </summary>
        public bool IsTradeSizeModeFixed
        {
            get { return TradeSizeMode == 0; }
            set { if (value) TradeSizeMode = 0; }
        }

        public bool IsTradeSizeModePerTrade
        {
            get { return TradeSizeMode == 1; }
            set { if (value) TradeSizeMode = 1; }
        }

        public bool IsTradeSizeModePercentOfEquity
        {
            get { return TradeSizeMode == 2; }
            set { if (value) TradeSizeMode = 2; }
        }

        public int DefaultContracts
        {
            get { return _defaultContracts; }
            set
            {
                _defaultContracts = value;
                OnPropertyChanged(() => DefaultContracts);
            }
        }

        public int DollarsPerTrade
        {
            get { return _dollarsPerTrade; }
            set
            {
                _dollarsPerTrade = value;
                OnPropertyChanged(() => DollarsPerTrade);
            }
        }

        public int PercentOfEquity
        {
            get { return _percentOfEquity; }
            set
            {
                _percentOfEquity = value;
                OnPropertyChanged(() => PercentOfEquity);
            }
        }

        public int RoundDownTo
        {
            get { return _roundDownTo; }
            set
            {
                _roundDownTo = value;
                OnPropertyChanged(() => RoundDownTo);
            }
        }

        public int MinShares
        {
            get { return _minShares; }
            set
            {
                _minShares = value;
                OnPropertyChanged(() => MinShares);
            }
        }


        public bool IsDefault
        {
            get { return _isDefault; }
            set
            {
                _isDefault = value;
                OnPropertyChanged(() => IsDefault);
            }
        }


        public bool IsDefaultVisibile
        {
            get { return _isDefaultVisibile; }
            set
            {
                _isDefaultVisibile = value;
                OnPropertyChanged(() => IsDefaultVisibile);
            }
        }




        public StrategyPropertiesVM() : base(null)
        {
            CommissionRules = new ObservableCollection<string>();
            CommissionRules.Add("0.01$ per Contract");
            CommissionRules.Add("0.01% of Trade Value");
            CommissionRules.Add("1$ per Trade");
            CommissionRules.Add("IB Commission");
            CommissionRules.Add("No Commission");
            CommissionRules.Add("Tiered per Month");
            // Position 4 is "No Commission" in the list just built.
            CommissionRulesSelected = 4;

            List<string> currencies = new List<string>();
            // One name per EtagTSCURRENCY value from 0 to 14, in order, so an AccountCurrency
            // position equals the enum value.
            for (int i = 0; i < 15; i++)
            {
                currencies.Add(EtagTSCURRENCYHelper.ToString((EtagTSCURRENCY)i));
            }
            Currencies = currencies;
        }


        public void Initialize(string[] commissionRules, string commissionRuleSelected)
        {
            // The list is cleared even when commissionRules is null or empty, which leaves no
            // rules.
            CommissionRules.Clear();
            if (commissionRules != null && commissionRules.Any())
            {
                foreach (string rule in commissionRules)
                {
                    CommissionRules.Add(rule);
                    // If several entries match, the last wins; if none match,
                    // CommissionRulesSelected keeps its previous value.
                    if (commissionRuleSelected == rule)
                        CommissionRulesSelected = CommissionRules.Count - 1;
                }
            }
        }

        public ICommand ManageRulesCommand
        {
            get
            {
                return new BrineLia.BaseCommand(
                    (x) =>
                    {

                    },
                    null);
            }
        }

        public override void Dispose()
        {
        }
    }
}
