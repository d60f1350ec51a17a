using System;

namespace eltavio
{
    [Serializable]
    public class SymbolMappingAutofitBrokerSymbolEvent
    {
        /// <summary>
        /// Five names, in constructor order.
        /// </summary>
        public static string[] properties = {
        "eventID",
        "profileID",
        "mc_symbol",
        "broker_symbol",
        "broker_hash"
  };

        /// <summary>
        /// Both symbols have the same type and are passed by position, so handing them over in
        /// swapped order compiles and is stored as given.
        /// </summary>
        public SymbolMappingAutofitBrokerSymbolEvent(ValueType __eventID, ValueType __profileID, ATCSSymbol __mc_symbol, ATCSSymbol __broker_symbol, string __broker_hash)
        {
            _eventID = __eventID;
            _profileID = __profileID;
            _mc_symbol = __mc_symbol;
            _broker_symbol = __broker_symbol;
            _broker_hash = __broker_hash;
        }

        private ValueType _eventID;

        public ValueType eventID
        {
            get { return _eventID; }
            set { _eventID = value; }
        }

        private ValueType _profileID;
        public ValueType profileID
        {
            get { return _profileID; }
            set { _profileID = value; }
        }

        private ATCSSymbol _mc_symbol;
        public ATCSSymbol mc_symbol
        {
            get { return _mc_symbol; }
            set { _mc_symbol = value; }
        }

        private ATCSSymbol _broker_symbol;
        public ATCSSymbol broker_symbol
        {
            get { return _broker_symbol; }
            set { _broker_symbol = value; }
        }

        /// <summary>
        /// Free text; nothing here computes it from the two symbols or checks it against them.
        /// </summary>
        private string _broker_hash;
        public string broker_hash
        {
            get { return _broker_hash; }
            set { _broker_hash = value; }
        }
    }
}
