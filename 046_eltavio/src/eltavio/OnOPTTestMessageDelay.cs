namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnOPTTestMessageDelay
    {
        public static string[] properties;
        private ValueType _eventID;
        private ValueType _resID;
        /// <summary>
        /// No unit or range is enforced on the timeout, so zero, negative or null values are stored
        /// as given.
        /// </summary>
        private ValueType _timeOut;
        public OnOPTTestMessageDelay(ValueType __eventID, ValueType __resID, ValueType __timeOut)
            : base()
        {
            _eventID = __eventID;
            _resID = __resID;
            _timeOut = __timeOut;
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
        
        public ValueType resID
        {
            get
            {
                return _resID;
            }
            set
            {
                _resID = value;
            }
        }
        
        public ValueType timeOut
        {
            get
            {
                return _timeOut;
            }
            set
            {
                _timeOut = value;
            }
        }
        static OnOPTTestMessageDelay()
        {
            properties = new string[3] {"eventID", "resID", "timeOut"};
        }
    }
}
