/*
 * Holds four settings passed in at construction, one enum mode and three boxed value-type flags,
 * and exposes each through a get/set property with no checks. The static properties array names
 * these four properties in the same order the constructor takes them.
 */
namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class ATBrokerSettings
    {
        /// <summary>
        /// Filled once by the static constructor before the type is first used. Each entry is the
        /// exact property name, including case, so renaming a property means changing its entry
        /// here too.
        /// </summary>
        public static string[] properties;
        private CSGeneratorEnums.EMarketPosSyncDlgShowMode _atmpsDialogMode;
        /// <summary>
        /// Stored as ValueType, so a bool or int passed in is boxed and may also be null. Readers
        /// must unbox it to the exact type that was stored.
        /// </summary>
        private ValueType _recalcOnOrderFilled;
        private ValueType _recalcOnMarketPositionChange;
        private ValueType _recalcOnOrderReject;
        public ATBrokerSettings(CSGeneratorEnums.EMarketPosSyncDlgShowMode __atmpsDialogMode, ValueType __recalcOnOrderFilled, ValueType __recalcOnMarketPositionChange, ValueType __recalcOnOrderReject)
            : base()
        {
            _atmpsDialogMode = __atmpsDialogMode;
            _recalcOnOrderFilled = __recalcOnOrderFilled;
            _recalcOnMarketPositionChange = __recalcOnMarketPositionChange;
            _recalcOnOrderReject = __recalcOnOrderReject;
        }
        
        public CSGeneratorEnums.EMarketPosSyncDlgShowMode atmpsDialogMode
        {
            get
            {
                return _atmpsDialogMode;
            }
            set
            {
                _atmpsDialogMode = value;
            }
        }
        
        public ValueType recalcOnOrderFilled
        {
            get
            {
                return _recalcOnOrderFilled;
            }
            set
            {
                _recalcOnOrderFilled = value;
            }
        }
        
        public ValueType recalcOnMarketPositionChange
        {
            get
            {
                return _recalcOnMarketPositionChange;
            }
            set
            {
                _recalcOnMarketPositionChange = value;
            }
        }
        
        public ValueType recalcOnOrderReject
        {
            get
            {
                return _recalcOnOrderReject;
            }
            set
            {
                _recalcOnOrderReject = value;
            }
        }
        static ATBrokerSettings()
        {
            // The explicit size 4 must equal the number of initializers or the code does not
            // compile, so adding a setting means changing both.
            properties = new string[4] {"atmpsDialogMode", "recalcOnOrderFilled", "recalcOnMarketPositionChange", "recalcOnOrderReject"};
        }
    }
}
