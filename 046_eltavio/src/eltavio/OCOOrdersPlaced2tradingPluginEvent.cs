/*
 * Carries a command identifier, a controller identifier, an array of orders, an array of boxed
 * identifiers and a profile identifier, each stored as passed and exposed through read/write
 * properties.
 */
using System;

namespace eltavio
{
    public class OCOOrdersPlaced2tradingPluginEvent
    {
        private ValueType _cmdID;
        private ValueType _m_controller_id;
        /// <summary>
        /// The orders and ids arrays are separate references with no length check between them, so
        /// orders.Length and ids.Length may differ.
        /// </summary>
        private COrder[] _orders;
        /// <summary>
        /// Each element is a separate box and may be null.
        /// </summary>
        private ValueType[] _ids;
        private ValueType _profileID;

        public static String[] properties = {"cmdID",
"m_controller_id",
"orders",
"ids",
"profileID"};

        public OCOOrdersPlaced2tradingPluginEvent(ValueType __cmdID,
ValueType __m_controller_id,
COrder[] __orders,
ValueType[] __ids,
ValueType __profileID
)
        {
_cmdID = __cmdID;
_m_controller_id = __m_controller_id;
_orders = __orders;
_ids = __ids;
_profileID = __profileID;
        }

        public ValueType cmdID {
            get {
return _cmdID; }
            set { _cmdID = value; }
        }

        public ValueType m_controller_id {
            get {
return _m_controller_id; }
            set { _m_controller_id = value; }
        }

        public COrder[] orders {
            get {
return _orders; }
            set { _orders = value; }
        }

        public ValueType[] ids {
            get {
return _ids; }
            set { _ids = value; }
        }

        public ValueType profileID {
            get {
return _profileID; }
            set { _profileID = value; }
        }
    }
}
