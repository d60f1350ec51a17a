namespace eltavio
{
    using System;
    using System.Windows.Forms;

    public class OnChangeMarketPositionEvent
    {
        public static string[] properties;
        private ValueType _eventID;
        private ValueType _profileID;
        /// <summary>
        /// marketPosition and avgEntryPrice are boxed. A caller that stored a double for the price
        /// must unbox it as double, not decimal, or the cast throws InvalidCastException.
        /// </summary>
        private ValueType _marketPosition;
        private ValueType _avgEntryPrice;
        /// <summary>
        /// account is a plain string with no check, so null and empty values are kept as given.
        /// </summary>
        private string _account;
        private ATCSSymbol _brokerSymbol;
        public OnChangeMarketPositionEvent(ValueType __eventID, ValueType __profileID, ValueType __marketPosition, ValueType __avgEntryPrice, string __account, ATCSSymbol __brokerSymbol)
            : base()
        {
            _eventID = __eventID;
            _profileID = __profileID;
            _marketPosition = __marketPosition;
            _avgEntryPrice = __avgEntryPrice;
            _account = __account;
            _brokerSymbol = __brokerSymbol;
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
        
        public ValueType profileID
        {
            get
            {
                return _profileID;
            }
            set
            {
                _profileID = value;
            }
        }
        
        public ValueType marketPosition
        {
            get
            {
                return _marketPosition;
            }
            set
            {
                _marketPosition = value;
            }
        }
        
        public ValueType avgEntryPrice
        {
            get
            {
                return _avgEntryPrice;
            }
            set
            {
                _avgEntryPrice = value;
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
        
        public ATCSSymbol brokerSymbol
        {
            get
            {
                return _brokerSymbol;
            }
            set
            {
                _brokerSymbol = value;
            }
        }

        static OnChangeMarketPositionEvent()
        {
            // Six names for six properties; the array size must match the initializer count or the
            // code does not compile.
            properties = new string[6] {"eventID", "profileID", "marketPosition", "avgEntryPrice", "account", "brokerSymbol"};
        }
    }
}
