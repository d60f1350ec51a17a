namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnRejectLimitEvent
    {
        public static string[] properties;
        private ValueType _eventID;
        private ValueType _m_controller_id;
        /// <summary>
        /// The count is not checked here or kept in step with anything else. A caller must unbox it
        /// to the type it was stored as, and it may be null.
        /// </summary>
        private ValueType _m_rejectedOrdersCnt;
        public OnRejectLimitEvent(ValueType __eventID, ValueType __m_controller_id, ValueType __m_rejectedOrdersCnt)
            : base()
        {
            _eventID = __eventID;
            _m_controller_id = __m_controller_id;
            _m_rejectedOrdersCnt = __m_rejectedOrdersCnt;
        }

        public ValueType eventID
        {
            get
            {
                return _eventID;
            }
            set
            {
                _eventID = value;
            }
        }
        
        public ValueType m_controller_id
        {
            get
            {
                return _m_controller_id;
            }
            set
            {
                _m_controller_id = value;
            }
        }
        
        public ValueType m_rejectedOrdersCnt
        {
            get
            {
                return _m_rejectedOrdersCnt;
            }
            set
            {
                _m_rejectedOrdersCnt = value;
            }
        }
        static OnRejectLimitEvent()
        {
            properties = new string[3] {"eventID", "m_controller_id", "m_rejectedOrdersCnt"};
        }
    }
}
