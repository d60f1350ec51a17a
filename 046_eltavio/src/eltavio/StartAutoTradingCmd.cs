using System;

namespace eltavio
{
    [Serializable]
    public class StartAutoTradingCmd
    {
        /// <summary>
        /// Twenty names in exactly the order of the constructor's parameters; a property added to
        /// the class appears here only if it is also written into this list.
        /// </summary>
        public static string[] properties = {
         "cmdID",
         "m_controller_id",
         "mc_symbol",
         "broker_symbol",
         "broker_hash",
         "profileName",
         "account",
         "wsp",        
         "strategy_name",
         "ATRejectLimit",
         "IsShowOrderConfirmation",
         "IsPlaySound",
         "IsRepeatSound",
         "IsStatusWndShow",
         "SoundFilePath",
         "IsAT_SA_Mode",
         "Stop_AT_If_NotWaitOrderStatus",         
         "StopOrdersMode",
         "StopLimitOrdersMode",
         "LimitOrdersMode"
        };

        /// <summary>
        /// This is the only constructor, so an instance can be made only by supplying all twenty
        /// values, although null is accepted for every string, symbol and boxed argument.
        /// </summary>
        public StartAutoTradingCmd(ValueType __cmdID, 
        ValueType __m_controller_id, 
        ATCSSymbol __mc_symbol, 
        ATCSSymbol __broker_symbol, 
        string __broker_hash, 
        string __profileName,
        string __account, 
        string __wsp, 
        string __strategy_name, 
        ValueType __ATRejectLimit, 
        ValueType __IsShowOrderConfirmation, 
        ValueType __IsPlaySound, 
        ValueType __IsRepeatSound, 
        ValueType __IsStatusWndShow, 
        string __SoundFilePath, 
        ValueType __IsAT_SA_Mode, 
        ValueType __Stop_AT_If_NotWaitOrderStatus, 
        CSGeneratorEnums.EPriceOrdersEmulation __StopOrdersMode, 
        CSGeneratorEnums.EPriceOrdersEmulation __StopLimitOrdersMode, 
        CSGeneratorEnums.EPriceOrdersEmulation __LimitOrdersMode)
        {
          // Each argument goes straight to its field; no value is checked, converted or given a
          // default here.
          _cmdID = __cmdID;
          _m_controller_id = __m_controller_id;
          _mc_symbol = __mc_symbol;
          _broker_symbol = __broker_symbol;
          _broker_hash = __broker_hash;
          _profileName = __profileName;
          _account = __account;
          _wsp  = __wsp;
          _strategy_name = __strategy_name;
          _ATRejectLimit = __ATRejectLimit;
          _IsShowOrderConfirmation = __IsShowOrderConfirmation;
          _IsPlaySound = __IsPlaySound;
          _IsRepeatSound = __IsRepeatSound;
          _IsStatusWndShow = __IsStatusWndShow;
          _SoundFilePath = __SoundFilePath;
          _IsAT_SA_Mode = __IsAT_SA_Mode;
          _Stop_AT_If_NotWaitOrderStatus = __Stop_AT_If_NotWaitOrderStatus;
          _StopOrdersMode = __StopOrdersMode;
          _StopLimitOrdersMode = __StopLimitOrdersMode;
          _LimitOrdersMode = __LimitOrdersMode;
        }
        private ValueType _cmdID;
        public ValueType cmdID
        {
          get { return _cmdID; }
          set { _cmdID = value; }
        }

        private ValueType _m_controller_id;
        public ValueType m_controller_id
        {
          get { return _m_controller_id; }
          set { _m_controller_id = value; }
        }

        /// <summary>
        /// mc_symbol and broker_symbol share the type ATCSSymbol and are passed by position, so
        /// swapping the two arguments still compiles and is stored unnoticed.
        /// </summary>
        private ATCSSymbol _mc_symbol;
        public ATCSSymbol mc_symbol
        {
          get { return _mc_symbol; }
          set { _mc_symbol = value; }
        }
        
        private ATCSSymbol _broker_symbol;
        public ATCSSymbol broker_symbol
        {
          get { return _broker_symbol; }
          set { _broker_symbol = value; }
        }
        
        /// <summary>
        /// Plain text kept alongside the symbols; nothing here derives it from them or checks that
        /// it matches them.
        /// </summary>
        private string _broker_hash;
        public string broker_hash
        {
          get { return _broker_hash; }
          set { _broker_hash = value; }
        }
        
        private string _profileName;
        public string profileName
        {
          get { return _profileName; }
          set { _profileName = value; }
        }

        private string _account;
        public string account
        {
          get { return _account; }
          set { _account = value; }
        }

        private string _wsp;
        public string wsp
        {
          get { return _wsp; }
          set { _wsp = value; }
        }

        private string _strategy_name;
        public string strategy_name
        {
          get { return _strategy_name; }
          set { _strategy_name = value; }
        }

        /// <summary>
        /// Accepts any boxed struct: passing 3 stores a boxed int, so (long)ATRejectLimit throws
        /// InvalidCastException, while Convert.ToInt64(ATRejectLimit) returns 3.
        /// </summary>
        private ValueType _ATRejectLimit;
        public ValueType ATRejectLimit
        {
          get { return _ATRejectLimit; }
          set { _ATRejectLimit = value; }
        }

        /// <summary>
        /// The Is... flags are boxed as well, so a flag stored as true must be read with (bool),
        /// and one stored as 1 must be read with (int).
        /// </summary>
        private ValueType _IsShowOrderConfirmation;
        public ValueType IsShowOrderConfirmation
        {
          get { return _IsShowOrderConfirmation; }
          set { _IsShowOrderConfirmation = value; }
        }

        private ValueType _IsPlaySound;
        public ValueType IsPlaySound
        {
          get { return _IsPlaySound; }
          set { _IsPlaySound = value; }
        }

        private ValueType _IsRepeatSound;
        public ValueType IsRepeatSound
        {
          get { return _IsRepeatSound; }
          set { _IsRepeatSound = value; }
        }

        private ValueType _IsStatusWndShow;
        public ValueType IsStatusWndShow
        {
          get { return _IsStatusWndShow; }
          set { _IsStatusWndShow = value; }
        }

        /// <summary>
        /// Kept as text only; nothing checks that the file exists or that IsPlaySound is set.
        /// </summary>
        private string _SoundFilePath;
        public string SoundFilePath
        {
          get { return _SoundFilePath; }
          set { _SoundFilePath = value; }
        }

        private ValueType _IsAT_SA_Mode;
        public ValueType IsAT_SA_Mode
        {
          get { return _IsAT_SA_Mode; }
          set { _IsAT_SA_Mode = value; }
        }

        private ValueType _Stop_AT_If_NotWaitOrderStatus;
        public ValueType Stop_AT_If_NotWaitOrderStatus
        {
          get { return _Stop_AT_If_NotWaitOrderStatus; }
          set { _Stop_AT_If_NotWaitOrderStatus = value; }
        }

        /// <summary>
        /// The three order modes are enum fields, not boxed values, so unlike the other settings
        /// they can never be null.
        /// </summary>
        private CSGeneratorEnums.EPriceOrdersEmulation _StopOrdersMode;
        public CSGeneratorEnums.EPriceOrdersEmulation StopOrdersMode
        {
          get { return _StopOrdersMode; }
          set { _StopOrdersMode = value; }
        }

        private CSGeneratorEnums.EPriceOrdersEmulation _StopLimitOrdersMode;
        public CSGeneratorEnums.EPriceOrdersEmulation StopLimitOrdersMode
        {
          get { return _StopLimitOrdersMode; }
          set { _StopLimitOrdersMode = value; }
        }

        private CSGeneratorEnums.EPriceOrdersEmulation _LimitOrdersMode;
        public CSGeneratorEnums.EPriceOrdersEmulation LimitOrdersMode
        {
          get { return _LimitOrdersMode; }
          set { _LimitOrdersMode = value; }
        }
    }
}
