namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnCantWaitOrder
    {
        public static string[] properties;
        private ValueType _eventID;
        /// <summary>
        /// internalOrderID and brokerOrderID are separate boxed values, so either can be null while
        /// the other is set.
        /// </summary>
        private ValueType _internalOrderID;
        private ValueType _brokerOrderID;
        private ValueType _m_controller_id;
        /// <summary>
        /// The order identifiers sit beside at_order as separate fields. Nothing in this class
        /// keeps them in step with that object, and a setter can change one without the other.
        /// </summary>
        private ATInternalOrder _at_order;
        public OnCantWaitOrder(ValueType __eventID, ValueType __internalOrderID, ValueType __brokerOrderID, ValueType __m_controller_id, ATInternalOrder __at_order)
            : base()
        {
            _eventID = __eventID;
            _internalOrderID = __internalOrderID;
            _brokerOrderID = __brokerOrderID;
            _m_controller_id = __m_controller_id;
            _at_order = __at_order;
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
        
        public ValueType internalOrderID
        {
            get
            {
                return _internalOrderID;
            }
            set
            {
                _internalOrderID = value;
            }
        }
        
        public ValueType brokerOrderID
        {
            get
            {
                return _brokerOrderID;
            }
            set
            {
                _brokerOrderID = value;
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
        
        public ATInternalOrder at_order
        {
            get
            {
                return _at_order;
            }
            set
            {
                _at_order = value;
            }
        }
        static OnCantWaitOrder()
        {
            // The explicit size 5 must equal the number of initializers or the code does not
            // compile.
            properties = new string[5] {"eventID", "internalOrderID", "brokerOrderID", "m_controller_id", "at_order"};
        }
    }
}
