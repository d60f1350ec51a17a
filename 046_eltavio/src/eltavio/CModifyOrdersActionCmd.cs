/*
 * Bundles two boxed identifiers, an action reason and an array of internal orders into one object;
 * the constructor stores each argument as given and the properties read or replace them.
 */
using System;

namespace eltavio
{
    public class CModifyOrdersActionCmd
    {
        private ValueType _m_controller_id;
        private ValueType _packageID;
        private CSGeneratorEnums.EATActionReason _reason;
        /// <summary>
        /// Stores the caller's array reference, not a copy, so element changes made through either
        /// reference are seen by both; null is accepted.
        /// </summary>
        private ATInternalOrder[] _orders;

        public static String[] properties = {"m_controller_id",
"packageID",
"reason",
"orders"};

        public CModifyOrdersActionCmd(ValueType __m_controller_id,
ValueType __packageID,
CSGeneratorEnums.EATActionReason __reason,
ATInternalOrder[] __orders
)
        {
_m_controller_id = __m_controller_id;
_packageID = __packageID;
_reason = __reason;
_orders = __orders;
        }

        public ValueType m_controller_id {
            get {
return _m_controller_id; }
            set { _m_controller_id = value; }
        }

        public ValueType packageID {
            get {
return _packageID; }
            set { _packageID = value; }
        }

        public CSGeneratorEnums.EATActionReason reason {
            get {
return _reason; }
            set { _reason = value; }
        }

        public ATInternalOrder[] orders {
            get {
return _orders; }
            set { _orders = value; }
        }
    }
}
