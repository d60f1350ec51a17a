/*
 * Carries three identifiers as boxed value types, filled in by the constructor and exposed through
 * get/set properties; nothing is validated, so any struct or null can land in each slot.
 */
using System;

namespace eltavio
{
    public class AbortByRejectLimitEvent
    {
        private ValueType _eventID;
        private ValueType _packageID;
        private ValueType _m_controller_id;

        /// <summary>
        /// Lists the three property names in the same order the constructor takes them.
        /// </summary>
        public static String[] properties = {"eventID",
"packageID",
"m_controller_id"};

        public AbortByRejectLimitEvent(ValueType __eventID,
ValueType __packageID,
ValueType __m_controller_id
)
        {
_eventID = __eventID;
_packageID = __packageID;
_m_controller_id = __m_controller_id;
        }

        public ValueType eventID {
            get {
return _eventID; }
            set { _eventID = value; }
        }

        public ValueType packageID {
            get {
return _packageID; }
            set { _packageID = value; }
        }

        public ValueType m_controller_id {
            get {
return _m_controller_id; }
            set { _m_controller_id = value; }
        }
    }
}
