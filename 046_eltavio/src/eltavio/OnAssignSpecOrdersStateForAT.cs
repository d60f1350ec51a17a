namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnAssignSpecOrdersStateForAT
    {
        public static string[] properties;
        private ValueType _packageID;
        private ValueType _m_controller_id;
        public OnAssignSpecOrdersStateForAT(ValueType __packageID, ValueType __m_controller_id)
            : base()
        {
            _packageID = __packageID;
            _m_controller_id = __m_controller_id;
        }
        
        public ValueType packageID
        {
            get
            {
                return _packageID;
            }
            set
            {
                _packageID = value;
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
        static OnAssignSpecOrdersStateForAT()
        {
            // Runs once for the type before its first use. Keep this order in step with the
            // constructor if a field is added.
            properties = new string[2] {"packageID", "m_controller_id"};
        }
    }
}
