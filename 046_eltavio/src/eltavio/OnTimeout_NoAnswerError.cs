namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnTimeout_NoAnswerError
    {
        public static string[] properties;
        private ValueType _eventID;
        /// <summary>
        /// The five strings may be null or empty, because nothing here tests them before storing.
        /// </summary>
        private string _symbolName;
        private string _exchName;
        private string _dfName;
        private string _profile;
        private string _account;
        /// <summary>
        /// timeOut and msg_res_ID are boxed value types, so reading them needs a cast back to the
        /// stored type. A mismatched cast throws InvalidCastException.
        /// </summary>
        private ValueType _timeOut;
        private ValueType _msg_res_ID;
        public OnTimeout_NoAnswerError(ValueType __eventID, string __symbolName, string __exchName, string __dfName, string __profile, string __account, ValueType __timeOut, ValueType __msg_res_ID)
            : base()
        {
            _eventID = __eventID;
            _symbolName = __symbolName;
            _exchName = __exchName;
            _dfName = __dfName;
            _profile = __profile;
            _account = __account;
            _timeOut = __timeOut;
            _msg_res_ID = __msg_res_ID;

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
        
        public string symbolName
        {
            get
            {
                return _symbolName;
            }
            set
            {
                _symbolName = value;
            }
        }
        
        public string exchName
        {
            get
            {
                return _exchName;
            }
            set
            {
                _exchName = value;
            }
        }
        
        public string dfName
        {
            get
            {
                return _dfName;
            }
            set
            {
                _dfName = value;
            }
        }
        
        public string profile
        {
            get
            {
                return _profile;
            }
            set
            {
                _profile = value;
            }
        }
        
        public string account
        {
            get
            {
                return _account;
            }
            set
            {
                _account = value;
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
        
        public ValueType msg_res_ID
        {
            get
            {
                return _msg_res_ID;
            }
            set
            {
                _msg_res_ID = value;
            }
        }
        static OnTimeout_NoAnswerError()
        {
            // Eight entries match the eight fields. Adding a field means extending this list and
            // the array size together, since the size 8 must equal the number of initializers or
            // the code does not compile.
            properties = new string[8] {"eventID", "symbolName", "exchName", "dfName", "profile", "account", "timeOut", "msg_res_ID"};
        }
    }
}
