/*
 * Holds a placed-order notification: three boxed identifiers, one COrder and a boxed profile
 * identifier, stored as passed and exposed through read/write properties.
 */
using System;

namespace eltavio
{
    public class OrderPlaced2tradingPluginEvent
    {
        private ValueType _cmdID;
        private ValueType _mcID;
        private ValueType _m_is_fromBroker_mcID;
        /// <summary>
        /// The property is named _order, and the naming used throughout is field = underscore +
        /// property name and parameter = two underscores + property name, so the field becomes
        /// __order and the parameter ___order.
        /// </summary>
        private COrder __order;
        private ValueType _profileID;

        /// <summary>
        /// Spells this entry as "_order" so that it matches the property name exactly.
        /// </summary>
        public static String[] properties = {"cmdID",
"mcID",
"m_is_fromBroker_mcID",
"_order",
"profileID"};

        public OrderPlaced2tradingPluginEvent(ValueType __cmdID,
ValueType __mcID,
ValueType __m_is_fromBroker_mcID,
COrder ___order,
ValueType __profileID
)
        {
_cmdID = __cmdID;
_mcID = __mcID;
_m_is_fromBroker_mcID = __m_is_fromBroker_mcID;
__order = ___order;
_profileID = __profileID;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType mcID {
            get {
return _mcID; }
            set { _mcID = value; }
        }

        public ValueType m_is_fromBroker_mcID {
            get {
return _m_is_fromBroker_mcID; }
            set { _m_is_fromBroker_mcID = value; }
        }

        public COrder _order {
            get {
return __order; }
            set { __order = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
}
