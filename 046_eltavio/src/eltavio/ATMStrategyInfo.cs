/*
 * Holds three values for one strategy record, two boxed as ValueType and one enum, each set by the
 * constructor and read or replaced through a matching property that applies no checks.
 */
using System;

namespace eltavio
{
    public class ATMStrategyInfo
    {
        private ValueType _id;
        private CSGeneratorEnums.ETM_ATMStrategyType _atm_type;
        private ValueType _position_based;

        /// <summary>
        /// Names each public property exactly as spelled, in the constructor's parameter order.
        /// </summary>
        public static String[] properties = {"id",
"atm_type",
"position_based"};

        public ATMStrategyInfo(ValueType __id,
CSGeneratorEnums.ETM_ATMStrategyType __atm_type,
ValueType __position_based
)
        {
_id = __id;
_atm_type = __atm_type;
_position_based = __position_based;
        }

        public ValueType id {
            get {
return _id; }
            set { _id = value; }
        }

        public CSGeneratorEnums.ETM_ATMStrategyType atm_type {
            get {
return _atm_type; }
            set { _atm_type = value; }
        }

        public ValueType position_based {
            get {
return _position_based; }
            set { _position_based = value; }
        }
    }
}
