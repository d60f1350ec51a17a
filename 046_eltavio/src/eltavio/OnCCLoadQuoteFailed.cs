namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnCCLoadQuoteFailed
    {
        public static string[] properties;
        private ValueType _eventID;
        private string _currencyPair;
        public OnCCLoadQuoteFailed(ValueType __eventID, string __currencyPair)
            : base()
        {
            _eventID = __eventID;
            _currencyPair = __currencyPair;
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
        
        public string currencyPair
        {
            get
            {
                return _currencyPair;
            }
            set
            {
                _currencyPair = value;
            }
        }
        static OnCCLoadQuoteFailed()
        {
            // Lists the two property names in constructor order, with eventID first.
            properties = new string[2] {"eventID", "currencyPair"};
        }
    }
}
