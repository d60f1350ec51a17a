/*
 * Packages a place-orders request: two boxed identifiers, an action reason, a boxed confirmation
 * value and two separate arrays of internal orders. The constructor assigns all six in parameter
 * order, and each property gives plain read and write access.
 */
using System;

namespace eltavio
{
    public class CPlaceOrdersActionCmd
    {
        private ValueType _m_controller_id;
        private ValueType _packageID;
        private CSGeneratorEnums.EATActionReason _reason;
        /// <summary>
        /// Typed ValueType, so reading it means unboxing to the exact stored type: a value stored
        /// as bool must be read back as bool, and casting that box to int throws
        /// InvalidCastException.
        /// </summary>
        private ValueType _m_need_confirm;
        /// <summary>
        /// The two arrays are independent fields; nothing here requires either to be non-empty or
        /// to share elements with the other.
        /// </summary>
        private ATInternalOrder[] _generated_orders;
        private ATInternalOrder[] _orders_for_send;

        public static String[] properties = {"m_controller_id",
"packageID",
"reason",
"m_need_confirm",
"generated_orders",
"orders_for_send"};

        public CPlaceOrdersActionCmd(ValueType __m_controller_id,
ValueType __packageID,
CSGeneratorEnums.EATActionReason __reason,
ValueType __m_need_confirm,
ATInternalOrder[] __generated_orders,
ATInternalOrder[] __orders_for_send
)
        {
_m_controller_id = __m_controller_id;
_packageID = __packageID;
_reason = __reason;
_m_need_confirm = __m_need_confirm;
_generated_orders = __generated_orders;
_orders_for_send = __orders_for_send;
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

        public ValueType m_need_confirm {
            get {
return _m_need_confirm; }
            set { _m_need_confirm = value; }
        }

        public ATInternalOrder[] generated_orders {
            get {
return _generated_orders; }
            set { _generated_orders = value; }
        }

        public ATInternalOrder[] orders_for_send {
            get {
return _orders_for_send; }
            set { _orders_for_send = value; }
        }
    }
}
