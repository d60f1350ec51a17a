using System;

namespace eltavio
{
    [Serializable]
    public class StrategyExecuteOptions
    {
        /// <summary>
        /// Twenty names, in the same order as the constructor's parameters and spelled as the
        /// properties are.
        /// </summary>
        public static string[] properties = {
      "chartID",
      "strategyInfoID",
      "barsBack",
      "Commission",
      "Slippage",         
      "SlippageType",
      "InitCapital",
      "InterestRate",        
      "EnablePositionLimit",      
      "AllowEntryCount",      
      "LimitType",
      "MaximumPerPosition",
      "TradeSizeType",      
      "FixedContracts",      
      "DollarsPerTrade",      
      "RoundDown",       
      "MinimumContracts",
      "PercentOfEquity",
      "CalcOpenPnLInSymbolCurrency",
      "CalcRealtimeAsHistory"      
     };

        /// <summary>
        /// Arguments are taken by position and most share the type ValueType, so swapping, say,
        /// Commission and Slippage still compiles; only the three enum parameters are checked by
        /// type.
        /// </summary>
        public StrategyExecuteOptions(ValueType __chartID,
    ValueType __strategyInfoID,
    ValueType __barsBack,
    ValueType __Commission,
    ValueType __Slippage,
    CSGeneratorEnums.ECommissionType __SlippageType,
    ValueType __InitCapital,
    ValueType __InterestRate,
    ValueType __EnablePositionLimit,
    ValueType __AllowEntryCount,
    CSGeneratorEnums.EPositionLimitType __LimitType,
    ValueType __MaximumPerPosition,
    CSGeneratorEnums.ETradeSizeType __TradeSizeType,
    ValueType __FixedContracts,
    ValueType __DollarsPerTrade,
    ValueType __RoundDown,
    ValueType __MinimumContracts,
    ValueType __PercentOfEquity,
    ValueType __CalcOpenPnLInSymbolCurrency,
    ValueType __CalcRealtimeAsHistory)
        {
            _chartID = __chartID;
            _strategyInfoID = __strategyInfoID;
            _barsBack = __barsBack;
            _Commission = __Commission;
            _Slippage = __Slippage;
            _SlippageType = __SlippageType;
            _InitCapital = __InitCapital;
            _InterestRate = __InterestRate;
            _EnablePositionLimit = __EnablePositionLimit;
            _AllowEntryCount = __AllowEntryCount;
            _LimitType = __LimitType;
            _MaximumPerPosition = __MaximumPerPosition;
            _TradeSizeType = __TradeSizeType;
            _FixedContracts = __FixedContracts;
            _DollarsPerTrade = __DollarsPerTrade;
            _RoundDown = __RoundDown;
            _MinimumContracts = __MinimumContracts;
            _PercentOfEquity = __PercentOfEquity;
            _CalcOpenPnLInSymbolCurrency = __CalcOpenPnLInSymbolCurrency;
            _CalcRealtimeAsHistory = __CalcRealtimeAsHistory;

        }
        private ValueType _chartID;
        public ValueType chartID
        {
            get { return _chartID; }
            set { _chartID = value; }
        }

        private ValueType _strategyInfoID;
        public ValueType strategyInfoID
        {
            get { return _strategyInfoID; }
            set { _strategyInfoID = value; }
        }

        /// <summary>
        /// Not range-checked; a boxed -5 or 0 is stored as given.
        /// </summary>
        private ValueType _barsBack;
        public ValueType barsBack
        {
            get { return _barsBack; }
            set { _barsBack = value; }
        }

        /// <summary>
        /// Holds whatever struct was boxed: 2.5 arrives as a double, so (decimal)Commission throws
        /// InvalidCastException while Convert.ToDecimal(Commission) gives 2.5.
        /// </summary>
        private ValueType _Commission;
        public ValueType Commission
        {
            get { return _Commission; }
            set { _Commission = value; }
        }

        private ValueType _Slippage;
        public ValueType Slippage
        {
            get { return _Slippage; }
            set { _Slippage = value; }
        }

        /// <summary>
        /// Unlike the boxed Slippage value beside it, this is an enum field and can never be null.
        /// </summary>
        private CSGeneratorEnums.ECommissionType _SlippageType;
        public CSGeneratorEnums.ECommissionType SlippageType
        {
            get { return _SlippageType; }
            set { _SlippageType = value; }
        }

        private ValueType _InitCapital;
        public ValueType InitCapital
        {
            get { return _InitCapital; }
            set { _InitCapital = value; }
        }

        private ValueType _InterestRate;
        public ValueType InterestRate
        {
            get { return _InterestRate; }
            set { _InterestRate = value; }
        }

        /// <summary>
        /// EnablePositionLimit, AllowEntryCount, LimitType and MaximumPerPosition are stored
        /// independently; nothing here ties the limit values to whether the limit is enabled.
        /// </summary>
        private ValueType _EnablePositionLimit;
        public ValueType EnablePositionLimit
        {
            get { return _EnablePositionLimit; }
            set { _EnablePositionLimit = value; }
        }

        private ValueType _AllowEntryCount;
        public ValueType AllowEntryCount
        {
            get { return _AllowEntryCount; }
            set { _AllowEntryCount = value; }
        }

        private CSGeneratorEnums.EPositionLimitType _LimitType;
        public CSGeneratorEnums.EPositionLimitType LimitType
        {
            get { return _LimitType; }
            set { _LimitType = value; }
        }

        private ValueType _MaximumPerPosition;
        public ValueType MaximumPerPosition
        {
            get { return _MaximumPerPosition; }
            set { _MaximumPerPosition = value; }
        }

        /// <summary>
        /// FixedContracts, DollarsPerTrade, RoundDown, MinimumContracts and PercentOfEquity are all
        /// kept whatever TradeSizeType holds; the class neither picks one of them nor clears the
        /// others.
        /// </summary>
        private CSGeneratorEnums.ETradeSizeType _TradeSizeType;
        public CSGeneratorEnums.ETradeSizeType TradeSizeType
        {
            get { return _TradeSizeType; }
            set { _TradeSizeType = value; }
        }

        private ValueType _FixedContracts;
        public ValueType FixedContracts
        {
            get { return _FixedContracts; }
            set { _FixedContracts = value; }
        }

        private ValueType _DollarsPerTrade;
        public ValueType DollarsPerTrade
        {
            get { return _DollarsPerTrade; }
            set { _DollarsPerTrade = value; }
        }

        private ValueType _RoundDown;
        public ValueType RoundDown
        {
            get { return _RoundDown; }
            set { _RoundDown = value; }
        }

        private ValueType _MinimumContracts;
        public ValueType MinimumContracts
        {
            get { return _MinimumContracts; }
            set { _MinimumContracts = value; }
        }

        /// <summary>
        /// No bounds are applied; a boxed 150 or -1 is kept exactly as given.
        /// </summary>
        private ValueType _PercentOfEquity;
        public ValueType PercentOfEquity
        {
            get { return _PercentOfEquity; }
            set { _PercentOfEquity = value; }
        }

        /// <summary>
        /// The two calculation switches are boxed like the other flags, so reading one needs a cast
        /// to the exact type stored, such as (bool) for a stored true.
        /// </summary>
        private ValueType _CalcOpenPnLInSymbolCurrency;
        public ValueType CalcOpenPnLInSymbolCurrency
        {
            get { return _CalcOpenPnLInSymbolCurrency; }
            set { _CalcOpenPnLInSymbolCurrency = value; }
        }

        private ValueType _CalcRealtimeAsHistory;
        public ValueType CalcRealtimeAsHistory
        {
            get { return _CalcRealtimeAsHistory; }
            set { _CalcRealtimeAsHistory = value; }
        }

    }
}
