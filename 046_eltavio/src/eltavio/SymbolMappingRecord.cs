using System;

namespace eltavio
{
    [Serializable]
    public class SymbolMappingRecord
    {
        /// <summary>
        /// Names listed in the order the constructor takes its arguments.
        /// </summary>
        public static string[] properties = { "mappingLogID", "profileID", "mc_symbol", "broker_symbol", "broker_hash" };

        public SymbolMappingRecord(ValueType __mappingLogID, ValueType __profileID, ATCSSymbol __mc_symbol, ATCSSymbol __broker_symbol, string __broker_hash)
        {
            _mappingLogID = __mappingLogID;
            _profileID = __profileID;
            _mc_symbol = __mc_symbol;
            _broker_symbol = __broker_symbol;
            _broker_hash = __broker_hash;
        }

        /// <summary>
        /// The class does not override Equals, so two records holding equal ids are still compared
        /// by reference and count as different.
        /// </summary>
        private ValueType _mappingLogID;
        public ValueType mappingLogID
        {
            get { return _mappingLogID; }
            set { _mappingLogID = value; }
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
        /// Free text; nothing here computes it from the symbols.
        /// </summary>
        private string _broker_hash;
        public string broker_hash
        {
            get { return _broker_hash; }
            set { _broker_hash = value; }
        }
    }
}
