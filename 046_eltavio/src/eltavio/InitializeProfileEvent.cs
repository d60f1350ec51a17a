using System;

namespace eltavio
{
    [Serializable]
    public class InitializeProfileEvent
    {
        /// <summary>
        /// Six names in constructor order, spelled exactly as the properties are, including
        /// mappingRecodrsCount.
        /// </summary>
        public static string[] properties = {
        "eventID",
        "profileID",
        "profileName",
        "tradingPluginName",
        "mappingLogID",
        "mappingRecodrsCount"
  };

        public InitializeProfileEvent(ValueType __eventID, ValueType __profileID, string __profileName, String __tradingPluginName, ValueType __mappingLogID, ValueType __mappingRecodrsCount)
        {
            _eventID = __eventID;
            _profileID = __profileID;
            _profileName = __profileName;
            _tradingPluginName = __tradingPluginName;
            _mappingLogID = __mappingLogID;
            _mappingRecodrsCount = __mappingRecodrsCount;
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

        /// <summary>
        /// Declared as String while the constructor's parameter says string; both name
        /// System.String.
        /// </summary>
        private String _profileName;
        public String profileName
        {
            get { return _profileName; }
            set { _profileName = value; }
        }

        private String _tradingPluginName;
        public String tradingPluginName
        {
            get { return _tradingPluginName; }
            set { _tradingPluginName = value; }
        }

        private ValueType _mappingLogID;
        public ValueType mappingLogID
        {
            get { return _mappingLogID; }
            set { _mappingLogID = value; }
        }

        /// <summary>
        /// Any boxed struct fits here, so nothing keeps the count a non-negative integer; a boxed
        /// -1 or 2.5 is stored as given.
        /// </summary>
        private ValueType _mappingRecodrsCount;
        public ValueType mappingRecodrsCount
        {
            get { return _mappingRecodrsCount; }
            set { _mappingRecodrsCount = value; }
        }
    }
}
