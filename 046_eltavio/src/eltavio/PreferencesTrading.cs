namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class PreferencesTrading
    {
        /// <summary>
        /// Filled once by the static constructor, before the first instance is created or any
        /// static member is read. Each entry is the exact property name, including case.
        /// </summary>
        public static string[] properties;
        /// <summary>
        /// The first nine settings are boxed as ValueType, so a flag stored as bool must be read
        /// back with a bool cast; casting it to int throws InvalidCastException. Any of them may
        /// also be null.
        /// </summary>
        private ValueType _ShowErrorPopUp;
        private ValueType _SoundAlert;
        private ValueType _ReqOrderConfirmation;
        private ValueType _ReqClosePosition;
        private ValueType _ReqReversePosition;
        private ValueType _ReqFlatEveryPosition;
        private ValueType _ReqHKOrderConfirm;
        private ValueType _AvgPriceFromBroker;
        /// <summary>
        /// DelayDblClick is stored like the flags above. Nothing here fixes its unit or range, so
        /// zero or negative values pass through unchanged.
        /// </summary>
        private ValueType _DelayDblClick;
        /// <summary>
        /// The enum-typed settings cannot be null. They hold whatever value the caller passes,
        /// including values not named in the enum, since a C# enum accepts any value of its
        /// underlying type through a cast.
        /// </summary>
        private CSGeneratorEnums.EExitStrategiesMode _ATMExitStrategiesMode;
        /// <summary>
        /// The three order emulation modes, constructor positions eleven to thirteen, share one
        /// enum type. If two of them are swapped at a call site, the code still compiles.
        /// </summary>
        private CSGeneratorEnums.EPriceOrdersEmulation _StopOrderEmulateMode;
        private CSGeneratorEnums.EPriceOrdersEmulation _StopLimitOrderEmulateMode;
        private CSGeneratorEnums.EPriceOrdersEmulation _LimitOrderEmulateMode;
        /// <summary>
        /// Both stop modes also use the same enum type, at constructor positions fourteen and
        /// fifteen, so swapping those two arguments compiles as well.
        /// </summary>
        private CSGeneratorEnums.ECancelCloseATMode _StopATCancelOrdersMode;
        private CSGeneratorEnums.ECancelCloseATMode _StopATClosePositionMode;
        /// <summary>
        /// FinishATOnGDI and FinishATOnMemory share an enum type too, at positions sixteen and
        /// seventeen, so their order is not checked by the compiler either.
        /// </summary>
        private CSGeneratorEnums.ECloseATOnEnvironmentProblems _FinishATOnGDI;
        private CSGeneratorEnums.ECloseATOnEnvironmentProblems _FinishATOnMemory;
        private CSGeneratorEnums.tagTSCURRENCY _PreferredCurrency;
        /// <summary>
        /// Unlike the two settings above it, FinishATOnHibernate is a boxed ValueType rather than
        /// an enum, so it can be null and must be unboxed to its stored type.
        /// </summary>
        private ValueType _FinishATOnHibernate;
        /// <summary>
        /// NoneSign is stored as given, and null or empty strings are kept without a check.
        /// </summary>
        private string _NoneSign;
        /// <summary>
        /// All twenty arguments are positional and several share a type. Checking a call site
        /// against the properties array, which lists the names in this same order, is the simplest
        /// way to confirm each argument lands in the right field.
        /// </summary>
        public PreferencesTrading(ValueType __ShowErrorPopUp, ValueType __SoundAlert, ValueType __ReqOrderConfirmation, ValueType __ReqClosePosition, ValueType __ReqReversePosition, ValueType __ReqFlatEveryPosition, ValueType __ReqHKOrderConfirm, ValueType __AvgPriceFromBroker, ValueType __DelayDblClick, CSGeneratorEnums.EExitStrategiesMode __ATMExitStrategiesMode, CSGeneratorEnums.EPriceOrdersEmulation __StopOrderEmulateMode, CSGeneratorEnums.EPriceOrdersEmulation __StopLimitOrderEmulateMode, CSGeneratorEnums.EPriceOrdersEmulation __LimitOrderEmulateMode, CSGeneratorEnums.ECancelCloseATMode __StopATCancelOrdersMode, CSGeneratorEnums.ECancelCloseATMode __StopATClosePositionMode, CSGeneratorEnums.ECloseATOnEnvironmentProblems __FinishATOnGDI, CSGeneratorEnums.ECloseATOnEnvironmentProblems __FinishATOnMemory, CSGeneratorEnums.tagTSCURRENCY __PreferredCurrency, ValueType __FinishATOnHibernate, string __NoneSign)
            : base()
        {
            _ShowErrorPopUp = __ShowErrorPopUp;
            _SoundAlert = __SoundAlert;
            _ReqOrderConfirmation = __ReqOrderConfirmation;
            _ReqClosePosition = __ReqClosePosition;
            _ReqReversePosition = __ReqReversePosition;
            _ReqFlatEveryPosition = __ReqFlatEveryPosition;
            _ReqHKOrderConfirm = __ReqHKOrderConfirm;
            _AvgPriceFromBroker = __AvgPriceFromBroker;
            _DelayDblClick = __DelayDblClick;
            // Each field takes only its own parameter, so no setting here depends on or adjusts
            // another.
            _ATMExitStrategiesMode = __ATMExitStrategiesMode;
            _StopOrderEmulateMode = __StopOrderEmulateMode;
            _StopLimitOrderEmulateMode = __StopLimitOrderEmulateMode;
            _LimitOrderEmulateMode = __LimitOrderEmulateMode;
            _StopATCancelOrdersMode = __StopATCancelOrdersMode;
            _StopATClosePositionMode = __StopATClosePositionMode;
            _FinishATOnGDI = __FinishATOnGDI;
            _FinishATOnMemory = __FinishATOnMemory;
            _PreferredCurrency = __PreferredCurrency;
            _FinishATOnHibernate = __FinishATOnHibernate;
            _NoneSign = __NoneSign;
        }
        
        /// <summary>
        /// The setters replace the stored value directly, so a setting changed after construction
        /// is not compared with any other setting.
        /// </summary>
        public ValueType ShowErrorPopUp
        {
            get
            {
                return _ShowErrorPopUp;
            }
            set
            {
                _ShowErrorPopUp = value;
            }
        }
        
        public ValueType SoundAlert
        {
            get
            {
                return _SoundAlert;
            }
            set
            {
                _SoundAlert = value;
            }
        }
        
        public ValueType ReqOrderConfirmation
        {
            get
            {
                return _ReqOrderConfirmation;
            }
            set
            {
                _ReqOrderConfirmation = value;
            }
        }
        
        public ValueType ReqClosePosition
        {
            get
            {
                return _ReqClosePosition;
            }
            set
            {
                _ReqClosePosition = value;
            }
        }
        
        public ValueType ReqReversePosition
        {
            get
            {
                return _ReqReversePosition;
            }
            set
            {
                _ReqReversePosition = value;
            }
        }
        
        public ValueType ReqFlatEveryPosition
        {
            get
            {
                return _ReqFlatEveryPosition;
            }
            set
            {
                _ReqFlatEveryPosition = value;
            }
        }
        
        public ValueType ReqHKOrderConfirm
        {
            get
            {
                return _ReqHKOrderConfirm;
            }
            set
            {
                _ReqHKOrderConfirm = value;
            }
        }
        
        public ValueType AvgPriceFromBroker
        {
            get
            {
                return _AvgPriceFromBroker;
            }
            set
            {
                _AvgPriceFromBroker = value;
            }
        }
        
        public ValueType DelayDblClick
        {
            get
            {
                return _DelayDblClick;
            }
            set
            {
                _DelayDblClick = value;
            }
        }
        
        public CSGeneratorEnums.EExitStrategiesMode ATMExitStrategiesMode
        {
            get
            {
                return _ATMExitStrategiesMode;
            }
            set
            {
                _ATMExitStrategiesMode = value;
            }
        }
        
        public CSGeneratorEnums.EPriceOrdersEmulation StopOrderEmulateMode
        {
            get
            {
                return _StopOrderEmulateMode;
            }
            set
            {
                _StopOrderEmulateMode = value;
            }
        }
        
        public CSGeneratorEnums.EPriceOrdersEmulation StopLimitOrderEmulateMode
        {
            get
            {
                return _StopLimitOrderEmulateMode;
            }
            set
            {
                _StopLimitOrderEmulateMode = value;
            }
        }
        
        public CSGeneratorEnums.EPriceOrdersEmulation LimitOrderEmulateMode
        {
            get
            {
                return _LimitOrderEmulateMode;
            }
            set
            {
                _LimitOrderEmulateMode = value;
            }
        }
        
        public CSGeneratorEnums.ECancelCloseATMode StopATCancelOrdersMode
        {
            get
            {
                return _StopATCancelOrdersMode;
            }
            set
            {
                _StopATCancelOrdersMode = value;
            }
        }
        
        public CSGeneratorEnums.ECancelCloseATMode StopATClosePositionMode
        {
            get
            {
                return _StopATClosePositionMode;
            }
            set
            {
                _StopATClosePositionMode = value;
            }
        }
        
        public CSGeneratorEnums.ECloseATOnEnvironmentProblems FinishATOnGDI
        {
            get
            {
                return _FinishATOnGDI;
            }
            set
            {
                _FinishATOnGDI = value;
            }
        }
        
        public CSGeneratorEnums.ECloseATOnEnvironmentProblems FinishATOnMemory
        {
            get
            {
                return _FinishATOnMemory;
            }
            set
            {
                _FinishATOnMemory = value;
            }
        }
        
        public CSGeneratorEnums.tagTSCURRENCY PreferredCurrency
        {
            get
            {
                return _PreferredCurrency;
            }
            set
            {
                _PreferredCurrency = value;
            }
        }
        
        public ValueType FinishATOnHibernate
        {
            get
            {
                return _FinishATOnHibernate;
            }
            set
            {
                _FinishATOnHibernate = value;
            }
        }
        
        public string NoneSign
        {
            get
            {
                return _NoneSign;
            }
            set
            {
                _NoneSign = value;
            }
        }
        static PreferencesTrading()
        {
            // Twenty names for twenty properties. The explicit size must equal the number of
            // initializers or the code does not compile, so adding a setting means changing the
            // size, this list, the constructor, a field and a property together.
            properties = new string[20] {"ShowErrorPopUp", "SoundAlert", "ReqOrderConfirmation", "ReqClosePosition", "ReqReversePosition", "ReqFlatEveryPosition", "ReqHKOrderConfirm", "AvgPriceFromBroker", "DelayDblClick", "ATMExitStrategiesMode", "StopOrderEmulateMode", "StopLimitOrderEmulateMode", "LimitOrderEmulateMode", "StopATCancelOrdersMode", "StopATClosePositionMode", "FinishATOnGDI", "FinishATOnMemory", "PreferredCurrency", "FinishATOnHibernate", "NoneSign"};
        }
    }
}
