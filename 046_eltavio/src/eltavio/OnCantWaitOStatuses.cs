namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnCantWaitOStatuses
    {
        public static string[] properties;
        private ValueType _eventID;
        /// <summary>
        /// May be null, since ValueType is a reference type, so readers should check it before
        /// unboxing.
        /// </summary>
        private ValueType _m_controller_id;
        public OnCantWaitOStatuses(ValueType __eventID, ValueType __m_controller_id)
            : base()
        {
            _eventID = __eventID;
            _m_controller_id = __m_controller_id;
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
        static OnCantWaitOStatuses()
        {
            properties = new string[2] {"eventID", "m_controller_id"};
        }
    }
}
